/**
 * @file BaseView.cs
 * @brief 普通视图的基类
 */
namespace Zenlavio.Game
{
    using Zenlavio.NewHand.Model;
    using Zenlavio.NewHand.Controller;
    using Zenlavio.Util;
    using System.Collections.Generic;


    /// <summary>
    /// Fixes the lifecycle for views. Awake registers the delegates and then runs InitFixedObjects,
    /// Start runs OnStartProc, and OnDestroy closes any guide finger this view opened before it
    /// unregisters the delegates.
    /// </summary>
    public abstract class BaseView : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// 界面核心
        /// </summary>
        public UnityEngine.GameObject core;

        /// <summary>
        /// 设置一个（小人/按钮）左手指
        /// </summary>
        /// <param name="go"></param>
        protected void SetFigureObject(UnityEngine.GameObject go)
        {
            this.figureObject = go;
        }

        /// <summary>
        /// 设置多个（小人/按钮）左手指，点击第几（随机）个的时候有手指
        /// </summary>
        /// <param name="go"></param>
        protected void SetFigureObjects(List<UnityEngine.GameObject> go)
        {
            this.figureObjects = go;
        }

        /// <summary>
        /// 每个界面都会调用这个方法，让他们高亮显示
        /// </summary>
        protected abstract void InitFixedObjects();

        /// <summary>
        /// 注册事件
        /// </summary>
        protected abstract void RegisterDelegates();

        /// <summary>
        /// 取消注册事件
        /// </summary>
        protected abstract void UnregisterDelegates();

        /// <summary>
        /// 关闭界面
        /// </summary>
        public abstract void RealClose();


        /// <summary>
        /// 显示手指
        /// </summary>
        protected void ShowFinger()
        {
            // Shows a finger only when no function-open name is pending and the player is not in
            // the new-hand guide. Otherwise hasShownFinger keeps its earlier value.
            if ((NewHandProxy.instance.CurrentFunctionOpenName == string.Empty) && (!NewHandProxy.instance.InNewHand))
            {
                // A non-empty list takes priority over the single figureObject. Integer
                // Random.Range excludes its upper bound, so the index runs from 0 to Count-1.
                if (this.figureObjects != null && this.figureObjects.Count > 0)
                {
                    NewHandController.instance.OpenNewHandView();
                    NewHandController.instance.SetArrowTargetInCommonGame(this.figureObjects[UnityEngine.Random.Range(0, this.figureObjects.Count)]);
                    this.hasShownFinger = true;
                }
                else if (this.figureObject != null)
                {
                    NewHandController.instance.OpenNewHandView();
                    NewHandController.instance.SetArrowTargetInCommonGame(this.figureObject);
                    this.hasShownFinger = true;
                }
                else
                {
                    this.hasShownFinger = false;
                }
            }
        }


        /// <summary>
        /// 界面唤起动画结束后，会进入此函数
        /// </summary>
        protected virtual void OnStartProc()
        {
        }


        /// <summary>
        /// 点击关闭最终关闭前
        /// </summary>
        public virtual void ClickClose()
        {
            // The animation calls RealClose by name once it finishes.
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }


        protected virtual void Awake()
        {
            this.RegisterDelegates();
            this.InitFixedObjects();
        }


        protected virtual void Start()
        {
            this.OnStartProc();
        }


        protected virtual void OnDestroy()
        {
            // Closes the new-hand view only if this view opened it.
            if (this.hasShownFinger)
            {
                NewHandController.instance.CloseNewHandView();
            }

            // shouldShowFinger is static, so the destruction of any BaseView resets it for all
            // views.
            shouldShowFinger = false;
            this.UnregisterDelegates();
        }


        /// <summary>
        /// 是否应该显示手指
        /// </summary>
        public static bool shouldShowFinger;


        /// <summary>
        /// 手指的目标
        /// </summary>
        protected UnityEngine.GameObject figureObject;
        protected List<UnityEngine.GameObject> figureObjects;


        private bool hasShownFinger = false;
    }
}
