using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, empty PlayerPrefs and the scripts' statics reset.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        FXButton.stateFX = false;
        FXSwitcher_Delay.FXDelay = FXSwitcher_Biquad.FXBiquad = FXSwitcher_FX.FXFX = false;
        changepiano.currentNumber = 1;
        changeskinbtn.stateSkin = false;
        AdvPanelRoll.statePanel = false;
        Shop.isInitialized = false;
        LaunchScreenControl.ActivatePurchaseLaunch = false;
    }

    /// <summary>Loads the start's scene and runs its first frame, as the start does.</summary>
    protected static void StartScene()
    {
        Engine.Load(Scene.Build);
        Engine.Frame(Commands.FrameTime);
    }

    /// <summary>Runs typed commands, one a line, and returns what they print.</summary>
    protected static string Do(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Commands.Execute(command, output);
        return output.ToString();
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static Texture Tex(string name) { return new Texture2D(1, 1) { name = name }; }

    protected static AudioClip Clip(string name, float seconds = 4f)
    {
        return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
    }

    protected static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    protected static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>A tap as NGUI delivers it, then a frame.</summary>
    protected static void Tap(GameObject go)
    {
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        Engine.Frame(1f / 60f);
    }

    protected static void Press(GameObject go, bool pressed)
    {
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        Engine.Frame(1f / 60f);
    }
}
