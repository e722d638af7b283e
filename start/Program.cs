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
        Component root = Add(uiRoot, "UIRoot");
        Set(root, "Objs", objs);
        Set(root, "m_LayerTrs", layerTrs);
        Set(root, "m_UICamera", uiRoot.transform.Find("UICamera").GetComponent<Camera>());
        Add(uiRoot, "UIManager");
        new GameObject("EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(UnityEngine.EventSystems.StandaloneInputModule));

        RegisterNativeSdk();
        var boot = new GameObject("Boot");
        Add(boot, "ILCodeHelper");
        Type source = Find("UnityEngine.AudioSource");
        if (source != null)
        {
            for (int i = 0; i < 4; i++) boot.AddComponent(source);
        }
        Component audio = Add(boot, "AudioManager");
        Type mixer = Find("UnityEngine.Audio.AudioMixer");
        if (audio != null && mixer != null)
        {
            foreach (string f in new[] { "audioMixer", "uiEffectMixer", "fightEffectMixer", "speakMixer" })
                Set(audio, f, Activator.CreateInstance(mixer, true));
        }
        Add(boot, "Boot");
        return boot;
    }

    /// <summary>The device's native game SDK, which the client reaches by its Java class
    /// names; its request ids are the client's SDKType values.</summary>
    static void RegisterNativeSdk()
    {
        Type sdkType = Assembly.Load("Game").GetType("SDKType") ?? Find("Selrevio.Const.SDKType");
        if (sdkType == null) return;
        int Id(string n) => Convert.ToInt32(Enum.Parse(sdkType, n));
        var sdk = new NativeSdk.NativeGameSdk(Id("DEVICE_INFO"), Id("PAY"), Id("LOGIN"));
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

    static Type Find(string fullName)
    {
        return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
    }

    /// <summary>Adds the scene's script by its class name, as the scene file names it; a script
    /// that is not in the build yet is reported and skipped.</summary>
    static Component Add(GameObject go, string typeName)
    {
        Type t = Assembly.Load("Game").GetType(typeName) ?? Find(typeName);
        if (t == null)
        {
            Debug.LogWarning("[start] the scene's script " + typeName + " is not in the build");
            return null;
        }
        return go.AddComponent(t);
    }

    static void Set(Component c, string field, object value)
    {
        if (c == null) return;
        c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(c, value);
    }
}
