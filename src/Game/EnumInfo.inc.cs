/*
 * Declares the game-wide enumerations that label features, shops, refresh counters, skills,
 * properties, rewards and statuses as named integers. None of these types has methods or state, so
 * each member means only its integer value. In C#, a member with no explicit value is one more
 * than the member listed before it. Several enums mix explicit and implicit values and list
 * members out of numeric order, so adding or moving a member can change the numbers of the members
 * after it.
 */
namespace Zenlavio.Game
{
	public enum FunctionType
	{
		Null,
		Notice,
		Task,
		SignIn,
		SevendaysGift,
		Recharge,
		Vip,
		Explore,
		Setting,
		Activity,
		Email,
		Fate,
		Bag,
		NormalCopymap,
		HeroLineupAndSlot,
		HeroLineupAndSlot1,
		HeroLineupAndSlot2,
		HeroLineupAndSlot3,
		HeroLineupAndSlot4,
		HeroLineupAndSlot5,
		/// <summary>
		/// HeroLineupAndSlot6 is pinned to 74, the one number left between TeamBattle (73) and
		/// SupportSlot6 (75). C# allows duplicate enum values, so a member added straight after
		/// this one would silently get 75 and share it with SupportSlot6.
		/// </summary>
		HeroLineupAndSlot6 = 74,
		/// <summary>
		/// Train goes back to 20, the number after HeroLineupAndSlot5 (19). This keeps 0 to 73
		/// gap-free while both Slot6 members sit at 74 and 75.
		/// </summary>
		Train = 20,
		Break,
		EquipStrengthen,
		Friend,
		Chatting,
		Arena,
		ArenaShop,
		ArenaRanking,
		AdvancedCopymap,
		MG,
		DailyCopymap,
		DailyCopymapGold,
		DailyCopymapExp,
		DailyCopymapRefineStone,
		DailyCopymapMGMaterial,
		DailyCopymapTalentUpStarStone,
		DailyCopymapBreakStone,
		GeneralShop,
		Recycle,
		EquipRefine,
		Crusade,
		CrusadeShop,
		CrusadeRanking,
		RebelArmy,
		RebelArmyShop,
		RebelArmyRanking,
		TalentStrengthen,
		TalentUpStar,
		Support,
		SupportSlot1,
		SupportSlot2,
		SupportSlot3,
		SupportSlot4,
		SupportSlot5,
		SupportSlot6 = 75,
		/// <summary>
		/// Guild = 54 resumes after SupportSlot5 (53), skipping the pinned SupportSlot6.
		/// </summary>
		Guild = 54,
		GuildShop,
		ArmyGrounpRanking,
		LodeLottery,
		RechargeItem,
		RechargeGift,
		Hero,
		DailyTask,
		LotteryDiamond,
		LevelBoxCopper,
		LevelBoxSilver,
		LevelBoxGold,
		TreasureStrengthen,
		TreasureRefine,
		Stronger,
		CharacterUpStar,
		EquipResolve,
		RecruitmentOrderResolve,
		HeroReborn,
		TeamBattle,
		/// <summary>
		/// Treasure = 76 continues after SupportSlot6 (75), and the members from here run without a
		/// gap to SevendaysUnit at 99.
		/// </summary>
		Treasure = 76,
		RobFive,
		Voice,
		Guild_Ritual,
		Guild_Copy,
		Clear_Map,
		Official_Rank,
		Recharge_Activity,
		Equip_Bag,
		Equip_New_Rebirth,
		Equip_New_God_Get,
		GodChallenge,
		Epic,
		ServerWar,
		StrongActivity,
		Fashion,
		GodWeapon,
		CrossServerShop,
		GuildRitualMax,
		GodWeaponTab1,
		GodWeaponTab2,
		GodWeaponTab3,
		GodWeaponTab4,
		SevendaysUnit,
		/// <summary>
		/// XunLong = 101 leaves 100 without a member. This run ends with Task_Achivement at 118, so
		/// the rune members after it take 119 to 129.
		/// </summary>
		XunLong = 101,
		ServerTeamWar,
		ServerTeamWarShop,
		SpanServerShop,
		HeroWing,
		HeroGod,
		HeroAwake,
		SearchDragonShop,
		Uncharted,
		UnchartedShop,
		EquipNewEvolved,
		EquipNewAwake,
		GuildWar,
		GuildTech,
		NewShare,
		FunctionOpenReward,
		TaskShortCut,
		Task_Achivement,
		// Rune functions named by AccessWayItem; no function of this client has them.
		RuneFuse, RuneAflame, RuneEngrave, RuneExchange, RuneReplace, RuneCrack, RuneExcute, RuneCollect, RuneTag, RuneCast, RuneCarve
	}
	public enum eRecoverTime
	{
		Easy,
		Normal
	}
	public enum eFreeWar
	{
		normal,
		advanced
	}
	public enum EquipMessageType
	{
		Null,
		Strengthen,
		Smelt,
		Star
	}
	public enum UiSkillType
	{
		Null,
		/// <summary>
		/// Normal = 11 puts Addition, Unique and Combine at 12, 13 and 14. Break is 21, and 1 to 10
		/// have no member.
		/// </summary>
		Normal = 11,
		Addition,
		Unique,
		Combine,
		Break = 21
	}
	public enum NotificationType
	{
		Null,
		/// <summary>
		/// EatChiken12 = 4 puts EatChiken18 at 5 and ResumeEnergy, ResumeSuperEnergy and
		/// ResumePunitive at 6, 7 and 8. EatChiken21 jumps to 90.
		/// </summary>
		EatChiken12 = 4,
		EatChiken18,
		ResumeEnergy,
		ResumeSuperEnergy,
		ResumePunitive,
		EatChiken21 = 90
	}
	public enum eSevenDayType
	{
		Null,
		Level,
		Arena,
		Star,
		Guild,
		Bloody,
		FightingCapacity,
		Vip
	}
	public enum StatusType
	{
		Null,
		Useable,
		Enable,
		Disable
	}
	public enum EsignInDoType
	{
		Null,
		SignIn,
		Supplement
	}
	public enum EsignInType
	{
		Null,
		Normal,
		Vip
	}
	public enum eTreasureResult
	{
		lose,
		win
	}
	public enum eTreasureTimes
	{
		One,
		Five
	}
	public enum ERefershType
	{
		GeneralShop,
		BattleAchievementsShop,
		BlackShop,
		SportsShop,
		GuildShop,
		CrusadeShop,
		InterplanetaryShop,
		/// <summary>
		/// SpanServerShop = 47 makes SearchDragonShop 48, and Treasure then restarts at 7, right
		/// after InterplanetaryShop (6). Every member from Treasure on has an explicit value, so
		/// reordering those lines changes no number.
		/// </summary>
		SpanServerShop = 47,
		SearchDragonShop,
		Treasure = 7,
		Conquer = 8,
		Hard = 9,
		ChangeName = 10,
		ChangePhoto = 11,
		GainTreasures = 12,
		BuyToken = 13,
		BuySkill = 14,
		ArenaCD = 15,
		ResetArena = 16,
		Signin = 17,
		FriendEnergy = 18,
		BuyMapTimes = 19,
		AttackGuildMapTimes = 20,
		ReceiveGiftTimes = 21,
		GuildSuppressTimes = 22,
		GuildWarTimes = 27,
		CrusadeResetTimes = 28,
		/// <summary>
		/// From here the values are out of numeric order. Values 23, 25, 26, 29, 37 to 44 and 52 to
		/// 127 have no member.
		/// </summary>
		FirstChargeTimes = 24,
		TurnTableTimes = 32,
		GodChallengeMapTimes = 31,
		JifenChallengeTimes = 33,
		JifenChallengeWinTimes = 34,
		JifenFreeRefreshTimes = 35,
		Epic = 30,
		CrossServerWarShop = 36,
		ServerTeamWarWinTimes = 46,
		ServerTeamWarCanGetRewardTimes = 45,
		UnchartedOpenBoxTimes = 50,
		UnchartedBattleTimes = 49,
		UnchartedShop = 51,
		Max = 128
	}
	public enum EShopType
	{
		/// <summary>
		/// GeneralShop is 1 here but 0 in ERefershType, and SpanServerShop is 15 here but 47 there,
		/// so a cast between the two enums does not match shops by name.
		/// </summary>
		Null,
		GeneralShop,
		RebelArmyShop,
		BlackShop,
		ArenaShop,
		GuildShop,
		CrusadeShop,
		InterplanetaryShop,
		ArenaRankingShop,
		CrusadeSubShop,
		GuildSubShop,
		CrusadeSubShop2,
		CrusadeSubShop3,
		CrossServerWarShop,
		ServerTeamWarShop,
		SpanServerShop,
		SearchDragonShop,
		UnchartedShop
	}
	public enum EShopSourceType
	{
		Null,
		EShopSourceType_Normal,
		EShopSourceType_Special
	}
	public enum ESortieHeroType
	{
		Null,
		maze,
		Arena,
		Expedition,
		Guard
	}
	public enum ESkillRoutine
	{
		Null,
		Start,
		Normal,
		Special
	}
	public enum ESkillReceiverFilter1
	{
		/// <summary>
		/// Numbering starts at 1, so default(ESkillReceiverFilter1), which is 0, matches no member.
		/// The same holds for the two filter enums below.
		/// </summary>
		Friend = 1,
		Enemy
	}
	public enum ESkillReceiverFilter2
	{
		Default = 1,
		Front1,
		Front2,
		Front3,
		Front4,
		Back1,
		Back2,
		Back3,
		Back4,
		Random1,
		Random2,
		Random3,
		All,
		HpMax,
		HpMin,
		PhyAtkMax,
		PhyAtkMin,
		MagAtkMax,
		MagAtkMin,
		PhyDefMax,
		PhyDefMin,
		MagDefMax,
		MagDefMin,
		AngerMax,
		AngerMin,
		HpPercentMin,
		FormationForeword1,
		FormationBackword1,
		FormationForeword2,
		FormationBackword2,
		FormationForeword3,
		FormationBackword3,
		FormationForeword3Random1,
		FormationBackword3Random1
	}
	public enum ESkillReceiverFilter3
	{
		Self = 1,
		All,
		WeiGuo,
		ShuGuo,
		WuGuo,
		QunXiong,
		WeiLai
	}
	public enum ESkillReleaseRequirement
	{
		Null,
		HpLessThan,
		Dead,
		KillEnemyNumMoreThan,
		FrientNumLessThan,
		EnemyNumMoreThan,
		HpDropMoreThan
	}
	public enum ETipsType
	{
		Null,
		Skill,
		Equip,
		Hero,
		Item,
		Arena,
		EquipNew,
		Res
	}
	public enum ResTipsType
	{
		Normal = 1,
		Lack
	}
	public enum EPropertyType
	{
		Force = 1,
		Intelligence,
		Command,
		HpMax,
		PhyAtk,
		/// <summary>
		/// PhyDef = 7 leaves 6 without a member between PhyAtk (5) and PhyDef. The members after it
		/// run on to DaZhaoLv at 38.
		/// </summary>
		PhyDef = 7,
		MagDef,
		DodgeLv,
		HitLv,
		BaseCrit,
		BaseCritDef,
		BaseCritDam,
		HpRecover,
		AngerRecover,
		AngerBase,
		CureAtk,
		CureDef,
		AtkSpeed,
		SkillLv,
		EatHpLv,
		BaseHp,
		Fatal,
		PhyReduce,
		MagReduce,
		TakeoffEquip,
		AtkHurtPVP,
		DefHurtPVP,
		AtkHurtWei,
		AtkHurtShu,
		AtkHurtWu,
		AtkHurtQunxiong,
		DefHurtWei,
		DefHurtShu,
		DefHurtWu,
		DefHurtQunxiong,
		AngerAdd,
		DaZhaoLv
	}
	public enum EWorldBossQuality
	{
		Null,
		Normal,
		Hard,
		Unparalleled
	}
	public enum EQuality
	{
		Null,
		White,
		Green,
		Blue,
		Purple,
		Orange,
		Golden,
		DarkGold
	}
	public enum ERecycleType
	{
		Null,
		EquipNew,
		HeroAndRecruitToken,
		HeroRebirth,
		EquipNewRebirth
	}
	public enum HeroLowestType
	{
		Null,
		TrainLevel,
		BreakLevel,
		TalentLevel,
		EquipQulity,
		EquipStrengthLevel,
		EquipRefineLevel,
		EquipNoSixSuit
	}
	public enum ESkillEffType
	{
		Null,
		PhyHurt,
		MagHurt,
		HpRecovery,
		AngerRecovery
	}
	public enum ESkillShowType
	{
		Null,
		DirectReceiver,
		DirectSender,
		DirectReceiverCenter,
		TraceLinear,
		TraceParabolic
	}
	public enum ESkillType
	{
		Null,
		NormalAtk,
		Passive,
		Initiative,
		Condition,
		Combination,
		DaZhao,
		RefineSkill
	}
	public enum EServerWarStatus
	{
		JifenWaiting = 1,
		JifenRunning,
		ZhengbaWaiting,
		ZhengbaRunning
	}
	public enum EServerWarRankType
	{
		Jifen = 1,
		ZhengbaPersonal,
		ZhengbaAllServer
	}
	public enum ESearchDragonEventType
	{
		Null,
		Resourse,
		Player,
		Trap
	}
	public enum RechargeShopType
	{
		Null,
		Recharge,
		Item,
		Gift,
		/// <summary>
		/// Activity = 5 leaves 4 without a member.
		/// </summary>
		Activity = 5
	}
	public enum GetBoxType
	{
		Null,
		Lottery,
		Mining
	}
}
