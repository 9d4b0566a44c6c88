/*
 * Enumerates the game module kinds as a protobuf contract, from eGameModuleType_None at 0 up to an
 * eGameModuleType_Max sentinel at 18.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="eGameModuleType")]
	public enum eGameModuleType
	{
		[ProtoEnum(Name="eGameModuleType_None", Value=0)]
		eGameModuleType_None = 0,
		[ProtoEnum(Name="eGameModuleType_NomalMap", Value=1)]
		eGameModuleType_NomalMap = 1,
		[ProtoEnum(Name="eGameModuleType_EliteMap", Value=2)]
		eGameModuleType_EliteMap = 2,
		[ProtoEnum(Name="eGameModuleType_SourceMap", Value=3)]
		eGameModuleType_SourceMap = 3,
		[ProtoEnum(Name="eGameModuleType_Arena", Value=4)]
		eGameModuleType_Arena = 4,
		[ProtoEnum(Name="eGameModuleType_Expedition", Value=5)]
		eGameModuleType_Expedition = 5,
		[ProtoEnum(Name="eGameModuleType_RebelArmy", Value=6)]
		eGameModuleType_RebelArmy = 6,
		[ProtoEnum(Name="eGameModuleType_Treasure", Value=7)]
		eGameModuleType_Treasure = 7,
		[ProtoEnum(Name="eGameModuleType_GuildWar", Value=8)]
		eGameModuleType_GuildWar = 8,
		/// <summary>
		/// After eGameModuleType_GuildWar at 8 the numbering jumps to 14, so 9 to 13 name no member
		/// and casting one of them gives an unnamed eGameModuleType value.
		/// </summary>
		[ProtoEnum(Name="eGameModuleType_EpicMap", Value=14)]
		eGameModuleType_EpicMap = 14,
		[ProtoEnum(Name="eGameModuleType_GodMap", Value=15)]
		eGameModuleType_GodMap = 15,
		[ProtoEnum(Name="eGameModuleType_SecretHole", Value=16)]
		eGameModuleType_SecretHole = 16,
		[ProtoEnum(Name="eGameModuleType_ServerTeam", Value=17)]
		eGameModuleType_ServerTeam = 17,
		/// <summary>
		/// eGameModuleType_Max is one past the highest real value, 17, but because of the 9 to 13
		/// gap it is not the member count: 13 members precede it.
		/// </summary>
		[ProtoEnum(Name="eGameModuleType_Max", Value=18)]
		eGameModuleType_Max = 18,
	}
}
