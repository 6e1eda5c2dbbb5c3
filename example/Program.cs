// The start: the host's part for the game's first scene. It builds `Intro 0` and `Intro 1` as
// those scenes hold them, types the player's name as the name field would, presses Enter (Intro's
// Entering) and runs frames until the lobby `Ui 1` has loaded.
using System;
using UnityEngine;

public static class IntroScene
{
    /// <summary>The objects of `Intro 0` and `Intro 1`: the Intro script with its name label and
    /// camera, and the loading bar under LoadingScene/Loading (inactive)/Bar.</summary>
    public static void Build(string level)
    {
        if (level != "Intro 0" && level != "Intro 1") return;
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var input = new GameObject("Input");
        input.transform.parent = camera.transform;
        var intro = new GameObject("Intro").AddComponent<Intro>();
        intro.userName = input.AddComponent<UILabel>();
        intro.rootCamera = camera;
        var loading = new GameObject("Loading");
        loading.transform.parent = new GameObject("LoadingScene").transform;
        loading.SetActive(false);
        var bar = new GameObject("Bar");
        bar.transform.parent = loading.transform;
        bar.AddComponent<UISlider>();
    }

    /// <summary>Starts the game on `Intro 0`, enters the name if the scene asks for it, and runs
    /// until `Ui 1` loads or the frame budget ends. Returns the frames run.</summary>
    public static int Play(string name, int maxFrames = 500)
    {
        Engine.BuildLevel = Build;
        Engine.Load("Intro 0");
        Engine.Step();
        if (Application.loadedLevelName == "Intro 0")
            GameObject.Find("Camera/Input").GetComponent<UILabel>().text = name;
        else
            Engine.Step();
        Engine.Send(GameObject.Find("Intro"), "Entering");
        int frames = 0;
        while (Application.loadedLevelName != "Ui 1" && frames < maxFrames) { Engine.Step(); frames++; }
        return frames;
    }

    static int Main(string[] args)
    {
        string name = args.Length > 0 ? string.Join(" ", args) : "Player";
        bool named = PlayerPrefs.GetInt("SetName") == 1;
        int frames = Play(name);
        Console.WriteLine(named ? "Name already saved: Intro 0 went straight to Intro 1." : "Name entered: " + name);
        Console.WriteLine("Saved UserName (Base64): " + PlayerPrefs.GetString("UserName"));
        Console.WriteLine("BGM " + PlayerPrefs.GetInt("BGM") + ", SE " + PlayerPrefs.GetInt("SE"));
        Console.WriteLine("Loaded level: " + Application.loadedLevelName + " after " + frames + " frames");
        return Application.loadedLevelName == "Ui 1" && Engine.Errors.Count == 0 ? 0 : 1;
    }
}
