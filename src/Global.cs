using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 全局数据：平台、更新开关、资源路径与版本信息
/// </summary>
public class Global
{
    public static bool isAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    public static bool NO_UPDATE = false;

    public static bool NO_SDK = false;

    //资源服务器路径，由url.xml设置
    public static string ResourcesServerPath = string.Empty;

    public static string resVersion = "res/";

    public static string MD5ListPath = "md5/";

    public static string AssemblyPath = "dll/";

    public static string packVersion = string.Empty;

    public static string sdcardVersion = string.Empty;

    public static string serverVersion = string.Empty;

    public static string oldVersion = string.Empty;

    public static string newVersion = string.Empty;

    public static Dictionary<string, string> packVersionDic = new Dictionary<string, string>();

    public static Dictionary<string, string> sdcardVersionDic = new Dictionary<string, string>();

    public static Dictionary<string, string> serverVersionDic = new Dictionary<string, string>();

    public static Dictionary<string, int> lengthDic = new Dictionary<string, int>();

    //从服务器下载的游戏代码
    public static Assembly assembly;

    public static string getSDCardURL(string path)
    {
        return Application.persistentDataPath + "/" + path;
    }

    //安装包内的路径，Android上streamingAssetsPath已是jar:file://地址
    public static string getLocalURL(string path)
    {
        string url = Application.streamingAssetsPath + "/" + path;
        return isAndroid ? url : "file://" + url;
    }

    //sdcard有此文件则取sdcard的，否则取安装包的
    public static string getTrueURL(string path, bool isURL)
    {
        string sdcardPath = getSDCardURL(path);
        if (File.Exists(sdcardPath))
        {
            return isURL ? "file://" + sdcardPath : sdcardPath;
        }
        return getLocalURL(path);
    }

    public static Component addComponent(string name, GameObject go)
    {
        Type type = assembly != null ? assembly.GetType(name) : null;
        if (type == null)
        {
            type = GameTools.GetType(name);
        }
        return go.AddComponent(type);
    }
}
