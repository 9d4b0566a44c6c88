namespace Zenlavio.NewHand.Controller
{
    // Notification types that UIMgr sends under a view's prefab path when it opens or closes it.
    public static class ObServerType
    {
        public const string Open = "open";
        public const string Close = "close";
    }
}
