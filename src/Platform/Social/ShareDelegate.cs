namespace Zenlavio.Platform.Social
{
	// Result of a share: the platform, 200 on success, and the platform's message.
	public delegate void ShareDelegate(Platform platform, int code, string msg);
}
