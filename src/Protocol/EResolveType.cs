/*
 * Enumerates resolve kinds as protobuf-net enum values numbered contiguously from None at 0
 * through EquipReset at 6. The ProtoEnum Value is the integer carried in messages.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"EResolveType")]
	public enum EResolveType
	{
    
		[ProtoEnum(Name = @"EResolveType_None", Value = 0)]
		EResolveType_None = 0,
    
		[ProtoEnum(Name = @"EResolveType_Equip", Value = 1)]
		EResolveType_Equip = 1,
    
		[ProtoEnum(Name = @"EResolveType_HeroSoul", Value = 2)]
		EResolveType_HeroSoul = 2,
    
		[ProtoEnum(Name = @"EResolveType_Hero", Value = 3)]
		EResolveType_Hero = 3,
    
		[ProtoEnum(Name = @"EResolveType_HeroCard", Value = 4)]
		EResolveType_HeroCard = 4,
    
		[ProtoEnum(Name = @"EResolveType_HeroDel", Value = 5)]
		EResolveType_HeroDel = 5,
    
		[ProtoEnum(Name = @"EResolveType_EquipReset", Value = 6)]
		EResolveType_EquipReset = 6,
    
		/// <summary>
		/// Max is 7, one past the last real kind.
		/// </summary>
		[ProtoEnum(Name = @"EResolveType_Max", Value = 7)]
		EResolveType_Max = 7
	}
	
}
