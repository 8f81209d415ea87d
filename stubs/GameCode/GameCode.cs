// Stand-in for the game's own code that the boot downloads: plain components, built into the DLL
// that the bundle dll/assembly-csharp.ab holds.
using UnityEngine;

public class UIMgr : MonoBehaviour { }

public class SdkTool : MonoBehaviour { }

public class SceneCtrs : MonoBehaviour { }

public class AutoCam : MonoBehaviour { }

public class ProtectCameraFromWallClip : MonoBehaviour { }
