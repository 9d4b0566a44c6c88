namespace Zenlavio.Battle.Model
{
    public enum EBuffResultType
    {
        /// <summary>
        /// These values are fixed ids, not positions. 5 to 24, 39, 47 and 48 are unassigned, and
        /// hurtBounce sits at 49.
        /// </summary>
        pvHp = 1,       //（）点生命值
        ppHp = 2,       //（X%）生命值
        pvAnger = 3,    //（）点怒气值
        ppAnger = 4,    //（X%）怒气值
        restrictUI = 25,
        restrictAtk = 26,
        restrictMove = 27, //限制移动
        onlyNormalSkill = 28,
        finalAtkHurt = 29,
        magAtkHurt = 30,    //法伤X%
        phyAtkHurt = 31,    //物伤X%
        finalHPRecover = 32,
        finalDefHurt = 33,
        magDefHurt = 34,   //（）点法术伤害（无视防御）
        phyDefHurt = 35,   //（）点物理伤害（无视防御）
        defHurt2HP = 36,   //将受到的法术或物理伤害加到生命扣除
        magHurtBounce = 37,
        phyHurtBounce = 38,
        hurtBounce = 49,       //将（）%法术或物理伤害反弹回去
        magHurtCancel = 40,    //无视（）点法术伤害
        phyHurtCancel = 41,    //无视（）点物理伤害
        hurtCancel = 42,       //无视发用的所有伤害
        reverseFriendEnemy = 43,   //对方敌我反转，持续回合内该目标为施法者队友
        isStopAct = 44,
        hpPlus = 45,      // 生命增加  暂时不支持伤害型
        hpMinus = 46        // 生命减少  暂时不支持治疗型
    }

    /// <summary>
    /// receiver starts at 1, so default(EBuffTargetType) is 0 and matches no named target.
    /// </summary>
    public enum EBuffTargetType
    {
        /// <summary>
        /// 自建对象
        /// </summary>
        receiver = 1,
        /// <summary>
        /// 施法者
        /// </summary>
        sender,
        /// <summary>
        /// 所有的敌方目标
        /// </summary>
        allOpponent,
        /// <summary>
        /// 所有的友方目标
        /// </summary>
        allPartner
    }
}
