/*
 * Hero arrangement kinds, with Sortie as 1 and Support as 2.
 */
namespace Zenlavio.Game
{
    public enum EArrangeHeroType
    {
        Null,
        Sortie,//出战
        Support//上阵
    }
}
