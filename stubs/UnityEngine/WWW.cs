// Stand-in for Unity's WWW and asset bundles: WWW really reads file:// (and an Android jar:file://)
// and http:// URLs, the latter through HttpClient, so the standard proxy setting applies. An asset
// bundle is read as one TextAsset holding the bundle file's bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private Task<byte[]> _load;

        private AssetBundle _bundle;

        public string url { get; private set; }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            _load = Load(url, form);
        }

        private static async Task<byte[]> Load(string url, WWWForm form)
        {
            if (url.StartsWith("jar:"))
            {
                url = url.Substring("jar:".Length);
            }
            if (url.StartsWith("file://"))
            {
                return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            }
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = form == null
                    ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        public bool isDone
        {
            get { return _load.IsCompleted; }
        }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public string error
        {
            get { return _load.IsFaulted ? _load.Exception.InnerException.Message : null; }
        }

        public byte[] bytes
        {
            get { return _load.Result; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public AssetBundle assetBundle
        {
            get { return _bundle ?? (_bundle = new AssetBundle(bytes)); }
        }

        public void Dispose()
        {
        }
    }

    public class WWWForm
    {
        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        public void AddField(string fieldName, string value)
        {
            fields[fieldName] = value;
        }
    }

    public class AssetBundle : Object
    {
        private TextAsset _asset;

        internal AssetBundle(byte[] bytes)
        {
            _asset = new TextAsset(bytes) { name = "asset" };
        }

        public string[] GetAllAssetNames()
        {
            return new string[] { _asset.name };
        }

        public Object LoadAsset(string name)
        {
            return name == _asset.name ? _asset : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }
    }
}
