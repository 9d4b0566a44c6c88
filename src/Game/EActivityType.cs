using System;

namespace Zenlavio.Game
{
    public enum EActivityType
    {
        /// <summary>
        /// Values are implicit, so Pay is 1 and RechargeChooseDouble is 32. Inserting a member
        /// shifts every value after it.
        /// </summary>
        Null,
        Pay,//充值
        SignNormal,//签到 正常签到
        EatChiken,//吃鸡
        Share,//分享送体力
        GiftCode,//兑换码
        Challange,//竞技奖励领取
        FirstPay,//首冲
        SignSuper,//签到 土豪签到
        Fund,//iOS分享
        Sale,//折扣
        SaleChoose,//礼品自选
        Exchange,//积分兑换
        Recommand,//推荐好友
        RecommandGift,//推荐好友，这个不是活动显示，超级特别，自起炉灶一套都使用专门的活动接口
        MonthlyCard,//月卡
        PasswordInput,//输入密码
        PayGift,//循环周期充值礼包 新月卡
        ConsumeGift,//循环周期消耗礼包
        SignShare,//分享签到
        Treasure,//宝库活动
        Single_Exchange,//单次兑换
        Double,//双倍经验
        ArenaBonus,//竞技分红
        VipEverDayLevel,//VIP每日特权
        VipEverDayBuy,//VIP每日购买
        SingleRecharge,//单笔充值
        TargetTimes,//庆典活动
        TrunTable,//元宝转盘
        TrunTableRankList,//元宝转盘排名
        Classification,//阶段性分类
		RechargeChoose,//充值自选礼包
		RechargeChooseDouble,//充值自选礼包（双倍）
		ActivityMilitaryService,//军令
    }
}
