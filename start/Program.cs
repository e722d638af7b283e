using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for the start scene. It points Application's paths at
/// folders under start/, creates the scene's objects (UIRoot and the object holding Boot), and
/// runs the frame loop until the program quits or the frame count is reached.
/// Usage: start [frames]   (600 frames when not given)
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 && int.TryParse(args[0], out int n) ? n : 600;
        GameObject boot = StartScene.Load(StartScene.StartDir);
        int ran = StartScene.Run(frames, true);
        Console.WriteLine("[start] ran " + ran + " frames; on " + boot.name + ": " +
                          string.Join(", ", boot.GetComponents<Component>().Select(c => c.GetType().Name)));
        EngineLoop.Quit();
        return 0;
    }
}

/// <summary>The start scene, as the engine would load it from the scene file.</summary>
public static class StartScene
{
    /// <summary>The length of one frame of the start's loop.</summary>
    public const float FrameSeconds = 1f / 60f;

    /// <summary>The start/ folder of the checkout, recorded by the build.</summary>
    public static string StartDir =>
        typeof(StartScene).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "StartDir").Value;

    /// <summary>Points the paths at dir's folders, then creates the scene's objects; returns the
    /// object holding Boot.</summary>
    public static GameObject Load(string dir)
    {
        EngineLoop.BindMainThread();
        EngineLoop.DataPath = System.IO.Path.Combine(dir, "Data");
        EngineLoop.StreamingAssetsPath = System.IO.Path.Combine(dir, "StreamingAssets");
        EngineLoop.PersistentDataPath = System.IO.Path.Combine(dir, "Persistent");
        EngineLoop.TemporaryCachePath = System.IO.Path.Combine(dir, "Persistent", "Cache");
        System.IO.Directory.CreateDirectory(EngineLoop.PersistentDataPath);

        var uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas),
            typeof(UnityEngine.UI.CanvasScaler), typeof(UnityEngine.UI.GraphicRaycaster));
        Child(uiRoot, "UICamera").AddComponent<Camera>();
        // Eight layers: 0 full screen, 1 and 2 pop-ups, 3 to 7 the fixed levels.
        string[] layers = { "Layer_Full", "Layer_Pop1", "Layer_Pop2", "Layer_Fixed1", "Layer_Fixed2", "Layer_Fixed3", "Layer_Fixed4", "Layer_Fixed5" };
        Transform[] layerTrs = layers.Select(l => Child(uiRoot, l).transform).ToArray();
        string[] slots = { "ClickLayer", "Bg", "Splash", "WolfSplash", "IosQuit" };
        var objs = slots.Select(s => Child(uiRoot, s)).ToArray();
        GameObject gm = Child(uiRoot, "Layer_GM");
        Child(gm, "Fps").SetActive(false);
        UIRoot root = uiRoot.AddComponent<UIRoot>();
        root.Objs = objs;
        root.m_LayerTrs = layerTrs;
        root.m_UICamera = uiRoot.transform.Find("UICamera").GetComponent<Camera>();
        uiRoot.AddComponent<UIManager>();
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.StandaloneInputModule));

        RegisterNativeSdk();
        var boot = new GameObject("Boot");
        boot.AddComponent<ILCodeHelper>();
        for (int i = 0; i < 4; i++) boot.AddComponent<AudioSource>();
        AudioManager audio = boot.AddComponent<AudioManager>();
        audio.audioMixer = new UnityEngine.Audio.AudioMixer();
        audio.uiEffectMixer = new UnityEngine.Audio.AudioMixer();
        audio.fightEffectMixer = new UnityEngine.Audio.AudioMixer();
        audio.speakMixer = new UnityEngine.Audio.AudioMixer();
        boot.AddComponent<Boot>();
        return boot;
    }

    /// <summary>The device's native game SDK, which the client reaches by its Java class
    /// names; its request ids are the client's SDKType values.</summary>
    static void RegisterNativeSdk()
    {
        var sdk = new NativeSdk.NativeGameSdk((int)SDKType.DEVICE_INFO, (int)SDKType.PAY, (int)SDKType.LOGIN);
        EngineLoop.RegisterJavaClass("com.taole.gamesdk.GameSdkBridge", sdk);
        EngineLoop.RegisterJavaClass("com.taole.gamesdk.AndroidCallUnity", sdk);
    }

    /// <summary>Runs the frame loop; returns how many frames ran.</summary>
    public static int Run(int frames, bool realTime)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int i = 0;
        for (; i < frames && !EngineLoop.QuitRequested; i++)
        {
            EngineLoop.Tick(FrameSeconds);
            if (realTime)
            {
                double wait = (i + 1) * FrameSeconds - clock.Elapsed.TotalSeconds;
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
        }
        return i;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
