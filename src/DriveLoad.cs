/*
 * Fetches URLs one at a time through Unity's WWW, caches each success under its requested path,
 * and reports results through the callbacks carried in a DriveLoadInfo. The static load forwards
 * to the instance reached through Drive.loader. Load answers from the cache or queues the request.
 * Update starts the next queued request only while isLoading is false, and the coroutine clears
 * that flag when it finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriveLoad : MonoBehaviour
{

	[HideInInspector]
	public bool isLoading = false;
	private WWW currentWWW;
	public Dictionary<string,DriveLoadInfo> loaded = new Dictionary<string, DriveLoadInfo> ();
	List<DriveLoadInfo> list = new List<DriveLoadInfo> ();
	public static void load (string url, DriveLoadInfo.OnLoadComplete cb, DriveLoadInfo.OnLoadError errorCall = null)
	{
		Drive.loader.Load (new DriveLoadInfo (url,cb,null,errorCall));
	}
	public void Load (DriveLoadInfo info)
	{
	
		// A cached path completes at once, inside this call, and the callback receives the earlier
		// DriveLoadInfo rather than the new one.
		if (loaded.ContainsKey (info.path)) {
			info._loadComplete (loaded [info.path]);
		} else {
			list.Add (info);
		}
	}
	private void Update ()
	{
		if (!isLoading) {
			if (list != null && list.Count > 0) {
				//开始加载下一个文件
				DriveLoadInfo next = list [0];
				list.RemoveAt (0);
				// The same path may be queued twice, so the cache is checked again here; a repeat
				// is answered from the cache, and nothing else starts this frame.
				if(loaded.ContainsKey(next.path))
				{
					next._loadComplete(loaded[next.path]);
					return;
				}
				StartCoroutine (LoadWWWAsync (next));
			}
		}
	}
	private IEnumerator LoadWWWAsync (DriveLoadInfo info)
	{
		// Only the request URL is lowercased; the cache key stays info.path as given.
		string url=info.path.ToLower();
		currentWWW = new WWW (url);
		isLoading = true;
		yield return currentWWW;
		if (currentWWW.error == null) {
			info.www = currentWWW;
			loaded [info.path] = info;
			Debug.Log (currentWWW.url + "已加载");
			if (info._loadComplete != null) {
				info._loadComplete (info);

				// A bundle whose path ends in md5.ab, with any query string stripped, is unloaded
				// right after the callback, so that callback must read the asset before it
				// returns.
				if (info.path.Split ('?') [0].EndsWith ("md5.ab")) {
					info.www.assetBundle.Unload (true);
				}
			}
		} else {
			// Failures are not cached, so a later request for the same path tries again.
			if (info._loadError != null ) {
				info._loadError (info);
			}
			Debug.LogError (currentWWW.url + "加载失败！");
		}

		isLoading = false;
	}

	public float process {

		// currentWWW is kept after a load ends, so this reports the last request's progress until
		// the next one starts.
		get{ if (currentWWW != null) {
				return currentWWW.progress;
			}
			return 0f;}
	}
	//清除 当前和缓存资源
	public void Destory ()
	{
		if (currentWWW != null) {
			if(currentWWW.assetBundle != null)
			{
				currentWWW.assetBundle.Unload(true);
			}
			currentWWW.Dispose ();
			currentWWW = null;
		}
	}
}
/// <summary>
/// 加载器的回调信息类
/// 记录每一次的加载的信息 ：包括URL 信息内容 加载器的回调声明
/// </summary>

public class DriveLoadInfo
{
	public string path;
	public WWW www;
	public object data;
	public OnLoadComplete _loadComplete;
	public OnLoadError _loadError;
	public OnPerAssetComplete _perAssetComplete;
	public OnProgress completeProgress;
	public delegate void OnLoadComplete (DriveLoadInfo info = null);
	
	public delegate void OnLoadError (DriveLoadInfo info);
	
	public delegate void OnPerAssetComplete (DriveLoadInfo info);
	
	public delegate void OnProgress (float process);
	public DriveLoadInfo (string path, OnLoadComplete completeCall, object data = null, OnLoadError errorCall = null, OnProgress completeProgress = null)
	{
		this.path = path;
		this._loadComplete = completeCall;
		this.data = data;
		this._loadError = errorCall;
		this.completeProgress = completeProgress;
	}
	/// <summary>
	/// Works only after a successful load, because www is set only then; it returns the first asset
	/// named in the bundle.
	/// </summary>
	public Object asset {
		get {
			AssetBundle ab=www.assetBundle;
			return ab.LoadAsset(ab.GetAllAssetNames()[0]);
		}
	}
	


}
