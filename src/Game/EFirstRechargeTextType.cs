namespace Zenlavio.Game
{
    /// <summary>
    /// ShowActivity has no written value, so it is 5, following HideIcon 4.
    /// </summary>
    public enum EFirstRechargeTextType
    {
        Null,
        ShowTime, //显示当前时间
        HideTime, //隐藏当前时间
        ShowLast, //显示剩余时间
        HideIcon, //隐藏图标
        /// <summary>
        /// 可购买
        /// </summary>
        ShowActivity
    }
}
