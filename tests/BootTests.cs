using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The boot as the example joins it, against the resource server stand-in on 127.0.0.1.
public class BootTests
{
    static readonly WebProxy server = new WebProxy(Cdn.Serve(AppContext.BaseDirectory + "www", "http://127.0.0.1:0").Urls.First());

    static BootTests()
    {
        HttpClient.DefaultProxy = server;
    }

    // A fresh start of the game on a device whose sd card keeps what it had.
    static string Device(string root, RuntimePlatform platform)
    {
        Application.Quit();
        Global.packVersionDic.Clear();
        Global.sdcardVersionDic.Clear();
        Global.serverVersionDic.Clear();
        Global.lengthDic.Clear();
        Global.sdcardVersion = Global.serverVersion = Global.ResourcesServerPath = string.Empty;
        Drive.step = Drive.DriveStep.checkDownload;
        DriveSdkTool.sdkInit = false;
        LoginSence.addAction.Clear();
        typeof(Drive).GetField("checkedV", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Host.Install(root, platform);
        return root + "/sdcard/";
    }

    // Boots from the scene that start lays out, and returns the files written to the sd card.
    static string[] Boot(string root, Action start)
    {
        string sd = Device(root, RuntimePlatform.Android);
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            start();
            Assert.True(Host.Run(Host.LoginStarted, 20f));
        }
        finally
        {
            Console.SetOut(console);
            HttpClient.DefaultProxy = server;
        }
        return log.ToString().Split('\n').Where(l => l.StartsWith("创建文件:")).Select(l => l.Substring(5 + sd.Length).Trim()).ToArray();
    }

    static string NewRoot()
    {
        return Path.GetTempPath() + "drive-tests/" + Guid.NewGuid().ToString("N");
    }

    [Fact]
    public void FirstBootDownloadsTheChangedFilesAndOpensLoginASecondFindsNothing()
    {
        string root = NewRoot();
        string sd = root + "/sdcard/";
        Directory.CreateDirectory(sd + "ui");
        File.WriteAllText(sd + "ui/common.ab", "a copy the package already holds");

        Assert.Equal(new[] { "config/item.ab", "ui/login.ab", "md5/md5.ab" }, Boot(root, () => Host.LayOutBootScene()));
        Assert.False(File.Exists(sd + "ui/common.ab"));
        Assert.Equal(3, Directory.GetFiles(sd, "*", SearchOption.AllDirectories).Length);
        Assert.Equal(File.ReadAllText(AppContext.BaseDirectory + "www/beta/android_cn/res/ui/login.ab"), File.ReadAllText(sd + "ui/login.ab"));
        Assert.Equal(new[] { "LoginSence", "UIMgr", "SdkTool" }, Host.login.GetComponents<Component>().Select(c => c.GetType().Name));

        // The second boot meets the network down as it asks for the server's list, and goes on once it is back.
        Assert.Empty(Boot(root, () =>
        {
            Host.LayOutBootScene();
            Assert.True(Host.Run(() => Global.ResourcesServerPath != string.Empty, 10f));
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
            Host.Run(() => false, 1f);
            Assert.Equal(string.Empty, Global.serverVersion);
            HttpClient.DefaultProxy = server;
        }));
    }

    [Fact]
    public void DriveStartDownloadsTheChangedFilesBeforeItLoadsTheGameCode()
    {
        string[] written = Boot(NewRoot(), () =>
        {
            GameObject go = new GameObject("DriveStart");
            Drive.loader = go.AddComponent<DriveLoad>();
            Drive.fileDown = go.AddComponent<DownLoad>();
            Global.ResourcesServerPath = "http://cdn.game-resources.example/beta/android_cn/";
            go.AddComponent<DriveStart>();
        });
        Assert.Equal(new[] { "config/item.ab", "ui/login.ab", "md5/md5.ab" }, written);
    }

    [Fact]
    public void OffAndroidTheBootGoesStraightToLogin()
    {
        string sd = Device(NewRoot(), RuntimePlatform.LinuxPlayer);
        Host.LayOutBootScene();
        Assert.True(Host.Run(() => Host.login != null, 1f));
        Assert.Empty(Directory.GetFileSystemEntries(sd));
        Assert.Equal(string.Empty, Global.serverVersion);
    }

    [Fact]
    public void TheSdkStartsTheCheckAndAForcedAppUpdateStopsTheBoot()
    {
        string sd = Device(NewRoot(), RuntimePlatform.Android);
        Host.LayOutBootScene();
        Player.Frame(0f);
        DriveSdkTool sdk = Drive.go.GetComponent<DriveSdkTool>();
        sdk.callback_checkAppVersion(DriveSdkTool.CHECK_APP_VERSION_GOOD);
        Assert.Equal(Drive.DriveStep.checkDownload, Drive.step);
        sdk.callback_checkAppVersion(DriveSdkTool.CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING);
        Assert.Equal(Drive.DriveStep.sdkUpdate, Drive.step);

        sdk.callback_init_ok(string.Empty);
        Assert.True(Host.Run(() => Global.serverVersion == "2", 3f));
        Host.Run(() => false, 1f);
        Assert.Empty(Directory.GetFileSystemEntries(sd));
        Assert.Null(Host.login);
    }

    [Fact]
    public void LoginSenceAddsTheGameCodeOnceAndSceneSenceAddsItsThree()
    {
        Application.Quit();
        LoginSence.addAction.Clear();
        Global.assembly = Assembly.LoadFrom(AppContext.BaseDirectory + "GameCode.dll");
        GameObject first = new GameObject("first");
        first.AddComponent<LoginSence>();
        GameObject second = new GameObject("second");
        second.AddComponent<LoginSence>();
        GameObject scene = new GameObject("scene");
        scene.AddComponent<SceneSence>();
        Player.Frame(0f);

        Assert.Equal(new[] { "LoginSence", "UIMgr", "SdkTool" }, first.GetComponents<Component>().Select(c => c.GetType().Name));
        Assert.Empty(second.GetComponents<Component>());
        Assert.Equal(new[] { "SceneSence", "SceneCtrs", "AutoCam", "ProtectCameraFromWallClip" }, scene.GetComponents<Component>().Select(c => c.GetType().Name));
    }
}
