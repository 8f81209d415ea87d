/*
 * Runs the startup update. It reads the MD5 lists shipped in the package and saved on the sdcard,
 * then the server's list, and queues each server file whose MD5 matches neither local copy. Update
 * downloads that queue one file at a time through Drive.fileDown, loads the code assembly from a
 * bundle once the queue is empty, and then switches to the login scene. Flags such as _isCompared,
 * _isLoading and _isCodeing drive the progress; step marks only the final stage.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using System.Reflection;



/// <summary>
/// 主体流程逻辑  安装包判断是否需要从服务器更新资源
/// </summary>
public class DriveStart : MonoBehaviour
{
	private enum DriveStep{
		
		checkDownload,
		loadAssembly,
		enterGame
	}
	
	bool _isCompared=false;
	
	bool _isLoading=false;
	
	bool _isDownloadFail=false;
	
	bool _isCodeing=false;
	
	bool _packComplete=false;
	
	bool _sdcardComplete=false;
	
	int _altasCount=0;
	
	int _allLength=0;
	
	int _byteLength=0;
	
	int _currentLength=0;
	
	GameObject _sliderPanel;
	
	float _deltaTime=0;
	
	float _checkTime=0;
	
	bool _loadedLanguage=false;
	
	Dictionary<string,bool> _loadDic=new Dictionary<string, bool>();
	
	List<string> _newList=new List<string>();
	
	bool _loadfail=true;
	
	DriveStep step;
	
	float _detTime;
	
	void Start () {
		
		checkNewVersion();
		
	}
	
	void Update () {
		
		// Downloads start only after compareRes has filled _newList, and only one runs at a time,
		// because _isLoading is cleared only by serverLoadComplete.
		if (_isCompared && !_isLoading && _newList.Count > 0) {
			
			//下载资源
			checkDownload ();
			
		}else if(_isCompared){
			
			//加载程序集
			if(_newList==null || _newList.Count<=0){
				
				if(!_isCodeing){
					
					loadAssembly();
				}
				
			}
			
		}
		if(step==DriveStep.enterGame){
			enterGame();
		}
	}
	
	private void checkNewVersion(){
		
		//加载安装包的md5声明文件
		_isCompared = false;
		
		string sdcardVersionPath=Global.getSDCardURL(string.Empty)+ Global.MD5ListPath+ "md5.ab";

		DriveLoad.load(Global.getLocalURL(string.Empty) + Global.MD5ListPath + "md5.ab",PackVersion);
		
		if(File.Exists(sdcardVersionPath)){
			
			DriveLoad.load("file://"+sdcardVersionPath,SDCardVersion);
		}else{
			
			_sdcardComplete=true;
		}
	}
	public void SDCardVersion(DriveLoadInfo info) {
		
		TextAsset text = info.asset as TextAsset;
		
		explainVersion (text.text, 2);
		
		// The version and isclean entries are removed so the dictionary holds only file paths and
		// their MD5s.
		Global.sdcardVersion = Global.sdcardVersionDic["version"];
		
		Global.sdcardVersionDic.Remove("version");
		
		Global.sdcardVersionDic.Remove("isclean");
		
		_sdcardComplete=true;
		
		_defineVersion();
		
		Debug.Log("本地版本---"+Global.sdcardVersion);
		
	}
	public void PackVersion(DriveLoadInfo data ) {
		
		TextAsset text = data.asset as TextAsset;
		
		explainVersion (text.text, 0);
		
		Global.packVersion = Global.packVersionDic["version"];
		
		Global.packVersionDic.Remove("version");

		Global.packVersionDic.Remove("isclean");

		_packComplete=true;
		
		_defineVersion();
		
		Debug.Log("安装包版本---"+Global.packVersion);
	}
	private void _defineVersion(){
		
		// Both version callbacks call this; the package list is queued first, so the body runs
		// once, on the later of the two.
		if (_packComplete && _sdcardComplete) {
			
			//解析成功比较 控制器读取本地或者服务器资源的路径
			Global.oldVersion = Global.packVersion;
			
			if(Global.sdcardVersion != string.Empty){
				
				Global.oldVersion =Global.sdcardVersion;
				
			}
			
			// Passing Drive.loader.Load as the error callback puts the same request back in the
			// queue, so the server list is retried until it loads.
			DriveLoad.load (Global.ResourcesServerPath + Global.resVersion + Global.MD5ListPath + "md5.ab",ServerVersionCB,Drive.loader.Load);
			
			Debug.Log ("当前版本---" + Global.oldVersion);
		}
	}
	
	public void ServerVersionCB(DriveLoadInfo data) {
		
		TextAsset text = data.asset as TextAsset;
		
		explainVersion (text.text, 1);
		
		Global.serverVersion = Global.serverVersionDic["version"];
		
		Global.serverVersionDic.Remove("version");
		
		Global.serverVersionDic.Remove("isclean");
		
		Global.newVersion = Global.serverVersion;
		
		compareVersion ();
		
		Debug.Log("服务器版本---"+Global.serverVersion);
	}
	//支持通过本地打包和服务器两种模式
	
	
	private void explainVersion(string v, int type)
	{
		// Expects key|value pairs joined by ';'. For example, "version|3;a.ab|x;" yields version→3
		// and a.ab→x, and the trailing empty piece ends the loop. A repeated key makes
		// Dictionary.Add throw, and a piece without '|' throws on strs[1].
		String[] vs = v.Split(';');
		
		foreach (string s in vs)
		{
			if(s==string.Empty){
				
				break;
			}
			string[] strs = s.Split('|');
			if (type == 0)
			{
				Global.packVersionDic.Add(strs[0], strs[1]);
			}
			else if (type == 2)
			{
				Global.sdcardVersionDic.Add(strs[0], strs[1]);
			}
			else if (type == 1)
			{
                Global.serverVersionDic.Add(strs[0], strs[1]);
			}
		}
	}
	//比较当前版本和服务器最新资源的版本号
	private void compareVersion(){
		
		compareRes ();
		
	}

	
	

	//比较资源
	private void compareRes(){
		
		Dictionary<string,string> serverResDic = Global.serverVersionDic;
		
		Dictionary<string ,string> sdcardResDic=Global.sdcardVersionDic;
		
		Dictionary<string,string> packResDic=Global.packVersionDic;
		
		foreach (string k in serverResDic.Keys) {
			
			if(k=="version"){
				
				continue;
			}
			
            string sdcardKeyUrl = Global.getSDCardURL(k);
			
			// A file matching the package copy is served from the package, so any sdcard copy is
			// deleted.
			if (packResDic.ContainsKey (k) && packResDic[k] == serverResDic[k]) {
				//安装包md5相同 不需要下载 判断本地有无 有则删除掉
				if(File.Exists(sdcardKeyUrl)){
					
					FileInfo f=new FileInfo(sdcardKeyUrl);
					
					f.Delete();
				}
				
			}else if(packResDic.ContainsKey (k) && packResDic[k] != serverResDic[k] ){
				
				//安装包md5不相同 判断本地有本版本吗？ 无则下载
				
				if(sdcardResDic.ContainsKey(k) && sdcardResDic[k]==serverResDic[k]){
					//指定路径跳过
					
					continue;
					
				}else{
					
					Debug.Log("butong :"+k);
					//md5比较要在
					if(k==Global.MD5ListPath+"md5.ab"){
						
						_newList.Insert(0,k);
						
					}else{
						
						_newList.Add(k);
						
					}
					
				}
				
			}else{
				
				//安装包没有这个资源
				if(sdcardResDic.ContainsKey(k) && sdcardResDic[k]==serverResDic[k]){
					//指定路径跳过
					
					continue;
					
				}else{
					
					Debug.Log("butong :"+k);
					//md5比较要在
					if(k==Global.MD5ListPath+"md5.ab"){
						
						_newList.Insert(0,k);
						
					}else{
						
						_newList.Add(k);
						
					}
					
				}
				
			}
			
		}
		
		// Any download also fetches the MD5 list. With changed files a and b the list is [md5, a,
		// b], which is reversed to [b, a, md5], so the list file is downloaded after every file it
		// describes.
		if(_newList.Count>0 && !(_newList.Contains(Global.MD5ListPath+"md5.ab"))){
			
			_newList.Insert(0,Global.MD5ListPath+"md5.ab");
			
		}
		
		//倒序读取 把md5内容先读取
		_newList.Reverse();
		
		_isCompared = true;
		
	}
	
	
	private void checkDownload(){
		
		//新资源路径
		string path= Global.ResourcesServerPath + Global.resVersion + _newList[0];
		
		Drive.fileDown.download(path,serverLoadComplete);
		
		_isLoading=true;
		
	}
	public void serverLoadComplete(string r){
		
			Debug.Log ("下载结果：" + r);
			string[] cbs = r.Split ('|');

			// The reply is '|'-separated, with "1" first on success; on any other reply the head
			// entry stays, and Update requests it again next frame.
			if("1"==cbs[0]){
				
				_newList.RemoveAt(0);
				
				_isDownloadFail=false;
				
			}
			
			_isLoading=false;
	}
	
	
	
	private void loadAssembly(){
		_isCodeing=true;
		
		string path=Global.getTrueURL(Global.AssemblyPath+"Assembly-CSharp.ab",true);
		
		DriveLoad.load(path,AssemblyLoadComplete); 
		
	}
	
	public void AssemblyLoadComplete(DriveLoadInfo data){
		//资源加载成功 直接加载资源
		TextAsset text=data.asset as TextAsset;

		// The bundle's TextAsset holds raw assembly bytes, which are loaded and stored in
		// Global.assembly.
		Global.assembly=Assembly.Load(text.bytes);
		
		step=DriveStep.enterGame;
		
	}
	
	private void checkLoadServerlist(){
		
		if(_loadfail){
			//加载制约服务器txt
			StartCoroutine("initServerList");
			
		}
		
	}
	
	private void enterGame(){
		//销毁drive脚本 加载login场景
		Destroy (this.gameObject.GetComponent<Drive>());
		
		Application.LoadLevel("login");
	}
}
