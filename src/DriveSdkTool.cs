/*
 * Bridges Unity to the Android activity. callSdk invokes named Java methods on the current
 * activity. The public one-string methods are callbacks that the native side sends to this
 * GameObject, whose name Awake registers first. Results are stored in static fields, and a
 * version-check callback reporting code 4 or 2 moves Drive.step to sdkUpdate.
 */
using UnityEngine;

/// <summary>
/// 抽离Sdk工具类
/// </summary>
public class DriveSdkTool : MonoBehaviour
{
	/// <summary>
	/// 获取平台Id
	/// </summary>
	public const string getPlatformId="getPlatformId";

	//检查app版本
	public const string checkAppVersion = "checkAppVersion";

	/// <summary>
	/// Set to true by callback_init_ok; nothing here resets it.
	/// </summary>
	public static bool sdkInit=false;


	//> checkAppVersion
	public static string checkAppUpdateResult = "-1";
	/** 无需更新或已更新成功 **/
	public static string CHECK_APP_VERSION_GOOD = "0";
	/** 无sd卡 **/
	public static string CHECK_APP_VERSION_NO_SD_CARD = "1";
	/** 取消了强制更新 **/
	public static string CHECK_APP_VERSION_ON_CANCEL_FORCE_UPDATE = "2";
	/** 检查更新失败 **/
	public static string CHECK_APP_VERSION_ON_CHECK_VERSION_FAILURE = "3";
	/** 强制更新中 **/
	public static string CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING = "4";
	/** 网络状态异常 **/
	public static string CHECK_APP_VERSION_ON_NET_ERROR = "5";
	/** 异常 **/
	public static string CHECK_APP_VERSION_ON_EXCEPTION = "6";
	
	void Awake(){
		callSdk ("setDefaultCallbackGameObj", new object[]{ gameObject.name});
		
	}
	public void callback_init_ok(string arg){
		sdkInit = true;
	}
	//==> 检查app版本结果回调
	public void callback_checkAppVersion(string arg) {
		Debug.Log(">>>>>>>>>>>callback_checkAppVersion:" + arg);
		checkAppUpdateResult = arg;
		//停止游戏 退出更新
		if (arg == CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING || arg == CHECK_APP_VERSION_ON_CANCEL_FORCE_UPDATE){
			Drive.step=Drive.DriveStep.sdkUpdate;
		}
	}
	/// <summary>
	/// Calls the sdk.
	/// </summary>
	/// <param name="methodName">Method name.</param>
	/// <param name="args">Arguments.</param>
	public static void callSdk (string methodName, params object[] args)
	{
		// When Global.NO_SDK is set, nothing is sent on any platform; off Android the call is also
		// dropped.
		if(Global.NO_SDK){
			return;
		}
		if (Global.isAndroid) {
			using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call (methodName, args);
		} 
	}
	
	/// <summary>
	/// Calls the sdk.
	/// </summary>
	/// <returns>The sdk.</returns>
	/// <param name="methodName">Method name.</param>
	/// <param name="args">Arguments.</param>
	public static T callSdk<T>(string methodName, params object[] args)
	{
		// Unlike the void overload, this one does not check Global.NO_SDK; off Android it returns
		// default(T), such as null for string.
		if (Global.isAndroid) {
			using AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			return jo.Call<T> (methodName, args);
		} 
		return default(T);
	}


	
	/// <summary>
	/// SDKInfo
	/// </summary>
	private static AndroidJavaClass _FNInfo_jc = null;
	private static AndroidJavaClass FNInfo_jc
	{
		get{
			// The Java class handle is created on first use and then kept in a static field;
			// AndroidJavaClass needs an Android runtime.
			if(_FNInfo_jc == null)
			{
				_FNInfo_jc = new AndroidJavaClass("com.ssjj.fnsdk.core.FNInfo");
			}
			return _FNInfo_jc;
		}
	}
	public static string getRawFNPid()
	{
		return FNInfo_jc.CallStatic<string>("getRawFNPid");
	}
	
	public static string getRawFNPTag()
	{
		return FNInfo_jc.CallStatic<string>("getRawFNPTag");
	}
}
