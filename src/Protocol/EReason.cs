/*
 * Lists the reason codes that go with gains and losses, as a protobuf-net enum whose ProtoEnum
 * Value numbers are the integers carried in binary messages. The values form two bands. Members
 * named Add sit between 1 and 92, capped by EReason_Add_Max at 999. Members named Reduce run from
 * EReason_Reduce_None at 1000 up to 1202, closed by EReason_Max at 1999. Both bands have gaps, so
 * the valid codes are not contiguous, and changing any Value changes how existing data decodes.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"EReason")]
	public enum EReason
	{
    
		/// <summary>
		/// None is 0, which is also default(EReason) in C#, so an uninitialised field or variable
		/// of this type holds EReason_None.
		/// </summary>
		[ProtoEnum(Name = @"EReason_None", Value = 0)]
		EReason_None = 0,
    
		/// <summary>
		/// Default at 1 is a separate code from None at 0; default(EReason) yields None, not
		/// Default.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Default", Value = 1)]
		EReason_Default = 1,
    
		/// <summary>
		/// Add codes start here at 2; Add_GM pairs with Reduce_GM at 1070, not at 1002.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_GM", Value = 2)]
		EReason_Add_GM = 2,
    
		[ProtoEnum(Name = @"EReason_Add_NewPlayer", Value = 3)]
		EReason_Add_NewPlayer = 3,
    
		[ProtoEnum(Name = @"EReason_Add_SaleItem", Value = 4)]
		EReason_Add_SaleItem = 4,
    
		[ProtoEnum(Name = @"EReason_Add_OpenBoxCopper", Value = 5)]
		EReason_Add_OpenBoxCopper = 5,
    
		[ProtoEnum(Name = @"EReason_Add_OpenBoxDiamons", Value = 6)]
		EReason_Add_OpenBoxDiamons = 6,
    
		[ProtoEnum(Name = @"EReason_Add_Expedition", Value = 7)]
		EReason_Add_Expedition = 7,
    
		/// <summary>
		/// Add_Map is 8 and Reduce_Map is 1008. This is one of the pairs that differ by exactly
		/// 1000, as do ComposeItem (9 and 1009) and UsedItem (10 and 1010).
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_Map", Value = 8)]
		EReason_Add_Map = 8,
    
		[ProtoEnum(Name = @"EReason_Add_ComposeItem", Value = 9)]
		EReason_Add_ComposeItem = 9,
    
		[ProtoEnum(Name = @"EReason_Add_UsedItem", Value = 10)]
		EReason_Add_UsedItem = 10,
    
		/// <summary>
		/// ShopBuy is 11 but Reduce_ShopBuy is 1018, and both stand apart from the numbered shop
		/// codes.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_ShopBuy", Value = 11)]
		EReason_Add_ShopBuy = 11,
    
		[ProtoEnum(Name = @"EReason_Add_FriendEnergy", Value = 12)]
		EReason_Add_FriendEnergy = 12,
    
		[ProtoEnum(Name = @"EReason_Add_Activity", Value = 13)]
		EReason_Add_Activity = 13,
    
		[ProtoEnum(Name = @"EReason_Add_Resolve", Value = 14)]
		EReason_Add_Resolve = 14,
    
		[ProtoEnum(Name = @"EReason_Add_Task", Value = 15)]
		EReason_Add_Task = 15,
    
		[ProtoEnum(Name = @"EReason_Add_ChapterBox", Value = 16)]
		EReason_Add_ChapterBox = 16,
    
		[ProtoEnum(Name = @"EReason_Add_Mail", Value = 17)]
		EReason_Add_Mail = 17,
    
		[ProtoEnum(Name = @"EReason_Add_Arena", Value = 18)]
		EReason_Add_Arena = 18,
    
		[ProtoEnum(Name = @"EReason_Add_SignIn", Value = 19)]
		EReason_Add_SignIn = 19,
    
		[ProtoEnum(Name = @"EReason_Add_SaleEquip", Value = 20)]
		EReason_Add_SaleEquip = 20,
    
		[ProtoEnum(Name = @"EReason_Add_RechargeShop", Value = 21)]
		EReason_Add_RechargeShop = 21,
    
		[ProtoEnum(Name = @"EReason_Add_RebelArmy", Value = 22)]
		EReason_Add_RebelArmy = 22,
    
		[ProtoEnum(Name = @"EReason_Add_Achieve", Value = 23)]
		EReason_Add_Achieve = 23,
    
		[ProtoEnum(Name = @"EReason_Add_Guild", Value = 24)]
		EReason_Add_Guild = 24,
    
		[ProtoEnum(Name = @"EReason_Add_GuildRitual", Value = 25)]
		EReason_Add_GuildRitual = 25,
    
		[ProtoEnum(Name = @"EReason_Add_RaidTeam", Value = 26)]
		EReason_Add_RaidTeam = 26,
    
		[ProtoEnum(Name = @"EReason_Add_MonthCard", Value = 27)]
		EReason_Add_MonthCard = 27,
    
		[ProtoEnum(Name = @"EReason_Add_OnlineGift", Value = 28)]
		EReason_Add_OnlineGift = 28,
    
		[ProtoEnum(Name = @"EReason_Add_TaskScore", Value = 29)]
		EReason_Add_TaskScore = 29,
    
		[ProtoEnum(Name = @"EReason_Add_RmbRecharge", Value = 30)]
		EReason_Add_RmbRecharge = 30,
    
		[ProtoEnum(Name = @"EReason_Add_Notice", Value = 31)]
		EReason_Add_Notice = 31,
    
		[ProtoEnum(Name = @"EReason_Add_Evolution", Value = 32)]
		EReason_Add_Evolution = 32,
    
		[ProtoEnum(Name = @"EReason_Add_HeroForce", Value = 33)]
		EReason_Add_HeroForce = 33,
    
		[ProtoEnum(Name = @"EReason_Add_Rob", Value = 34)]
		EReason_Add_Rob = 34,
    
		[ProtoEnum(Name = @"EReason_Add_SevenDay", Value = 35)]
		EReason_Add_SevenDay = 35,
    
		/// <summary>
		/// HalfBuy is 36 and the next member is 41, so 37 to 40 have no name.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_HalfBuy", Value = 36)]
		EReason_Add_HalfBuy = 36,
    
		/// <summary>
		/// Add_Shop1 to Add_Shop20 take 41 to 60, so Add_ShopN equals 40 + N; for example, Shop7 is
		/// 47.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_Shop1", Value = 41)]
		EReason_Add_Shop1 = 41,
    
		[ProtoEnum(Name = @"EReason_Add_Shop2", Value = 42)]
		EReason_Add_Shop2 = 42,
    
		[ProtoEnum(Name = @"EReason_Add_Shop3", Value = 43)]
		EReason_Add_Shop3 = 43,
    
		[ProtoEnum(Name = @"EReason_Add_Shop4", Value = 44)]
		EReason_Add_Shop4 = 44,
    
		[ProtoEnum(Name = @"EReason_Add_Shop5", Value = 45)]
		EReason_Add_Shop5 = 45,
    
		[ProtoEnum(Name = @"EReason_Add_Shop6", Value = 46)]
		EReason_Add_Shop6 = 46,
    
		[ProtoEnum(Name = @"EReason_Add_Shop7", Value = 47)]
		EReason_Add_Shop7 = 47,
    
		[ProtoEnum(Name = @"EReason_Add_Shop8", Value = 48)]
		EReason_Add_Shop8 = 48,
    
		[ProtoEnum(Name = @"EReason_Add_Shop9", Value = 49)]
		EReason_Add_Shop9 = 49,
    
		[ProtoEnum(Name = @"EReason_Add_Shop10", Value = 50)]
		EReason_Add_Shop10 = 50,
    
		[ProtoEnum(Name = @"EReason_Add_Shop11", Value = 51)]
		EReason_Add_Shop11 = 51,
    
		[ProtoEnum(Name = @"EReason_Add_Shop12", Value = 52)]
		EReason_Add_Shop12 = 52,
    
		[ProtoEnum(Name = @"EReason_Add_Shop13", Value = 53)]
		EReason_Add_Shop13 = 53,
    
		[ProtoEnum(Name = @"EReason_Add_Shop14", Value = 54)]
		EReason_Add_Shop14 = 54,
    
		[ProtoEnum(Name = @"EReason_Add_Shop15", Value = 55)]
		EReason_Add_Shop15 = 55,
    
		[ProtoEnum(Name = @"EReason_Add_Shop16", Value = 56)]
		EReason_Add_Shop16 = 56,
    
		[ProtoEnum(Name = @"EReason_Add_Shop17", Value = 57)]
		EReason_Add_Shop17 = 57,
    
		[ProtoEnum(Name = @"EReason_Add_Shop18", Value = 58)]
		EReason_Add_Shop18 = 58,
    
		[ProtoEnum(Name = @"EReason_Add_Shop19", Value = 59)]
		EReason_Add_Shop19 = 59,
    
		[ProtoEnum(Name = @"EReason_Add_Shop20", Value = 60)]
		EReason_Add_Shop20 = 60,
    
		/// <summary>
		/// GuildTerritory through GuildTechnolog take 61 to 65, directly after the shop block; 66
		/// to 70 are unused before the map codes begin.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_GuildTerritory", Value = 61)]
		EReason_Add_GuildTerritory = 61,
    
		[ProtoEnum(Name = @"EReason_Add_UpPosition", Value = 62)]
		EReason_Add_UpPosition = 62,
    
		[ProtoEnum(Name = @"EReason_Add_Opt", Value = 63)]
		EReason_Add_Opt = 63,
    
		[ProtoEnum(Name = @"EReason_Add_GuildWar", Value = 64)]
		EReason_Add_GuildWar = 64,
    
		[ProtoEnum(Name = @"EReason_Add_GuildTechnolog", Value = 65)]
		EReason_Add_GuildTechnolog = 65,
    
		/// <summary>
		/// The map codes 71 to 75 form their own block, separate from EReason_Add_Map at 8.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_NormalMap", Value = 71)]
		EReason_Add_NormalMap = 71,
    
		[ProtoEnum(Name = @"EReason_Add_EliteMap", Value = 72)]
		EReason_Add_EliteMap = 72,
    
		[ProtoEnum(Name = @"EReason_Add_SourceMap", Value = 73)]
		EReason_Add_SourceMap = 73,
    
		[ProtoEnum(Name = @"EReason_Add_EpicMap", Value = 74)]
		EReason_Add_EpicMap = 74,
    
		[ProtoEnum(Name = @"EReason_Add_GodMap", Value = 75)]
		EReason_Add_GodMap = 75,
    
		/// <summary>
		/// Chapter box codes are 81, 82 and 84. No member holds 83, and EReason_Add_ChapterBox
		/// keeps its own value, 16.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_NormalChapterBox", Value = 81)]
		EReason_Add_NormalChapterBox = 81,
    
		[ProtoEnum(Name = @"EReason_Add_EliteChapterBox", Value = 82)]
		EReason_Add_EliteChapterBox = 82,
    
		[ProtoEnum(Name = @"EReason_Add_EpicChapterBox", Value = 84)]
		EReason_Add_EpicChapterBox = 84,
    
		[ProtoEnum(Name = @"EReason_Add_ServerWar", Value = 85)]
		EReason_Add_ServerWar = 85,
    
		[ProtoEnum(Name = @"EReason_Add_TurnTable", Value = 86)]
		EReason_Add_TurnTable = 86,
    
		[ProtoEnum(Name = @"EReason_Add_ServerTeam", Value = 87)]
		EReason_Add_ServerTeam = 87,
    
		[ProtoEnum(Name = @"EReason_Add_HeroAwake", Value = 88)]
		EReason_Add_HeroAwake = 88,
    
		[ProtoEnum(Name = @"EReason_Add_Tomb", Value = 89)]
		EReason_Add_Tomb = 89,
    
		[ProtoEnum(Name = @"EReason_Add_FuncReward", Value = 90)]
		EReason_Add_FuncReward = 90,
    
		[ProtoEnum(Name = @"EReason_Add_SecretHole", Value = 91)]
		EReason_Add_SecretHole = 91,
    
		/// <summary>
		/// SevenBuy is the highest Add member at 92; its Reduce counterpart is 1202, not 1092.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_SevenBuy", Value = 92)]
		EReason_Add_SevenBuy = 92,
    
		/// <summary>
		/// EReason_Add_Max at 999 sits far above SevenBuy at 92, so 93 to 998 are unassigned. A
		/// value below 999 is therefore not in itself a defined code.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Add_Max", Value = 999)]
		EReason_Add_Max = 999,
    
		/// <summary>
		/// The Reduce band opens at 1000 with its own None. Some pairs differ by exactly 1000, but
		/// others do not: OpenBoxCopper is 5 and 1002. A Reduce code therefore cannot be computed
		/// from an Add code by adding 1000.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_None", Value = 1000)]
		EReason_Reduce_None = 1000,
    
		[ProtoEnum(Name = @"EReason_Reduce_ForceNature", Value = 1001)]
		EReason_Reduce_ForceNature = 1001,
    
		/// <summary>
		/// OpenBoxCopper and OpenBoxDiamons reduce at 1002 and 1003, while their Add codes are 5
		/// and 6.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_OpenBoxCopper", Value = 1002)]
		EReason_Reduce_OpenBoxCopper = 1002,
    
		[ProtoEnum(Name = @"EReason_Reduce_OpenBoxDiamons", Value = 1003)]
		EReason_Reduce_OpenBoxDiamons = 1003,
    
		[ProtoEnum(Name = @"EReason_Reduce_ChangeName", Value = 1004)]
		EReason_Reduce_ChangeName = 1004,
    
		[ProtoEnum(Name = @"EReason_Reduce_ChangePhoto", Value = 1005)]
		EReason_Reduce_ChangePhoto = 1005,
    
		[ProtoEnum(Name = @"EReason_Reduce_BuySkillPoint", Value = 1006)]
		EReason_Reduce_BuySkillPoint = 1006,
    
		[ProtoEnum(Name = @"EReason_Reduce_SaleItem", Value = 1007)]
		EReason_Reduce_SaleItem = 1007,
    
		[ProtoEnum(Name = @"EReason_Reduce_Map", Value = 1008)]
		EReason_Reduce_Map = 1008,
    
		[ProtoEnum(Name = @"EReason_Reduce_ComposeItem", Value = 1009)]
		EReason_Reduce_ComposeItem = 1009,
    
		[ProtoEnum(Name = @"EReason_Reduce_UsedItem", Value = 1010)]
		EReason_Reduce_UsedItem = 1010,
    
		[ProtoEnum(Name = @"EReason_Reduce_ResetMapTimes", Value = 1011)]
		EReason_Reduce_ResetMapTimes = 1011,
    
		[ProtoEnum(Name = @"EReason_Reduce_HeroEvolution", Value = 1012)]
		EReason_Reduce_HeroEvolution = 1012,
    
		[ProtoEnum(Name = @"EReason_Reduce_HeroExp", Value = 1013)]
		EReason_Reduce_HeroExp = 1013,
    
		[ProtoEnum(Name = @"EReason_Reduce_HeroForce", Value = 1014)]
		EReason_Reduce_HeroForce = 1014,
    
		[ProtoEnum(Name = @"EReason_Reduce_HeroNatrue", Value = 1015)]
		EReason_Reduce_HeroNatrue = 1015,
    
		[ProtoEnum(Name = @"EReason_Reduce_EquipForce", Value = 1016)]
		EReason_Reduce_EquipForce = 1016,
    
		[ProtoEnum(Name = @"EReason_Reduce_EquipRefine", Value = 1017)]
		EReason_Reduce_EquipRefine = 1017,
    
		[ProtoEnum(Name = @"EReason_Reduce_ShopBuy", Value = 1018)]
		EReason_Reduce_ShopBuy = 1018,
    
		[ProtoEnum(Name = @"EReason_Reduce_ShopRefresh", Value = 1019)]
		EReason_Reduce_ShopRefresh = 1019,
    
		[ProtoEnum(Name = @"EReason_Reduce_Arena", Value = 1020)]
		EReason_Reduce_Arena = 1020,
    
		[ProtoEnum(Name = @"EReason_Reduce_Activity", Value = 1021)]
		EReason_Reduce_Activity = 1021,
    
		[ProtoEnum(Name = @"EReason_Reduce_Resolve", Value = 1022)]
		EReason_Reduce_Resolve = 1022,
    
		[ProtoEnum(Name = @"EReason_Reduce_RechargeShop", Value = 1023)]
		EReason_Reduce_RechargeShop = 1023,
    
		[ProtoEnum(Name = @"EReason_Reduce_RebelArmy", Value = 1024)]
		EReason_Reduce_RebelArmy = 1024,
    
		[ProtoEnum(Name = @"EReason_Reduce_Guild", Value = 1025)]
		EReason_Reduce_Guild = 1025,
    
		[ProtoEnum(Name = @"EReason_Reduce_GuildRitual", Value = 1026)]
		EReason_Reduce_GuildRitual = 1026,
    
		[ProtoEnum(Name = @"EReason_Reduce_BuyMapTimes", Value = 1027)]
		EReason_Reduce_BuyMapTimes = 1027,
    
		[ProtoEnum(Name = @"EReason_Reduce_Rob", Value = 1028)]
		EReason_Reduce_Rob = 1028,
    
		[ProtoEnum(Name = @"EReason_Reduce_BuyPriceTimes", Value = 1029)]
		EReason_Reduce_BuyPriceTimes = 1029,
    
		[ProtoEnum(Name = @"EReason_Reduce_UpPosition", Value = 1030)]
		EReason_Reduce_UpPosition = 1030,
    
		[ProtoEnum(Name = @"EReason_Reduce_RaidTeam", Value = 1031)]
		EReason_Reduce_RaidTeam = 1031,
    
		[ProtoEnum(Name = @"EReason_Reduce_HalfBuy", Value = 1032)]
		EReason_Reduce_HalfBuy = 1032,
    
		[ProtoEnum(Name = @"EReason_Reduce_GuildSkill", Value = 1033)]
		EReason_Reduce_GuildSkill = 1033,
    
		[ProtoEnum(Name = @"EReason_Reduce_CrusadeReset", Value = 1034)]
		EReason_Reduce_CrusadeReset = 1034,
    
		[ProtoEnum(Name = @"EReason_Reduce_HandBook", Value = 1035)]
		EReason_Reduce_HandBook = 1035,
    
		/// <summary>
		/// HeroDeification ends a run at 1036; 1037 to 1040 are unused, and the shop block starts
		/// at 1041.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_HeroDeification", Value = 1036)]
		EReason_Reduce_HeroDeification = 1036,
    
		/// <summary>
		/// Reduce_ShopN equals 1040 + N across Shop1 to Shop20, so Shop12 is 1052. That is exactly
		/// 1000 above Add_Shop12 at 52.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_Shop1", Value = 1041)]
		EReason_Reduce_Shop1 = 1041,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop2", Value = 1042)]
		EReason_Reduce_Shop2 = 1042,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop3", Value = 1043)]
		EReason_Reduce_Shop3 = 1043,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop4", Value = 1044)]
		EReason_Reduce_Shop4 = 1044,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop5", Value = 1045)]
		EReason_Reduce_Shop5 = 1045,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop6", Value = 1046)]
		EReason_Reduce_Shop6 = 1046,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop7", Value = 1047)]
		EReason_Reduce_Shop7 = 1047,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop8", Value = 1048)]
		EReason_Reduce_Shop8 = 1048,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop9", Value = 1049)]
		EReason_Reduce_Shop9 = 1049,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop10", Value = 1050)]
		EReason_Reduce_Shop10 = 1050,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop11", Value = 1051)]
		EReason_Reduce_Shop11 = 1051,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop12", Value = 1052)]
		EReason_Reduce_Shop12 = 1052,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop13", Value = 1053)]
		EReason_Reduce_Shop13 = 1053,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop14", Value = 1054)]
		EReason_Reduce_Shop14 = 1054,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop15", Value = 1055)]
		EReason_Reduce_Shop15 = 1055,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop16", Value = 1056)]
		EReason_Reduce_Shop16 = 1056,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop17", Value = 1057)]
		EReason_Reduce_Shop17 = 1057,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop18", Value = 1058)]
		EReason_Reduce_Shop18 = 1058,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop19", Value = 1059)]
		EReason_Reduce_Shop19 = 1059,
    
		[ProtoEnum(Name = @"EReason_Reduce_Shop20", Value = 1060)]
		EReason_Reduce_Shop20 = 1060,
    
		/// <summary>
		/// ServerWar, TurnTable and SecretHole take 1061 to 1063, right after the shop block, while
		/// their Add codes are 85, 86 and 91.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_ServerWar", Value = 1061)]
		EReason_Reduce_ServerWar = 1061,
    
		[ProtoEnum(Name = @"EReason_Reduce_TurnTable", Value = 1062)]
		EReason_Reduce_TurnTable = 1062,
    
		[ProtoEnum(Name = @"EReason_Reduce_SecretHole", Value = 1063)]
		EReason_Reduce_SecretHole = 1063,
    
		/// <summary>
		/// Reduce_GM jumps to 1070 after SecretHole at 1063, leaving 1064 to 1069 unassigned.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_GM", Value = 1070)]
		EReason_Reduce_GM = 1070,
    
		[ProtoEnum(Name = @"EReason_Reduce_Tomb", Value = 1071)]
		EReason_Reduce_Tomb = 1071,
    
		[ProtoEnum(Name = @"EReason_Reduce_HeroUpWings", Value = 1072)]
		EReason_Reduce_HeroUpWings = 1072,
    
		/// <summary>
		/// EquipEvolve opens a further block at 1200, so 1073 to 1199 carry no member.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Reduce_EquipEvolve", Value = 1200)]
		EReason_Reduce_EquipEvolve = 1200,
    
		[ProtoEnum(Name = @"EReason_Reduce_EquipAwake", Value = 1201)]
		EReason_Reduce_EquipAwake = 1201,
    
		[ProtoEnum(Name = @"EReason_Reduce_SevenBuy", Value = 1202)]
		EReason_Reduce_SevenBuy = 1202,
    
		/// <summary>
		/// EReason_Max is 1999, well above the last Reduce member, SevenBuy at 1202, so 1203 to
		/// 1998 are unassigned.
		/// </summary>
		[ProtoEnum(Name = @"EReason_Max", Value = 1999)]
		EReason_Max = 1999
	}
	
}
