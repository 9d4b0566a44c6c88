/*
 * Lists the notice type codes as protobuf values, 0 to 11 without gaps, closed by the
 * eNoticeType_Max sentinel at 12.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	/// <summary>
	/// eNoticeType_None at 0 is what default(eNoticeType) yields, so a notice type left unset in C#
	/// reads as None rather than as a real kind.
	/// </summary>
	[ProtoContract(Name="eNoticeType")]
	public enum eNoticeType
	{
		[ProtoEnum(Name="eNoticeType_None", Value=0)]
		eNoticeType_None = 0,
		[ProtoEnum(Name="eNoticeType_EquipQuality", Value=1)]
		eNoticeType_EquipQuality = 1,
		[ProtoEnum(Name="eNoticeType_TreasureQuality", Value=2)]
		eNoticeType_TreasureQuality = 2,
		[ProtoEnum(Name="eNoticeType_HeroStar", Value=3)]
		eNoticeType_HeroStar = 3,
		[ProtoEnum(Name="eNoticeType_HeroForce", Value=4)]
		eNoticeType_HeroForce = 4,
		[ProtoEnum(Name="eNoticeType_HeroEvolution", Value=5)]
		eNoticeType_HeroEvolution = 5,
		[ProtoEnum(Name="eNoticeType_RebelArmyBoss", Value=6)]
		eNoticeType_RebelArmyBoss = 6,
		[ProtoEnum(Name="eNoticeType_Recharge", Value=7)]
		eNoticeType_Recharge = 7,
		[ProtoEnum(Name="eNoticeType_UseItem", Value=8)]
		eNoticeType_UseItem = 8,
		[ProtoEnum(Name="eNoticeType_CreateGuild", Value=9)]
		eNoticeType_CreateGuild = 9,
		[ProtoEnum(Name="eNoticeType_Custom", Value=10)]
		eNoticeType_Custom = 10,
		/// <summary>
		/// eNoticeType_OpenBox at 11 is the last real code, so a new code would take 12 and push
		/// the Max sentinel up to 13.
		/// </summary>
		[ProtoEnum(Name="eNoticeType_OpenBox", Value=11)]
		eNoticeType_OpenBox = 11,
		[ProtoEnum(Name="eNoticeType_Max", Value=12)]
		eNoticeType_Max = 12,
	}
}
