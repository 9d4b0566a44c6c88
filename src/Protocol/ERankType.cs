/*
 * Defines the rank categories as a protobuf-net enum: ProtoContract and each ProtoEnum fix the
 * schema name and the integer used for each member. Binary messages carry only these Value
 * numbers, not the names, so changing a Value changes what stored or received data decodes to.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"ERankType")]
	public enum ERankType
	{
    
		[ProtoEnum(Name = @"ERankType_None", Value = 0)]
		ERankType_None = 0,
    
		[ProtoEnum(Name = @"ERankType_PlayerLevel", Value = 1)]
		ERankType_PlayerLevel = 1,
    
		[ProtoEnum(Name = @"ERankType_AllHeroEffect", Value = 2)]
		ERankType_AllHeroEffect = 2,
    
		[ProtoEnum(Name = @"ERankType_FiveHeroEffect", Value = 3)]
		ERankType_FiveHeroEffect = 3,
    
		[ProtoEnum(Name = @"ERankType_Weapon", Value = 4)]
		ERankType_Weapon = 4,
    
		[ProtoEnum(Name = @"ERankType_Hero", Value = 5)]
		ERankType_Hero = 5,
    
		[ProtoEnum(Name = @"ERankType_CopyStars", Value = 6)]
		ERankType_CopyStars = 6,
    
		[ProtoEnum(Name = @"ERankType_NormalStars", Value = 7)]
		ERankType_NormalStars = 7,
    
		[ProtoEnum(Name = @"ERankType_EliteStars", Value = 8)]
		ERankType_EliteStars = 8,
    
		[ProtoEnum(Name = @"ERankType_Arena", Value = 9)]
		ERankType_Arena = 9,
    
		[ProtoEnum(Name = @"ERankType_Harm", Value = 10)]
		ERankType_Harm = 10,
    
		[ProtoEnum(Name = @"ERankType_Exploits", Value = 11)]
		ERankType_Exploits = 11,
    
		[ProtoEnum(Name = @"ERankType_Guild", Value = 12)]
		ERankType_Guild = 12,
    
		/// <summary>
		/// No member carries 13: Guild is 12 and Crusade is 14, so Enum.IsDefined returns false for
		/// a raw 13.
		/// </summary>
		[ProtoEnum(Name = @"ERankType_Crusade", Value = 14)]
		ERankType_Crusade = 14,
    
		[ProtoEnum(Name = @"ERankType_Recharge", Value = 15)]
		ERankType_Recharge = 15,
    
		[ProtoEnum(Name = @"ERankType_GuildWar", Value = 16)]
		ERankType_GuildWar = 16,
    
		[ProtoEnum(Name = @"ERankType_SecretHoleStar", Value = 17)]
		ERankType_SecretHoleStar = 17,
    
		/// <summary>
		/// Max is 18, one above the highest real category, SecretHoleStar at 17.
		/// </summary>
		[ProtoEnum(Name = @"ERankType_Max", Value = 18)]
		ERankType_Max = 18
	}
	
}
