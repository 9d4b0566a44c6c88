namespace Zenlavio.Game
{
    /// <summary>
    /// 英雄新装备等道具不足特殊处理的类型
    /// </summary>
    public enum EEquipNewGoalType
    {
        /// <summary>
        /// Null is 0, and the four goal types run from 1 to 4.
        /// </summary>
        Null,
        EquipStrengthen,//装备强化
        EquipRefine,//装备精炼
        TreasureStrengthen,//宝物强化
        TreasureRefine,//宝物精炼
    }
}
