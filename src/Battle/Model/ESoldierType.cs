namespace Zenlavio.Battle.Model
{
    /// <summary>
    /// Hero is 1 and Monster is 2, so a default of 0 is neither.
    /// </summary>
    public enum ESoldierType
    {
        /// <summary>
        /// 英雄
        /// </summary>
        Hero = 1,
        /// <summary>
        /// 怪物
        /// </summary>
        Monster
    }
}
