using UnityEngine;

/// <summary>
/// 游戏场景
/// </summary>
public class SceneSence: MonoBehaviour
{


    // Use this for initialization
    void Start () {

		// Components are added by name to this object each time the scene starts.
		Global.addComponent ("SceneCtrs", gameObject);
		Global.addComponent ("AutoCam", gameObject);
		Global.addComponent ("ProtectCameraFromWallClip", gameObject);
	}
	
}
