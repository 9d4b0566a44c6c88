/*
 * Defines the eleven raid-team notification codes, numbered 0 to 10 without gaps, which
 * protobuf-net writes to the wire as the integer in each ProtoEnum Value.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;
namespace Zenlavio.Protocol
{
	[ProtoContract(Name="RaidTeamNtf")]
	public enum RaidTeamNtf
	{
		[ProtoEnum(Name="RTN_DATA", Value=0)]
		RTN_DATA = 0,
		[ProtoEnum(Name="RTN_ENTER", Value=1)]
		RTN_ENTER = 1,
		[ProtoEnum(Name="RTN_TEAM_CANCEL", Value=2)]
		RTN_TEAM_CANCEL = 2,
		[ProtoEnum(Name="RTN_PERSON_CANCEL", Value=3)]
		RTN_PERSON_CANCEL = 3,
		[ProtoEnum(Name="RTN_KICK_PERSON", Value=4)]
		RTN_KICK_PERSON = 4,
		[ProtoEnum(Name="RTN_BATTLE_TIMER", Value=5)]
		RTN_BATTLE_TIMER = 5,
		[ProtoEnum(Name="RTN_BATTLE_START", Value=6)]
		RTN_BATTLE_START = 6,
		[ProtoEnum(Name="RTN_BATTLE_RESTART", Value=7)]
		RTN_BATTLE_RESTART = 7,
		/// <summary>
		/// Each ProtoEnum Name and Value repeats the member's own name and number, so change both
		/// together; a peer reads the number, not the C# name.
		/// </summary>
		[ProtoEnum(Name="RTN_REQUEST", Value=8)]
		RTN_REQUEST = 8,
		[ProtoEnum(Name="RTN_REFUSE", Value=9)]
		RTN_REFUSE = 9,
		[ProtoEnum(Name="RTN_REFUSED", Value=10)]
		RTN_REFUSED = 10,
	}
}
