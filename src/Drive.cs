/*
 * Boots the game on Android by checking for resource updates and then loading game code. A URL
 * list sets the resource server, then version lists from the install package, the SD card and the
 * server are parsed into Global dictionaries and compared to build a download queue. Update drives
 * the state from frame to frame: _isCompared gates work, _isLoading keeps one download in flight,
 * and an empty queue leads to a single assembly load. Setting step to enterGame makes the next
 * Update remove this component and load the login scene. The package and SD-card lists load
 * asynchronously, and both flags must be set before the server list is requested.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Drive : MonoBehaviour
{
    public enum DriveStep
    {
        checkDownload,
        sdkUpdate,
        enterGame,
    }

    public DriveLoadView loadView;

    public static DriveLoad loader;

    public static GameObject go;

    public static GlobalTimer globalTimer;

    public static DownLoad fileDown = null;

    public int timeSpan;

    private float _detTime;

    private bool _isCompared;

    private bool _isLoading;

    private bool _isDownloadFail;

    private bool _isCodeing;

    private bool _packComplete;

    private bool _sdcardComplete;

    private int _altasCount;

    private int _allLength;

    private int _byteLength;

    private int _currentLength = 0;

    /// <summary>
    /// Key of the entry that holds the overall version; PackVersion replaces it with the first key
    /// of the package list.
    /// </summary>
    private string versionKey = "version";

    /// <summary>
    /// Queue of relative resource paths, mostly with a "?version" suffix. Index 0 is the next file
    /// to download.
    /// </summary>
    private List<string> _newList = new List<string>();

    private bool _loadfail = true;

    private GameObject _sliderPanel;

    private float _deltaTime;

    private float _checkTime;

    public Dictionary<string, string> urlDic = new Dictionary<string, string>();

    private bool _loadedLanguage;

    public static DriveStep step;

    public static bool isInnerPlayer;

    /// <summary>
    /// Static guard so the version check runs once per process, even though Update calls it every
    /// frame.
    /// </summary>
    private static bool checkedV;

    private float loadedSize;

    void Start()
    {
        go = gameObject;
        DontDestroyOnLoad(go);
        go.AddComponent<DriveSdkTool>();
        globalTimer = go.AddComponent<GlobalTimer>();
        fileDown = go.AddComponent<DownLoad>();
        loader = go.AddComponent<DriveLoad>();

        // Launch time in seconds, appended as a query string to the server md5 list URL.
        timeSpan = (int)SingletonMonoBehaviour<GlobalTimer>.Instance.secondNow();

        // Off Android, or with NO_UPDATE, all checks are skipped and the next Update enters the
        // game.
        if (!Global.isAndroid || Global.NO_UPDATE)
        {
            step = DriveStep.enterGame;
        }
        else if (Global.isAndroid && Global.NO_SDK)
        {
            checkNewVersion();
        }
    }

    private void enterGame()
    {
        // Removing this component stops Update. The GameObject survives scene loads and keeps the
        // components added in Start.
        Destroy(gameObject.GetComponent<Drive>());
        SceneManager.LoadScene("login");
    }

    private void OnGUI()
    {
        if (isInnerPlayer)
        {
            GUILayout.Label("beta");
        }
    }

    private void Update()
    {
        _detTime += Time.deltaTime;
        if (Global.isAndroid)
        {
            // Starts once the SDK reports init or after 5 seconds; later calls return at once
            // because of checkedV.
            if (DriveSdkTool.sdkInit || _detTime > 5f)
            {
                checkNewVersion();
            }
        }
        if (step == DriveStep.sdkUpdate)
        {
            return;
        }
        // Only one download runs at a time. A failed download leaves its entry at the head, so it
        // is tried again on a later frame.
        if (_isCompared && !_isLoading && _newList.Count > 0)
        {
            checkDownload();
        }
        else if (_isCompared && (_newList == null || _newList.Count <= 0) && !_isCodeing)
        {
            loadAssembly();
        }
        if (step == DriveStep.enterGame)
        {
            enterGame();
        }
    }

    private void checkNewVersion()
    {
        if (checkedV)
        {
            return;
        }
        checkedV = true;
        // A "ttt" file or folder on the SD card switches to the test URL list and shows the beta
        // label.
        if (File.Exists(Global.getSDCardURL("ttt")) ||
            Directory.Exists(Global.getSDCardURL("ttt")) || isInnerPlayer)
        {
            Debug.Log("内部人员----------------------测试");
            isInnerPlayer = true;
            DriveLoad.load("http://cdn.game-resources.example/beta/android_cn/test/url.xml",
                changeUrl, loader.Load);
        }
        else
        {
            DriveLoad.load("http://cdn.game-resources.example/beta/android_cn/main/url.xml",
                changeUrl, loader.Load);
        }
    }

    public void changeUrl(DriveLoadInfo info)
    {
        Global.ResourcesServerPath = info.www.text;
        loadMd5();
    }

    private void loadMd5()
    {
        string md5Sdcard = Global.getSDCardURL(Global.MD5ListPath + "md5.ab");
        // The package list is always loaded. When no SD-card list exists, that side is marked
        // complete at once so _defineVersion is not left waiting.
        DriveLoad.load(Global.getLocalURL(Global.MD5ListPath + "md5.ab"), PackVersion);
        if (File.Exists(md5Sdcard))
        {
            DriveLoad.load("file://" + md5Sdcard, SDCardVersion);
        }
        else
        {
            _sdcardComplete = true;
        }
    }

    public void SDCardVersion(DriveLoadInfo info)
    {
        TextAsset asset = info.asset as TextAsset;
        explainVersion(asset.text, 2);
        // The version entry is taken out, so only per-file entries remain for compareRes.
        Global.sdcardVersion = Global.sdcardVersionDic[versionKey];
        Global.sdcardVersionDic.Remove(versionKey);
        _sdcardComplete = true;
        _defineVersion();
        Debug.Log("sdcard版本---" + Global.sdcardVersion);
    }

    public void PackVersion(DriveLoadInfo data)
    {
        TextAsset asset = data.asset as TextAsset;
        explainVersion(asset.text, 0);
        // Takes the first key enumerated as the version key for all three lists.
        foreach (string key in Global.packVersionDic.Keys)
        {
            versionKey = key;
            break;
        }
        Global.packVersion = Global.packVersionDic[versionKey];
        Global.packVersionDic.Remove(versionKey);
        _packComplete = true;
        _defineVersion();
        Debug.Log("安装包版本---" + Global.packVersion);
    }

    private void _defineVersion()
    {
        if (_packComplete && _sdcardComplete)
        {
            // A non-empty SD-card version takes precedence over the package version.
            Global.oldVersion = Global.packVersion;
            if (Global.sdcardVersion != string.Empty)
            {
                Global.oldVersion = Global.sdcardVersion;
            }
            DriveLoad.load(Global.ResourcesServerPath + Global.resVersion + Global.MD5ListPath + "md5.ab?" + timeSpan, ServerVersionCB, loader.Load);
            Debug.Log("当前版本---" + Global.oldVersion);
        }
    }

    public void ServerVersionCB(DriveLoadInfo data)
    {
        TextAsset asset = data.asset as TextAsset;
        explainVersion(asset.text, 1);
        Global.serverVersion = Global.serverVersionDic[versionKey];
        Global.serverVersionDic.Remove(versionKey);
        Global.newVersion = Global.serverVersion;
        compareVersion();
        Debug.Log("服务器版本---" + Global.serverVersion);
    }

    private void explainVersion(string v, int type)
    {
        // Format is entries joined by ';' and fields by '|': path|version, with an optional byte
        // length for server entries. "ui/a.ab|3|2048;" adds ui/a.ab=3 and a length of 2048. An
        // empty segment ends parsing, and a duplicate key makes Add throw.
        string[] versions = v.Split(';');
        foreach (string version in versions)
        {
            if (version == string.Empty)
            {
                break;
            }
            string[] ves = version.Split('|');
            if (type == 0)
            {
                Global.packVersionDic.Add(ves[0], ves[1]);
            }
            else if (type == 2)
            {
                Global.sdcardVersionDic.Add(ves[0], ves[1]);
            }
            else if (type == 1)
            {
                Global.serverVersionDic.Add(ves[0], ves[1]);

                if (ves.Length >= 3)
                {
                    Global.lengthDic.Add(ves[0], int.Parse(ves[2]));
                }
            }
        }
    }

    private void compareVersion()
    {
        compareRes();
    }

    private void compareRes()
    {
        Dictionary<string, string> server = Global.serverVersionDic;
        Dictionary<string, string> sdcard = Global.sdcardVersionDic;
        Dictionary<string, string> pack = Global.packVersionDic;
        int length = 0;
        foreach (string resKey in server.Keys)
        {
            if (resKey == versionKey)
            {
                continue;
            }
            string sdcardPath = Global.getSDCardURL(resKey);
            // When the package already has the server version, any SD-card copy of that file is
            // deleted.
            if (pack.ContainsKey(resKey) && pack[resKey] == server[resKey])
            {
                if (File.Exists(sdcardPath))
                {
                    FileInfo file = new FileInfo(sdcardPath);
                    file.Delete();
                }
            }
            else
            {
                // A file is queued only if the SD card also lacks the server version. The md5 list
                // goes to the front with no version suffix.
                if (!(sdcard.ContainsKey(resKey) && sdcard[resKey] == server[resKey]))
                {
                    if (resKey == Global.MD5ListPath + "md5.ab")
                    {
                        _newList.Insert(0, resKey);
                    }
                    else
                    {
                        _newList.Add(resKey + "?" + server[resKey]);
                        if (Global.lengthDic.ContainsKey(resKey))
                        {
                            length += Global.lengthDic[resKey];
                        }
                    }
                }
            }
        }

        // When anything is queued, the md5 list is added with the timeSpan query.
        if (_newList.Count > 0 && !_newList.Contains(Global.MD5ListPath + "md5.ab"))
        {
            _newList.Insert(0, Global.MD5ListPath + "md5.ab?" + timeSpan);
        }

        // Reversing moves the md5 list to the end: [md5, a, b] becomes [b, a, md5], so it is saved
        // after every other file.
        _newList.Reverse();
        foreach (string res in _newList)
        {
            Debug.Log("更新资源：" + res);
        }

        // length is the total bytes for the progress bar. Files with no length entry add nothing.
        loadView.setPro(loadedSize, length);
        _isCompared = true;
    }

    private void checkDownload()
    {
        string url = Global.ResourcesServerPath + Global.resVersion + _newList[0];
        Debug.Log("开始下载sdcard更新文件：" + url);

        fileDown.download(url, serverLoadComplete);
        _isLoading = true;
    }

    public void serverLoadComplete(string r)
    {
        Debug.Log("下载结果：" + r);
        string[] result = r.Split('|');
        // Strips the server prefix and query to get the lengthDic key, so "prefix/ui/a.ab?3"
        // becomes "ui/a.ab".
        string shortUrl = result[1].Replace(Global.ResourcesServerPath + Global.resVersion, string.Empty).Split('?')[0];
        if ("1" == result[0])
        {
            _newList.RemoveAt(0);
            _isDownloadFail = false;
            if (Global.lengthDic.ContainsKey(shortUrl))
            {
                loadedSize += Global.lengthDic[shortUrl];
            }
            loadView.setPro(loadedSize, -1f);
        }
        // Cleared on both outcomes so Update can start the next download or retry the head.
        _isLoading = false;
    }

    private void loadAssembly()
    {
        _isCodeing = true;
        string assetbundlePath = Global.getTrueURL(Global.AssemblyPath + "assembly-csharp.ab", true);
        DriveLoad.load(assetbundlePath, AssemblyLoadComplete);
    }

    public void AssemblyLoadComplete(DriveLoadInfo data)
    {
        TextAsset asset = data.asset as TextAsset;
        // The raw bytes of the text asset are loaded as an assembly and kept globally. Setting
        // step then makes the next Update enter the game.
        Global.assembly = Assembly.Load(asset.bytes);
        step = DriveStep.enterGame;
    }
}
