/*
 * Map kinds: MainTown is 1 and Dungeons is 2, after Null.
 */
namespace Zenlavio.Game
{
    public enum EMapType
    {
        Null,
        MainTown,//主城地图
        Dungeons, //副本地图
    }
}
