namespace Zenlavio.Battle.Model
{
    /// <summary>
    /// 战斗结束类型:玩家主动点击，后台事件超时，后台正常结束，玩家主动跳过（按战斗类型，火剑金身青龙金阵）
    /// </summary>
    public enum EBattleEndType
    {
        /// <summary>
        /// None is 0, so an end type that was never set reads as None.
        /// </summary>
        None,
        /// <summary>
        /// 玩家点击屏幕，退出战斗
        /// </summary>
        PlayerClick,
        /// <summary>
        /// 超时时间到，退出战斗
        /// </summary>
        TimeOver,
        /// <summary>
        /// 正常的退出战斗
        /// </summary>
        Normal,
        /// <summary>
        /// 玩家点击跳过战斗
        /// </summary>
        Skip
    }
}
