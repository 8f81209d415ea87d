// The host's part, which Unity and the device play on a phone: an Android device with its package
// and sd card folders, the boot scene's objects, the frames, and the login scene's object.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // The login scene's object, once that scene opens.
    public static GameObject login;

    static Host()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "login")
            {
                login = new GameObject("LoginSence");
                login.AddComponent<LoginSence>();
            }
        };
    }

    public static int Main()
    {
        Install(Path.Combine(Path.GetTempPath(), "drive-example"), RuntimePlatform.Android);
        LayOutBootScene();
        if (!Run(LoginStarted, 60f))
        {
            Console.WriteLine("the login scene did not open");
            return 1;
        }
        Console.WriteLine("login holds: " + string.Join(", ", Array.ConvertAll(login.GetComponents<Component>(), c => c.GetType().Name)));
        Application.Quit();
        return 0;
    }

    // The login object holds more than its LoginSence once LoginSence has started.
    public static bool LoginStarted()
    {
        return login != null && login.GetComponents<Component>().Length > 1;
    }

    // The device: its package (md5 list and game code bundle) and its sd card, at lowercase paths
    // since DriveLoad lowercases every URL.
    public static void Install(string root, RuntimePlatform platform)
    {
        string package = root + "/package/";
        Directory.CreateDirectory(package + Global.MD5ListPath);
        Directory.CreateDirectory(package + Global.AssemblyPath);
        Directory.CreateDirectory(root + "/sdcard");
        File.Copy(AppContext.BaseDirectory + "package/md5/md5.ab", package + Global.MD5ListPath + "md5.ab", true);
        File.Copy(AppContext.BaseDirectory + "GameCode.dll", package + Global.AssemblyPath + "assembly-csharp.ab", true);
        Application.platform = platform;
        Application.persistentDataPath = root + "/sdcard";
        // On Android the package's streaming assets are already a jar:file:// URL.
        Application.streamingAssetsPath = (platform == RuntimePlatform.Android ? "jar:file://" : string.Empty) + root + "/package";
        login = null;
    }

    public static DriveLoadView LayOutView()
    {
        DriveLoadView view = new GameObject("DriveLoadView").AddComponent<DriveLoadView>();
        view.SizeText = new GameObject("SizeText").AddComponent<Text>();
        view.StatusLabel = new GameObject("StatusLabel").AddComponent<Text>();
        view.bar = new GameObject("bar").AddComponent<Image>();
        view.bar.rectTransform.sizeDelta = new Vector2(600f, 20f);
        view.ProgressKnob = new GameObject("ProgressKnob");
        return view;
    }

    public static Drive LayOutBootScene()
    {
        Drive drive = new GameObject("Drive").AddComponent<Drive>();
        drive.loadView = LayOutView();
        return drive;
    }

    // Runs frames, about sixty a second, until done() holds or the time runs out.
    public static bool Run(Func<bool> done, float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
            {
                return false;
            }
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            Player.Frame((float)(now - last));
            last = now;
        }
        return true;
    }
}
