namespace Zenlavio.Platform.Sdk
{
    // Type values of the role-creation event reported to the SDK: the view opened, then the role made.
    public enum SDKEventEnum
    {
        VIEW_CREATE_ROLE = 0,
        CREATE_ROLE_COMPLETED = 1,
    }
}
