/*
 * Lists the seven raid-team option codes, 0 to 6 without gaps, as a protobuf contract; they share
 * no numbering with RaidTeamNtf, so RTO_ENTER is 0 while RTN_ENTER is 1.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="RaidTeamOpt")]
	public enum RaidTeamOpt
	{
		[ProtoEnum(Name="RTO_ENTER", Value=0)]
		RTO_ENTER = 0,
		[ProtoEnum(Name="RTO_CANCEL", Value=1)]
		RTO_CANCEL = 1,
		[ProtoEnum(Name="RTO_KICK_PERSON", Value=2)]
		RTO_KICK_PERSON = 2,
		[ProtoEnum(Name="RTO_BATTLE_TIMER", Value=3)]
		RTO_BATTLE_TIMER = 3,
		[ProtoEnum(Name="RTO_BATTLE_START", Value=4)]
		RTO_BATTLE_START = 4,
		[ProtoEnum(Name="RTO_AGREE", Value=5)]
		RTO_AGREE = 5,
		[ProtoEnum(Name="RTO_REFUSE", Value=6)]
		RTO_REFUSE = 6,
	}
}
