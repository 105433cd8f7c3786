/*
 * Covers start-up as a whole: that the built scene holds every concrete MonoBehaviour from the
 * game assembly and that running it logs no exception or error. It also drives Program.Main
 * through redirected console input and checks the echoed output and the prefs file saved on quit.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void TheSceneHoldsAndStartsEveryScriptWithoutAnException()
    {
        Engine.Load(Scene.Build);
        // Every non-abstract MonoBehaviour subclass in the assembly that defines Player, compared
        // below with the distinct types present after Build.
        Type[] scripts = typeof(Player).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)) && !t.IsAbstract).ToArray();
        Type[] inScene = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Select(o => o.GetType()).Distinct().ToArray();
        // The list rows' scripts are on the row templates, outside the scene until rows are made.
        Assert.Equal(new[] { "OwnTrack", "RecElement_Scr" }, scripts.Except(inScene).Select(t => t.Name).OrderBy(n => n));
        Engine.Run(1f);
        Assert.DoesNotContain(Debug.history, line => line.StartsWith("Exception") || line.StartsWith("Error"));
    }

    [Fact]
    public void ATypedClickPlaysAPadAndTheStartSavesPrefsOnQuit()
    {
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        // Console streams are global. They are saved here and restored in finally so other tests
        // keep the real console.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter shown = new StringWriter();
        try
        {
            // Program.Main reads one command per line until quit. bogus and show nothing exercise
            // its two error replies.
            Console.SetIn(new StringReader("click A1\nwait 1\nshow A\nbogus\nshow nothing\nquit\n"));
            Console.SetOut(shown);
            Program.Main(new[] { prefs });
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        string text = shown.ToString();
        // Carriage returns are removed so the multi-line expectation matches on any newline
        // convention.
        Assert.Contains("A1 active=True\n    UITexture alpha=1 color=RGBA(1, 1, 1, 1) texture=skin loop on 0", text.Replace("\r", ""));
        // The pattern allows any digits after 1.0, because the clip time is a float that has
        // advanced by about one second.
        Assert.Matches(@"AudioSource clip=A_loop1 length=4 time=1\.0\d* isPlaying=True volume=1 pitch=1", text);
        Assert.Contains("Unknown command: bogus", text);
        Assert.Contains("No object named nothing", text);
        Assert.Contains("A1\tint\t1", File.ReadAllLines(prefs));
        File.Delete(prefs);
    }
}
