/*
 * Runs one typed command at a time against the scene. Execute splits the line and resolves any
 * object name through Find. It then sends UI messages by name through Send, sets a slider value,
 * key or tilt input, runs time, or prints state. Each command that succeeds ends with one frame of
 * FrameTime, while unknown commands and failed lookups print a message and return with no frame.
 * Show prints an object and its recognised components, then recurses into its children.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The typed commands: press, release, click, drag NAME over|out, slide NAME VALUE, key KEY down|up,
/// tilt X Y Z, wait SECONDS, show NAME, prefs, quit. NAME is an object's name or path, "#K" after it the K-th match.
/// </summary>
public static class Commands
{
    public const float FrameTime = 1f / 60f;

    /// <summary>Runs one command and then a frame; false on quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ');
        // rest is everything after the first word, trimmed: for "slide Volume 0.5", command is
        // "slide" and rest is "Volume 0.5". An empty line gives an empty command, which returns
        // with no frame.
        string command = words[0], rest = line.Trim().Substring(command.Length).Trim();
        if (command == "quit") return false;
        if (command == "") return true;
        switch (command)
        {
            case "press": case "release": case "click": case "drag": case "slide":
                // For drag and slide the last word is the direction or value, so the name is rest
                // up to its last space: "drag A1 over" gives "A1". Other commands take all of
                // rest, so their names may contain spaces.
                string name = command == "drag" || command == "slide" ? rest.Substring(0, Math.Max(0, rest.LastIndexOf(' '))) : rest;
                GameObject go = Find(name);
                // Failures print and return true early, so no frame runs.
                if (go == null) { output.WriteLine("No object named " + name); return true; }
                if (command == "slide")
                {
                    // Dragging the thumb sets the slider's value, which runs its onChange.
                    UISlider slider = go.GetComponent<UISlider>();
                    if (slider == null) { output.WriteLine(name + " has no slider"); return true; }
                    slider.value = float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture);
                    break;
                }
                // press sends OnPress(true); release sends OnPress(false); click sends
                // OnPress(true), OnPress(false), then OnClick. drag sends only OnDragOver or
                // OnDragOut, and it picks Over only when the last word is exactly "over".
                if (command == "drag") Send(go, words[words.Length - 1] == "over" ? "OnDragOver" : "OnDragOut", null);
                if (command != "release" && command != "drag") Send(go, "OnPress", true);
                if (command != "press" && command != "drag") Send(go, "OnPress", false);
                if (command == "click") Send(go, "OnClick", null);
                break;
            case "key":
                KeyCode key;
                // The key name is matched against KeyCode ignoring case, so "key z down" works.
                // The state passed is true only when the third word is exactly "down".
                if (words.Length < 3 || !Enum.TryParse(words[1], true, out key)) { output.WriteLine("No key " + rest); return true; }
                Input.SetKey(key, words[2] == "down");
                break;
            case "tilt":
                // Every word after tilt is parsed in invariant culture and the first three become
                // X, Y, Z. Extra words are parsed but ignored, and fewer than three throw on
                // indexing.
                float[] a = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
                Input.acceleration = new Vector3(a[0], a[1], a[2]);
                break;
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                GameObject shown = Find(rest);
                if (shown == null) output.WriteLine("No object named " + rest);
                else Show(shown, "", output);
                break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) output.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                break;
            default:
                output.WriteLine("Unknown command: " + command);
                return true;
        }
        Engine.Frame(FrameTime);
        return true;
    }

    /// <summary>GameObject.Find, or with "#K" after the name the K-th object (from 1) that the name or path matches.</summary>
    static GameObject Find(string name)
    {
        int hash = name.LastIndexOf('#'), k;
        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out k)) return GameObject.Find(name);
        // A number follows the last '#' here; for "A1#2", k is 2 and the second match from
        // Engine.Find is taken. A K past the last match, or a K of zero or less, gives null. With
        // no '#', or with a non-integer after it, the whole text went to GameObject.Find above.
        return k > 0 ? Engine.Find(name.Substring(0, hash)).Skip(k - 1).FirstOrDefault() : null;
    }

    static void Send(GameObject go, string message, object value)
    {
        go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Up to three decimals, trailing zeros dropped, dot separator: 0.5 gives "0.5", 1.23456 gives
    /// "1.235", 2 gives "2".
    /// </summary>
    static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

    /// <summary>The object's active flag, its widgets, audio, camera, tween and mixer, then its children, indented.</summary>
    public static void Show(GameObject go, string indent, TextWriter output)
    {
        output.WriteLine(indent + go.name + " active=" + go.activeSelf);
        UIWidget w = go.GetComponent<UIWidget>();
        if (w != null)
        {
            string line = w.GetType().Name + " alpha=" + F(w.alpha) + " color=" + w.color;
            if (w is UITexture) line += " texture=" + ((UITexture)w).mainTexture;
            if (w is UISprite) line += " sprite=" + ((UISprite)w).spriteName + " fill=" + F(((UISprite)w).fillAmount);
            if (w is UILabel) line += " text=\"" + ((UILabel)w).text + "\"";
            output.WriteLine(indent + "  " + line);
            // Anchors print only when the left, right or top absolute offset is nonzero; the
            // bottom anchor is not shown.
            if (w.leftAnchor.absolute != 0 || w.rightAnchor.absolute != 0 || w.topAnchor.absolute != 0)
                output.WriteLine(indent + "  anchors left=" + w.leftAnchor.absolute + " right=" + w.rightAnchor.absolute + " top=" + w.topAnchor.absolute);
        }
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null) output.WriteLine(indent + "  " + bar.GetType().Name + " value=" + F(bar.value));
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null) output.WriteLine(indent + "  UIPanel alpha=" + F(panel.alpha));
        AudioSource s = go.GetComponent<AudioSource>();
        if (s != null)
            output.WriteLine(indent + "  AudioSource clip=" + (s.clip != null ? s.clip.name + " length=" + F(s.clip.length) : "none") +
                             " time=" + F(s.time) + " isPlaying=" + s.isPlaying + " volume=" + F(s.volume) + " pitch=" + F(s.pitch) +
                             " mute=" + s.mute + " group=" + s.outputAudioMixerGroup + " oneShots=" + string.Join(",", s.oneShots));
        Camera cam = go.GetComponent<Camera>();
        if (cam != null)
            output.WriteLine(indent + "  Camera rect=(" + F(cam.rect.x) + ", " + F(cam.rect.y) + ", " + F(cam.rect.width) + ", " +
                             F(cam.rect.height) + ") orthographicSize=" + F(cam.orthographicSize));
        TweenPosition tween = go.GetComponent<TweenPosition>();
        if (tween != null) output.WriteLine(indent + "  TweenPosition from=" + tween.from + " to=" + tween.to + " at=" + go.transform.localPosition);
        Mixer mixer = go.GetComponent<Mixer>();
        float level;
        // The mixer line appears only when GetFloat returns a value for "Level". It reads
        // main.audioMixer, so main and its mixer must both be set, as Scene does.
        if (mixer != null && mixer.main.audioMixer.GetFloat("Level", out level)) output.WriteLine(indent + "  Mixer gyro=" + mixer.gyro + " Level=" + F(level));
        // Depth-first: each child's whole subtree prints before the next sibling, two spaces
        // deeper per level.
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ", output);
    }
}
