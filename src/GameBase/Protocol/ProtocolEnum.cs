namespace GameBase.Protocol
{
    /// <summary>
    /// The login server's replies: ProtocolProxy publishes each one under its class name, which is the name here.
    /// </summary>
    public enum ProtocolEnum
    {
        PLoginRet,
        PServerListRet,
        PServerChooseRet,
    }
}
