// Umeng analytics stand-in: sessions are reported nowhere.
public static class Analytics
{
	public static string AppKey = string.Empty;
	public static string ChannelId = string.Empty;

	public static void onResume(string appKey, string channelId) { }

	public static void onPause() { }

	public static void onKillProcess() { }
}
