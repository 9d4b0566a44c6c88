/*
 * Gives the status stages as protobuf-net enum values numbered 0 to 5 in declaration order, with
 * Max at 6, one past the last stage.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"EServerWarStatus")]
	public enum EServerWarStatus
	{
    
		[ProtoEnum(Name = @"EServerWarStatus_None", Value = 0)]
		EServerWarStatus_None = 0,
    
		/// <summary>
		/// Values rise through ScoreReg, Scoreing and ScoreEnd, then Fighting and FightEnd, so
		/// numeric order matches declared order.
		/// </summary>
		[ProtoEnum(Name = @"EServerWarStatus_ScoreReg", Value = 1)]
		EServerWarStatus_ScoreReg = 1,
    
		[ProtoEnum(Name = @"EServerWarStatus_Scoreing", Value = 2)]
		EServerWarStatus_Scoreing = 2,
    
		[ProtoEnum(Name = @"EServerWarStatus_ScoreEnd", Value = 3)]
		EServerWarStatus_ScoreEnd = 3,
    
		[ProtoEnum(Name = @"EServerWarStatus_Fighting", Value = 4)]
		EServerWarStatus_Fighting = 4,
    
		[ProtoEnum(Name = @"EServerWarStatus_FightEnd", Value = 5)]
		EServerWarStatus_FightEnd = 5,
    
		[ProtoEnum(Name = @"EServerWarStatus_Max", Value = 6)]
		EServerWarStatus_Max = 6
	}
	
}
