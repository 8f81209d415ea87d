/*
 * Drives the loading queue, the downloader, the progress view and the logger, then checks what
 * comes out. Each test makes its files under a temporary folder of its own. It starts the work and
 * then runs frames with Host.Run or Player.Frame until a callback has fired or the time limit runs
 * out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The loading queue, the download to the sd card, the progress view and the logger, on the
// engine stand-in's loop.
public class LoadTests
{
    /// <summary>
    /// The "N" format writes the Guid as 32 hex digits without hyphens, so each test instance gets
    /// its own folder.
    /// </summary>
    readonly string dir = Path.GetTempPath() + "drive-tests/" + Guid.NewGuid().ToString("N");

    public LoadTests()
    {
        Application.Quit();
        Directory.CreateDirectory(dir);
    }

    [Fact]
    public void DriveLoadLoadsInOrderAnswersFromItsCacheAndGoesOnAfterAnError()
    {
        File.WriteAllText(dir + "/a.txt", "A");
        File.WriteAllText(dir + "/b.txt", "B");
        Drive.loader = new GameObject("loader").AddComponent<DriveLoad>();
        List<string> seen = new List<string>();
        DriveLoad.load("file://" + dir + "/a.txt", info => seen.Add(((TextAsset)info.asset).text));
        // The file does not exist, so only the error callback should fire, and the queue must
        // still go on to b.txt.
        Drive.loader.Load(new DriveLoadInfo("file://" + dir + "/none.txt", info => seen.Add("none"), null, info => seen.Add("error")));
        DriveLoad.load("file://" + dir + "/b.txt", info => seen.Add(info.www.text));
        // Host.Run polls for up to 5 seconds; the order A, error, B shows that requests are
        // answered in the order they were queued.
        Assert.True(Host.Run(() => seen.Count == 3, 5f));
        Assert.Equal(new[] { "A", "error", "B" }, seen);

        // The file is deleted and no frames are run, so the "cached A" answer can only come from
        // the cache.
        File.Delete(dir + "/a.txt");
        DriveLoad.load("file://" + dir + "/a.txt", info => seen.Add("cached " + info.www.text));
        Assert.Equal("cached A", seen[3]);
    }

    [Fact]
    public void DownLoadWritesTheFileAtItsServerPathOrAnswersZero()
    {
        Global.ResourcesServerPath = "file://" + dir + "/server/";
        Application.persistentDataPath = dir + "/sdcard";
        Directory.CreateDirectory(dir + "/server/res/ui");
        File.WriteAllText(dir + "/server/res/ui/a.ab", "A");
        Directory.CreateDirectory(dir + "/server/res/cfg");
        File.WriteAllText(dir + "/server/res/cfg/c.ab", "C");
        Directory.CreateDirectory(dir + "/sdcard");
        // A plain file named cfg blocks the cfg folder, so downloading c.ab answers 0 even though
        // the server has it.
        File.WriteAllText(dir + "/sdcard/cfg", "a file where the folder should be");
        DownLoad down = new GameObject("down").AddComponent<DownLoad>();
        string server = Global.ResourcesServerPath + Global.resVersion;

        // The answer keeps the requested url with its "?123" query, but the file is written at
        // ui/a.ab.
        Assert.Equal("1|" + server + "ui/a.ab?123", Download(down, server + "ui/a.ab?123"));
        Assert.Equal("A", File.ReadAllText(dir + "/sdcard/ui/a.ab"));
        Assert.Equal("0|" + server + "ui/none.ab", Download(down, server + "ui/none.ab"));
        Assert.Equal("0|" + server + "cfg/c.ab", Download(down, server + "cfg/c.ab"));
        // A folder already sitting at the target path makes the write fail.
        Directory.CreateDirectory(dir + "/sdcard/ui/d.ab");
        File.WriteAllText(dir + "/server/res/ui/d.ab", "D");
        Assert.Equal("0|" + server + "ui/d.ab", Download(down, server + "ui/d.ab"));
    }

    /// <summary>
    /// If no callback arrives within 5 seconds, the result stays null and the assertion fails.
    /// </summary>
    static string Download(DownLoad down, string url)
    {
        string result = null;
        down.download(url, r => result = r);
        Assert.True(Host.Run(() => result != null, 5f));
        return result;
    }

    [Fact]
    public void TheViewShowsSizesSizesTheBarAndMovesTheDots()
    {
        DriveLoadView view = Host.LayOutView();
        Player.Frame(0f);
        Assert.Equal("检查更新.", view.StatusLabel.text);

        view.setPro(512 * 1024, 1024 * 1024);
        Assert.Equal("512Kb/1024Kb", view.SizeText.text);
        // 512Kb of 1024Kb fills half of the 600 wide bar.
        Assert.Equal(300f, view.bar.rectTransform.sizeDelta.x);
        // A call with one argument keeps the old total, and the shown size is capped at it.
        view.setPro(3 * 1024 * 1024);
        Assert.Equal("1024Kb/1024Kb", view.SizeText.text);
        view.setPro(3 * 1024 * 1024, 5 * 1024 * 1024);
        Assert.Equal("3Mb/5Mb", view.SizeText.text);
        // 3 of 5 Mb gives 600 × 3 / 5 = 240.
        Assert.Equal(240f, view.bar.rectTransform.sizeDelta.x);
        // A total of zero clears the text and fills the whole bar.
        view.setPro(0, 0);
        Assert.Equal(string.Empty, view.SizeText.text);
        Assert.Equal(600f, view.bar.rectTransform.sizeDelta.x);

        Player.Frame(1.5f);
        Assert.Equal("加载中. .", view.StatusLabel.text);
    }

    [Fact]
    public void TheLoggerDropsColourTagsQueuesEachLevelAndPostsOnTheNextUpdate()
    {
        // The logger posts its queue on a later update, so a GlobalTimer must exist.
        new GameObject("timer").AddComponent<GlobalTimer>();
        GameLogger logger = new GameLogger();
        logger.Log(HtmlUtil.StringDebugColor("ok"));
        logger.LogWarn("warn");
        logger.LogError("error");
        string[] queued = logger.queueWWW.ToArray();
        // The colour tags are removed, and a level and a millisecond timestamp go in front of the
        // text.
        Assert.Matches(@"^\[INFO:\d{4}-\d\d-\d\d \d\d:\d\d:\d\d:\d{3}\]ok$", queued[0]);
        Assert.StartsWith("[WARN:", queued[1]);
        Assert.EndsWith("]warn", queued[1]);
        Assert.StartsWith("[ERROR:", queued[2]);

        Player.Frame(0f);
        Assert.Empty(logger.queueWWW);
    }
}
