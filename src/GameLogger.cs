/*
 * Writes timestamped log lines to an optional file and queues each entry for upload as a web form
 * post. The constructor subscribes SendRequestData to the GlobalTimer's update callback, which
 * drains the queue every tick. The finalizer closes the writer and then the stream, on Windows
 * platforms only.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class GameLogger : IRecord
{
    private FileStream mFile;
    /// <summary>
    /// When this is null the log methods skip the file and only queue the entry.
    /// </summary>
    private BinaryWriter mFileWriter;
    public Queue<string> queueWWW = new Queue<string>();
    public GameLogger()
    {
        // GlobalTimer's Awake must already have run, or Instance is still null and this line
        // throws.
        SingletonMonoBehaviour<GlobalTimer>.Instance.update += SendRequestData;
    }

    ~GameLogger()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // The writer is closed before the stream it writes to, so its buffered characters
            // reach the file first.
            if (mFileWriter != null)
            {
                mFileWriter.Close();
                mFileWriter = null;
            }

            if (mFile != null)
            {
                mFile.Close();
                mFile = null;
            }
        }
    }

    public void Log(string msg)
    {
        // The lazy match stops at the first '>', so "<color=#ADFF2F>hi</color>" becomes "hi" once
        // the next line runs; LogWarn and LogError keep such tags.
        msg = System.Text.RegularExpressions.Regex.Replace(msg, @"\<color=(.*?)\>", string.Empty);
        msg = msg.Replace("</color>", string.Empty);

        if (mFileWriter != null)
        {
            mFileWriter.Write(("[INFO:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg + "\r\n").ToCharArray());
            mFileWriter.Flush();
        }

        // DateTime.Now is read again, so file and queued copies can differ by milliseconds, and
        // the queued copy has no "\r\n".
        RequestWWW("[INFO:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg);
    }

    public void LogWarn(string msg)
    {

        if (mFileWriter != null)
        {
            mFileWriter.Write(("[WARN:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg + "\r\n").ToCharArray());
            mFileWriter.Flush();
        }

        RequestWWW("[WARN:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg);
    }

    public void LogError(string msg)
    {

        if (mFileWriter != null)
        {
            mFileWriter.Write(("[ERROR:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg + "\r\n").ToCharArray());
            mFileWriter.Flush();
        }

        RequestWWW("[ERROR:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + "]" + msg);
    }

    public void RequestWWW(string content)
    {
        queueWWW.Enqueue(content);
    }

    private void SendRequestData(float dt)
    {
        if (queueWWW.Count <= 0)
        {
            return;
        }

        // Every queued entry is sent in a single tick, one form post per entry.
        while (queueWWW.Count > 0)
        {
            WWWForm form = new WWWForm();
            form.AddField("platform", Application.platform.ToString());
            form.AddField("content", queueWWW.Dequeue());

            new WWW(string.Empty, form);
        }
    }

}
