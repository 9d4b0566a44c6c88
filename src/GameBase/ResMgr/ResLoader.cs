using UnityEngine;

namespace GameBase.ResMgr
{
    #region 定义

    /// <summary>
    /// These values match EResUpLoaderState one for one, 0 to 3.
    /// </summary>
    public enum EResLoaderState
    {
        /// <summary>
        /// 初始化加载器
        /// </summary>
        READY = 0,
        /// <summary>
        /// 正在加载
        /// </summary>
        Loading = 1,
        /// <summary>
        /// 加载完成
        /// </summary>
        Complete = 2,
        /// <summary>
        /// 出错
        /// </summary>
        Error = 3,
    }

    //平台定义
    public enum EResPlatform
    {
        /// <summary>
        /// The names are lowercase, so ToString() yields lowercase text, and renaming a member
        /// changes that text.
        /// </summary>
        unknown,
        standalonewindows,
        iphone,
        android,
        /// <summary>
        /// The web player platform
        /// </summary>
        webplayer,
    }
    #endregion
}
