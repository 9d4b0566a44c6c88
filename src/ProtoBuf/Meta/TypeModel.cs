/*
 * Declares delegate types for type-format and lock-contention event handlers.
 */
namespace ProtoBuf.Meta
{
    public delegate void TypeFormatEventHandler(object sender, TypeFormatEventArgs args);
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
