/*
 * Lists the item type codes as protobuf values, from eItemTypeNone at 0 to the eItemType_Max
 * sentinel at 12.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eItemType")]
	public enum eItemType
	{
		[ProtoEnum(Name="eItemTypeNone", Value=0)]
		eItemTypeNone = 0,
		[ProtoEnum(Name="eItemTypeHeroChip", Value=1)]
		eItemTypeHeroChip = 1,
		[ProtoEnum(Name="eItemTypeStrength", Value=2)]
		eItemTypeStrength = 2,
		[ProtoEnum(Name="eItemTypeMaterial", Value=3)]
		eItemTypeMaterial = 3,
		[ProtoEnum(Name="eItemTypeScroll", Value=4)]
		eItemTypeScroll = 4,
		[ProtoEnum(Name="eItemTypeConsume", Value=5)]
		eItemTypeConsume = 5,
		[ProtoEnum(Name="eItemTypeEquipChip", Value=6)]
		eItemTypeEquipChip = 6,
		[ProtoEnum(Name="eItemTypeMaterial2", Value=7)]
		eItemTypeMaterial2 = 7,
		/// <summary>
		/// Value 8 is skipped between eItemTypeMaterial2 and eItemTypeRecruit, so Max at 12 is one
		/// past the highest code, 11, while only 11 members precede it.
		/// </summary>
		[ProtoEnum(Name="eItemTypeRecruit", Value=9)]
		eItemTypeRecruit = 9,
		[ProtoEnum(Name="eItemTypeFashion", Value=10)]
		eItemTypeFashion = 10,
		[ProtoEnum(Name="eItemTypeTreasure", Value=11)]
		eItemTypeTreasure = 11,
		[ProtoEnum(Name="eItemType_Max", Value=12)]
		eItemType_Max = 12,
	}
}
