using System;
using UnityEngine;

/// <summary>
/// 线程不安全的单例基类。继承自MonoBehaviourExt.
/// </summary>
/// <typeparam name="T">SingletonMonoBehaviour基类必须用于实际类型参数化</typeparam>
public class SingletonMonoBehaviour<T> : MonoBehaviourExt where T : SingletonMonoBehaviour<T>
{
    private static T uniqueInstance;

    /// <summary>
    /// 单例的实例
    /// </summary>
    public static T Instance
    {
        get { return uniqueInstance; }
    }

    /// <summary>
    /// 单例的实例的访问操作
    /// </summary>
    public static T GetInstance()
    {
        return Instance;
    }

    /// <summary>
    /// Subclasses that override this must call base.Awake, or Instance stays null.
    /// </summary>
    protected virtual void Awake()
    {
        // 如果uniqueInstance为空，将this类型指针赋给它
        if (uniqueInstance == null)
        {
            uniqueInstance = (T)this;
            Exists = true;
        }
        else if (uniqueInstance != this)
        {
            // The duplicate object is not destroyed here; it stays in the scene after this throws.
            throw new InvalidOperationException("Cannot have two instances of a SingletonMonoBehaviour : " + (typeof(T)) + ".");
        }
    }

    ///当 MonoBehaviour 将被销毁时，这个函数将被调用。
    protected virtual void OnDestroy()
    {
        if (uniqueInstance == this)
        {
            Exists = false;
            uniqueInstance = null;
        }
    }

    /// <summary>
    /// False once the instance has been destroyed, so teardown code can check it before touching
    /// Instance.
    /// </summary>
    public static bool Exists                 // Does the singleton exist?
    {                                        // In other words have we reached the
        private set;                         // destruction time of the application?
        get;
    }

}
