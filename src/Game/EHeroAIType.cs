/*
 * Hero AI modes Near and Fight, numbered 1 and 2 after NULL.
 */
namespace Zenlavio.Game
{
    public enum EHeroAIType
    {
        NULL,
        Near,
        Fight
    }
}
