/*
 * Downloads one URL at a time through a Unity coroutine, saves the bytes under the SD-card root,
 * and reports the result to a stored callback as "1|url" or "0|url". download stores the callback
 * and starts the down coroutine. Only one callback is held, so each call replaces the previous
 * one, and it is cleared after it fires once. CreateFile does the disk write.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class DownLoad : MonoBehaviour
{
    private downloadComplete _callback;

    public void download(string url, downloadComplete cb)
    {
        _callback = cb;
        // The coroutine is started by its name, with url as its single argument.
        StartCoroutine("down", url);
    }

    private IEnumerator down(string url)
    {
        WWW download = new WWW(url);
        yield return download;

        if (download.error == null)
        {
            // The folder comes from swapping the server prefix in the URL for the SD-card root,
            // keeping any subfolders after it; for "prefix/ui/a.ab?3" that gives the SD-card root
            // followed by "ui", and fileName "a.ab".
            int index = url.LastIndexOf('/');
            string dir = url.Substring(0, index).Replace(Global.ResourcesServerPath + Global.resVersion, Global.getSDCardURL(string.Empty));
            // The query part is split off so a "?version" suffix never becomes part of the saved
            // file name.
            string fileName = url.Substring(index + 1, url.Length - index - 1).Split('?')[0];
            bool success = CreateFile(dir, fileName, download.bytes);
            if (!success)
            {
                // Both the failure and success paths unload any loaded bundle and dispose the
                // request before calling back.
                if (download.assetBundle != null)
                {
                    download.assetBundle.Unload(true);
                }
                download.Dispose();

                if (_callback != null)
                {
                    // The caller splits this string on '|', so the status must come first and be
                    // followed by the URL.
                    _callback("0|" + url);
                    _callback = null;
                }

                yield break;
            }
            if (download.assetBundle != null)
            {
                download.assetBundle.Unload(true);
            }
            download.Dispose();
            if (_callback != null)
            {
                _callback("1|" + url);
                _callback = null;
            }
        }
        else
        {
            download.Dispose();
            if (_callback != null)
            {
                _callback("0|" + url);
                _callback = null;
            }
            yield break;
        }
    }

    /// <summary>
    /// Writes bytes to path/fileName, creating the folder when it is missing or deleting an
    /// existing file. The folder is everything before the last '/', so a fileName containing '/'
    /// still gets its parent created. Any exception, such as null bytes or an I/O error, is logged
    /// and returns false.
    /// </summary>
    public static bool CreateFile(string path, string fileName, byte[] bytes)
    {
        Stream sw = null;
        string fullName = path + "/" + fileName;
        string folder = fullName.Substring(0, fullName.LastIndexOf("/"));
        bool ret = false;
        try
        {
            DirectoryInfo dir = new DirectoryInfo(folder);
            FileInfo file = new FileInfo(fullName);
            if (!dir.Exists)
            {
                dir.Create();
            }
            else if (file.Exists)
            {
                file.Delete();
            }
            Debug.Log("创建文件:" + fullName);
            sw = new FileStream(file.FullName, FileMode.Create, FileAccess.Write);
            sw.Write(bytes, 0, bytes.Length);
            ret = true;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
            }
        }

        return ret;
    }

    public delegate void downloadComplete(string res);
}
