namespace Zenlavio.Battle.Model
{
    public enum EStrongSkillType
    {
        /// <summary>
        /// Null is 0, so a skill that was never set reads as Null. Combo is 1 and DaZhao is 2.
        /// </summary>
        Null,

        /// <summary>
        /// 合技
        /// </summary>
        Combo,

        /// <summary>
        /// 大招
        /// </summary>
        DaZhao,
    }

}
