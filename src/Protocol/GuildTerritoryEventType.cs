/*
 * Defines event states as a protobuf-net enum whose ProtoEnum Values, 0 through 3, are the
 * integers sent in messages.
 */
using ProtoBuf;


namespace Zenlavio.Protocol
{
	[ProtoContract(Name = @"GuildTerritoryEventType")]
	public enum GuildTerritoryEventType
	{
    
		[ProtoEnum(Name = @"GuildTerritoryEventType_None", Value = 0)]
		GuildTerritoryEventType_None = 0,
    
		[ProtoEnum(Name = @"GuildTerritoryEventType_Rioting", Value = 1)]
		GuildTerritoryEventType_Rioting = 1,
    
		[ProtoEnum(Name = @"GuildTerritoryEventType_RiotDone", Value = 2)]
		GuildTerritoryEventType_RiotDone = 2,
    
		[ProtoEnum(Name = @"GuildTerritoryEventType_NotHappen", Value = 3)]
		GuildTerritoryEventType_NotHappen = 3,
    
		/// <summary>
		/// Max is 4, one past NotHappen at 3.
		/// </summary>
		[ProtoEnum(Name = @"GuildTerritoryEventType_Max", Value = 4)]
		GuildTerritoryEventType_Max = 4
	}
	
}
