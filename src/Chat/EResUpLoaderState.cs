namespace Zenlavio.Chat
{
    /// <summary>
    /// 当前资源加载状态
    /// </summary>
    public enum EResUpLoaderState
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
}
