namespace Zenlavio.Game
{
    public enum EItemType
    {
        Null,
        HeroSoul,   //英雄 灵魂
        Intensify,  //英雄  强化道具
        Stuff, //材料
        /// <summary>
        /// Values are mixed: Stuff is 3 and Scroll is 8, Consumable 5 restarts the count for Chip 6
        /// and Stuff_equip 7, and Equip is 4.
        /// </summary>
        Scroll = 8,  // 招募令
        Consumable = 5, //消耗品
        Chip, // 碎片
        Stuff_equip, // 强化石  策划标识为  stuff_equip
        Equip = 4, // 装备
        RecruitToken = 9,   //英雄招募令
        Fashion,        //英雄时装
        Treasure,//宝物
    }
}
