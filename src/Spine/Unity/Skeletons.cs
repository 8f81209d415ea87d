using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// 自定义的与骨骼动画和特定事件相关的更新委托。
    /// 允许一个组件拥有多个不同动画状态的骨骼动画。
    /// </summary>
    ///<param name="animatedSkeletonComponent">骨骼动画组件</param>
    ///  This allows a component to own multiple animated skeletons with different animation states. 
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animatedSkeletonComponent);

    /// <summary>
    /// 自定义的与骨骼数据相关的接口
    /// 这样你就可以创建其它类型的骨骼组件
    /// </summary>
    ///  This allows you to create other types of skeleton components. 
    public interface ISkeletonComponent
    {
        /// <summary>
        /// 骨骼数据，存储骨骼基本信息
        /// </summary>
        SkeletonDataAsset SkeletonDataAsset { get; }

        /// <summary> 
        /// 骨骼属性
        /// </summary>
        Skeleton Skeleton { get; }
    }

    /// <summary>
    /// 自定义骨骼动画接口
    /// </summary>
    ///  This allows you to create other types of skeleton animation components.
    ///  Other code in this assembly expects a skeleton animation component to be
    ///  driven manually with a LateUpdate call, instead of automatically updated by Unity during the Update loop.
    public interface ISkeletonAnimation
    {
        /// <summary>
        /// All three events hand subscribers this component, so handlers can read Skeleton without
        /// capturing it.
        /// </summary>
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;

        /// <summary>
        /// Code that holds this interface depends on this call to advance bones, because these
        /// components are not updated during Update.
        /// </summary>
        void LateUpdate();
        
        /// <summary>
        /// 骨骼属性
        /// </summary>
        Skeleton Skeleton { get; }
    }

    /// <summary>
    /// 骨骼的动画状态接口
    /// </summary>
    /// This allows any arbitrary set of code - such as a state machine - to hook itself into and control an animation state
    /// queue without having to derive from SkeletonAnimation directly.
    ///
    public interface IAnimationStateComponent
    {
        /// <summary>
        /// 动画状态
        /// </summary>
        AnimationState AnimationState { get; }
    }
}
