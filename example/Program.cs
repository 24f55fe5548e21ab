/*
 * Reads one command per line from standard input, splits it into a verb and an optional argument,
 * and acts on the built scene through EngineLoop, Input, Application and Scene before reading the
 * next line. The screen command prints a text snapshot of active panels, popups, texts, buttons,
 * the player's skin and animation, and the audio state. The loop stops at end of input, at an
 * empty or blank line, at quit, or once EngineLoop.QuitRequested is set; EngineLoop.Quit then runs
 * and output is flushed.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: the host's part. Builds the scene, then runs the player loop on the commands read from standard input.
public static class Program
{
    public static void Main()
    {
        // Both the default for new threads and the current thread are set to the invariant
        // culture, so float.Parse and number-to-text output such as the music volume use '.' as
        // the decimal mark whatever the machine locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        // One frame runs after the scene is built and before the first command is read.
        EngineLoop.Frame();
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // A limit of two parts keeps everything after the first space as one argument, so a
            // name with spaces survives: "click Gum Button" gives the verb "click" and the
            // argument "Gum Button".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line leaves no words after RemoveEmptyEntries and ends the loop the same way
            // quit does.
            if (words.Length == 0 || words[0] == "quit") break;
            // The second part is trimmed again because it can still begin or end with extra
            // spaces.
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                // The argument is parsed with the invariant culture, so "0.5" works; text that is
                // not a number throws FormatException, which nothing here catches.
                case "wait": EngineLoop.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click": Click(arg); break;
                case "press": Input.SetMouseButton(true); EngineLoop.Frame(); break;
                case "release": Input.SetMouseButton(false); EngineLoop.Frame(); break;
                // Enum.Parse is case-sensitive here, so the argument must match a KeyCode member
                // name exactly; an unknown name throws.
                case "key": Input.PressKey(Enum.Parse<KeyCode>(arg)); EngineLoop.Frame(); break;
                // Only the exact argument "on" gives true; any other text, including none, sends
                // false.
                case "focus": EngineLoop.Send("OnApplicationFocus", arg == "on"); break;
                case "pause": EngineLoop.Send("OnApplicationPause", arg == "on"); break;
                // As with focus, only "on" makes the network reachable; every other argument sets
                // NotReachable.
                case "network": Application.internetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
                case "screen": Screen(); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        EngineLoop.Quit();
        Console.Out.Flush();
    }

    /// <summary>
    /// Checks only active objects whose name matches exactly. A Button takes precedence over a
    /// Toggle on the same object. A matching object with neither is skipped and the search
    /// continues with the next object of that name. The message is printed only when no match was
    /// handled.
    /// </summary>
    static void Click(string name)
    {
        foreach (GameObject go in EngineLoop.SceneObjects.Where(g => g.name == name && g.activeInHierarchy))
        {
            Button button = go.GetComponent<Button>();
            Toggle toggle = go.GetComponent<Toggle>();
            if (button != null) { button.onClick.Invoke(); return; }
            // Toggles go through Scene.Tap so that toggles registered as a group turn each other
            // off.
            if (toggle != null) { Scene.Tap(toggle); return; }
        }
        Console.WriteLine("no active button " + name);
    }

    /// <summary>
    /// Prints one block between the markers; each active object can add several lines, for example
    /// a text line and a button line when it holds both components.
    /// </summary>
    static void Screen()
    {
        Console.WriteLine("--- screen ---");
        for (int i = 0; i < Scene.canvas.childCount; i++)
        {
            Transform panel = Scene.canvas.GetChild(i);
            // PopupRoot is itself a child of the canvas, so it is left out here and its children
            // are listed as popups below.
            if (panel.gameObject.activeInHierarchy && panel != Scene.popupRoot) Console.WriteLine("panel " + panel.name);
        }
        for (int i = 0; i < Scene.popupRoot.childCount; i++)
        {
            Transform popup = Scene.popupRoot.GetChild(i);
            if (popup.gameObject.activeInHierarchy) Console.WriteLine("popup " + popup.name);
        }
        foreach (GameObject go in EngineLoop.SceneObjects.Where(g => g.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            Button button = go.GetComponent<Button>();
            Image image = go.GetComponent<Image>();
            if (text != null) Console.WriteLine("text " + go.name + ": " + text.text);
            if (mesh != null) Console.WriteLine("text " + go.name + ": " + mesh.text);
            // A button is marked gray only when its Image colour equals Color.gray exactly.
            if (button != null) Console.WriteLine("button " + go.name + (image != null && image.color == Color.gray ? " (gray)" : ""));
        }
        Console.WriteLine("player: skin " + Scene.player.skeleton.skinName + ", animation " + Scene.player.AnimationState.animationName);
        AudioSource music = MonoSingleton<BgmManager>.Instance.audioSource;
        Console.WriteLine("music: " + (music.isPlaying ? music.clip.name : "stopped") + ", volume " + music.volume);
        Console.WriteLine("effect: " + (AudioSource.lastClipAtPoint != null ? AudioSource.lastClipAtPoint.name : "none"));
        // Clearing after printing makes the effect line report only the last clip played at a
        // point since the previous screen command.
        AudioSource.lastClipAtPoint = null;
        Console.WriteLine("---");
    }
}
