namespace Zenlavio.Game
{
    /// <summary>
    /// 各种需要数值恢复的倒计时
    /// </summary>
    public enum EBaseResRecoveTimerType
    {
        /// <summary>
        /// 体力恢复倒计时
        /// </summary>
        TiLiRecoverTime,
        /// <summary>
        /// 体力恢复满倒计时
        /// </summary>
        TiLiRecoverTimeMax,
        /// <summary>
        /// 精力恢复倒计时
        /// </summary>
        JingLiRecoverTime,
        /// <summary>
        /// 精力恢复满倒计时
        /// </summary>
        JingLiRecoverTimeMax,
        /// <summary>
        /// 阅历恢复倒计时
        /// </summary>
        PunitiveRecoverTime,
        /// <summary>
        /// 阅历恢复满倒计时
        /// </summary>
        PunitiveRecoverTimeMax,
    }
}
