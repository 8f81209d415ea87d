using System;
using UnityEngine;

/// <summary>
/// 游戏组件对象的基类，继承自底层的MonoBehaviour.
/// 它拓宽了MonoBehaviour的接口。
/// 使用时，脚本应该作为一个组件来使用。
/// </summary>
public class MonoBehaviourExt : MonoBehaviour
{
    /// <summary>
    /// 按路径查找子物体
    /// 若查找失败抛出异常。
    /// </summary>
    /// <param name="path">相对的路径名</param>
    /// <returns>查找到的GameObject</returns>
    protected GameObject FindChild(string path)
    {
        Transform trans = transform.Find(path);
        if (trans == null)
        {
            throw new Exception(String.Format("can not find child {0}.", path));
        }

        return trans.gameObject;
    }

    ///当 MonoBehaviour 的渲染器在所有相机上均不可见时，Unity 将调用此函数。
    private void OnBecameInvisible()
    {
        enabled = false;
    }

    ///当 MonoBehaviour 的渲染器在任何相机上可见时，Unity 将调用此函数。
    private void OnBecameVisible()
    {
        enabled = true;
    }
}
