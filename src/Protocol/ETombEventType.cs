/*
 * Encodes event kinds as protobuf-net enum values: None is 0, then Source, Player and Jiguan take
 * 1 to 3, and Max is 4, one past the last.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"ETombEventType")]
	public enum ETombEventType
	{
    
		[ProtoEnum(Name = @"ETombEventType_None", Value = 0)]
		ETombEventType_None = 0,
    
		[ProtoEnum(Name = @"ETombEventType_Source", Value = 1)]
		ETombEventType_Source = 1,
    
		[ProtoEnum(Name = @"ETombEventType_Player", Value = 2)]
		ETombEventType_Player = 2,
    
		[ProtoEnum(Name = @"ETombEventType_Jiguan", Value = 3)]
		ETombEventType_Jiguan = 3,
    
		[ProtoEnum(Name = @"ETombEventType_Max", Value = 4)]
		ETombEventType_Max = 4
	}
	
}
