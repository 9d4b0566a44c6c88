// TalkingData analytics stand-in: keeps nothing and sends nothing.
using System.Collections.Generic;

public static class TalkingDataGA
{
	public static void OnStart(string appId, string channelId) { }

	public static void OnEnd() { }

	public static void OnEvent(string actionId, Dictionary<string, object> parameters) { }
}

public static class TDGAAccount
{
	public static void SetAccount(string accountId) { }
}
