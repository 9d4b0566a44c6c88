/*
 * Holds the numeric codes for task categories and task goals, plus the interface through which a
 * task view carries its task data.
 */
namespace Zenlavio.Task.Model
{
    /// <summary>
    /// Codes are explicit and skip 3 and 4, so default(ETaskType) is 0, which matches no member.
    /// </summary>
    public enum ETaskType
    {
        ETaskType_MainTask       = 1,   //主线任务
        ETaskType_EverydayTask   = 2,   //日常任务
        ETaskType_Achievement    = 5,   //成就任务
        ETaskType_SubTask        = 6,   //支线任务
    }

    /// <summary>
    /// Values are explicit and leave gaps (17 to 30, 36 to 90 and more), so a new member cannot be
    /// numbered by position, and casting an unlisted number gives an unnamed value rather than an
    /// error.
    /// </summary>
    public enum ETaskTarget
    {
        ETaskTarget_FinishNormalStage = 1,           //完成普通关卡
        ETaskTarget_FinishHardStage = 2,             //完成精英关卡
        ETaskTarget_FinishTeamStage = 3,             //完成组队副本
        ETaskTarget_FinishActivity = 4,              //参与活动
        ETaskTarget_FinishArenaChallenge = 5,        //参与竞技场挑战
        ETaskTarget_FinishArenaChallengeWin = 6,     //获得竞技场挑战胜利
        ETaskTarget_FinishSkillLevelUp = 7,          //技能升级
        ETaskTarget_FinishEquipIntensify = 8,        //完成装备强化
        ETaskTarget_FinishLottery = 9,               //完成抽奖
        ETaskTarget_FinishCollectHero = 10,          //获得指定英雄
        ETaskTarget_FinishCallHero = 11,             //召唤武将
        ETaskTarget_FinishAdvancedHero = 12,         //完成武将进阶
        ETaskTarget_FinishPlayerLevelUp = 13,        //完成玩家升级
        ETaskTarget_FinishMonthCardReward = 14,      //领取玩家月卡
        ETaskTarget_FinishVipReward = 15,            //领取玩家VIP礼包
        ETaskTarget_FinishTimeReward = 16,           //领取限时礼包
        ETaskTarget_FinishTargeAdvanceCopy = 31,     //通关指定高级副本
        ETaskTarget_FinishAdvanceCopy = 34,          //领取高级副本系统的任意奖励
        ETaskTarget_FinishNormalCopy = 35,           //领取普通副本系统的任意奖励
        ETaskTarget_FinishAdvancedHeros = 91,        //进阶任意数量，品质大于等于指定等阶的武将

        //任务重构新增类型
        ETargetType_RobCombineXTreasureY = 109, //抢夺玩家X个Y级的宝物碎片(目标上的Param1为宝物等级，Param2为任意玩家即为0，或者指定玩家ID)
        /// <summary>
        /// From 109 on, members use the ETargetType_ prefix instead of ETaskTarget_.
        /// </summary>
        ETargetType_ServerWarWin = 112, //伐蜀战胜利n次
        //其他类型
        ETargetType_UseItemTimesX = 134,   //限定使用道具次数为X次(道具ID为任意填写)
        ETargetType_ShopBuyTimesX = 135,   //商店购买X次(道具ID为任意填写)
        ETargetType_EquipLevelX = 136,	   //装备任意部位(前五中)强化次数到X级
        ETargetType_EquipLevelXHeroY = 137,//第X武将的前五件装备强化到Y级
        ETargetType_CombineLevelXTimesY = 138,//玩家宝物Y在X等级合成Y次
    }

    /// <summary>
    /// Lets code hand a TaskInfo to any view and read it back through one property.
    /// </summary>
    public interface ITaskView
    {
        TaskInfo TaskInfo { get; set; }
    }
}
