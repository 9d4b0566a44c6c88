/*
 * Names the team operations as protobuf-net enum values. Each member's ProtoEnum Value is the
 * integer used in binary messages, so these numbers must stay stable.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"EServerTeamOpType")]
	public enum EServerTeamOpType
	{
    
		/// <summary>
		/// None at 0 is also default(EServerTeamOpType), the value an unset variable of this type
		/// holds.
		/// </summary>
		[ProtoEnum(Name = @"EServerTeamOpType_None", Value = 0)]
		EServerTeamOpType_None = 0,
    
		[ProtoEnum(Name = @"EServerTeamOpType_Create", Value = 1)]
		EServerTeamOpType_Create = 1,
    
		[ProtoEnum(Name = @"EServerTeamOpType_Join", Value = 2)]
		EServerTeamOpType_Join = 2,
    
		[ProtoEnum(Name = @"EServerTeamOpType_Quit", Value = 3)]
		EServerTeamOpType_Quit = 3,
    
		[ProtoEnum(Name = @"EServerTeamOpType_InviteAll", Value = 4)]
		EServerTeamOpType_InviteAll = 4,
    
		[ProtoEnum(Name = @"EServerTeamOpType_DoReady", Value = 5)]
		EServerTeamOpType_DoReady = 5,
    
		[ProtoEnum(Name = @"EServerTeamOpType_BeginFight", Value = 6)]
		EServerTeamOpType_BeginFight = 6,
    
		[ProtoEnum(Name = @"EServerTeamOpType_Kick", Value = 7)]
		EServerTeamOpType_Kick = 7,
    
		/// <summary>
		/// Max is 9 although the last operation, Kick, is 7; no member holds 8.
		/// </summary>
		[ProtoEnum(Name = @"EServerTeamOpType_Max", Value = 9)]
		EServerTeamOpType_Max = 9
	}
	
}
