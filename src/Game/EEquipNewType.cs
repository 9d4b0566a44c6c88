namespace Zenlavio.Game
{
    /// <summary>
    /// 这个枚举值对应英雄新装备界面那6个装备的类型；1-->武器， 2-->头盔， 3-->衣服， 4-->鞋子， 5-->坐骑 6-->宝物；各个区域的类型也更改为读取策划配置表的类型，这边可以不改
    /// </summary>
    public enum EEquipNewType
    {
        /// <summary>
        /// Null at 0 keeps Weapon at 1 through Jewel at 6, the numbering given above.
        /// </summary>
        Null,
        Weapon,
        Helmet,
        Armor,
        Boot,
        Horse,
        Jewel
    }
}
