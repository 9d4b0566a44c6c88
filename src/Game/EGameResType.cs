namespace Zenlavio.Game
{
    /// <summary>
    /// The values are NULL 0, RES 1, ITEM 2, HERO 3, EQUIP 4 and SKILL 10.
    /// </summary>
    public enum EGameResType
    {
        /// <summary>
        /// 一般情况下是没有speltype都用哦这个
        /// </summary>
        NULL,
        /// <summary>
        /// 图片类型，静态的
        /// </summary>
        RES,
        /// <summary>
        /// 模型相关
        /// </summary>
        ITEM,
        HERO,
        /// <summary>
        /// 5 to 9 are unused, because SKILL is set to 10.
        /// </summary>
        EQUIP,
        /// <summary>
        /// 特效相关
        /// </summary>
        SKILL=10
    }
}
