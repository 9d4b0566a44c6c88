/*
 * Chat message kinds with explicit values: Normal is 0, Sound is 1.
 */
namespace Zenlavio.Game
{
    public enum EChatKind
    {
        Normal = 0,
        Sound = 1,
    }
}
