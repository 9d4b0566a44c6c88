namespace Zenlavio.Game
{
    /// <summary>
    /// 这个枚举和arbitrary的goal类型保持对应关系
    /// </summary>
    public enum EBaseResType
    {
        /// <summary>
        /// 经验值
        /// </summary>
        Exp = 101,
        /// <summary>
        /// 体力
        /// </summary>
        TiLi,
        /// <summary>
        /// 铜钱
        /// </summary>
        Gold,
        /// <summary>
        /// 元宝
        /// </summary>
        Diamond,
        /// <summary>
        /// 竞技声望
        /// </summary>
        CoinJingJi,
        /// <summary>
        /// 远征声望
        /// </summary>
        CoinYuanZheng,
        /// <summary>
        /// 公会贡献
        /// </summary>
        CoinGuild = 127,
        /// <summary>
        /// 等级
        /// </summary>
        Level = 108,
        /// <summary>
        /// VIP经验
        /// </summary>
        VipExp,
        /// <summary>
        /// VIPLevel
        /// </summary>
        VipLevel,
        /// <summary>
        /// 体力最大值
        /// </summary>
        TiLiMax,
        /// <summary>
        /// 头像
        /// </summary>
        AvatarId,
        /// <summary>
        /// 技能点
        /// </summary>
        SkillPoint,
        /// <summary>
        /// 精力
        /// </summary>
        JingLi = 115,
        /// <summary>
        /// 技能点上限
        /// </summary>
        SkillPointMax,
        /// <summary>
        /// 性别
        /// </summary>
        PlayerGender,
        /// <summary>
        /// 这三个在非战斗场景两个表示英雄经验和英雄灵魂，这个在配置文件中表示充值值
        /// </summary>
        Recharge = 121,
        /// <summary>
        /// These four are written out of order. By value they run JingLiMax 118, HeroExp 119,
        /// HeroSoul 120, Recharge 121.
        /// </summary>
        HeroExp = 119,
        /// <summary>
        /// JingLiMax at 118 follows JingLi 115, SkillPointMax 116 and PlayerGender 117.
        /// </summary>
        JingLiMax = 118,
        /// <summary>
        /// HeroSoul at 120 falls between HeroExp 119 and Recharge 121.
        /// </summary>
        HeroSoul = 120,
        /// <summary>
        /// 阅历
        /// </summary>
        Exploits = 123,
        /// <summary>
        /// 战斗力
        /// </summary>
        BattleValue = 122,
        /// <summary>
        /// 阅历恢复时间
        /// </summary>
        PunitiveFreeTime = 124,
        /// <summary>
        /// 阅历恢复时间上限
        /// </summary>
        PunitiveFreeTimeMax,
        /// <summary>
        /// Daily diamonds consume
        /// </summary>
        DailyDiamondsConsume,//金钻消耗
        /// <summary>
        /// 五虎上将次数
        /// </summary>
        RaidTeamCount = 131,
        /// <summary>
        /// 积分
        /// </summary>
        TaskScore = 132,
        /// <summary>
        /// 公会经验
        /// </summary>
        GuildExp=133,
        /// <summary>
        /// 公会科技点
        /// </summary>
        GuildTechnologyExp = 134,
        /// <summary>
        /// 水晶
        /// </summary>
        Crystal = 135,
        /// <summary>
        /// 跨服荣誉
        /// </summary>
        ServerHonor = 136,
        /// <summary>
        /// 跨服积分
        /// </summary>
        ServerScore = 137,
        /// <summary>
        /// 队伍积分
        /// </summary>
        ServerTeamScore = 139,
        /// <summary>
        /// 队伍荣誉
        /// </summary>
        ServerTeamHonor = 140,
        /// <summary>
        /// 勇气值
        /// </summary>
        Courage = 141,
        /// <summary>
        /// 探宝移动力
        /// </summary>
        SearchDragonMovePoint = 142,
        /// <summary>
        /// 探宝战斗力
        /// </summary>
        SearchDragonFightPoint = 143,
        /// <summary>
        /// 能量加奖励
        /// </summary>
        Uncharted_Coin = 144,
        /// <summary>
        /// Max is 145, one past Uncharted_Coin 144, and not a count: 107 and 114 have no member.
        /// Members without a value count on from the one before. Level 108 restarts the run after
        /// CoinGuild 127, and DailyDiamondsConsume is 126, so an unnumbered member added after it
        /// would be 127 and silently share CoinGuild's value.
        /// </summary>
        Max,
    }
}
