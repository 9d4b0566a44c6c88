/*
 * Keeps the GameData returned by GameData.GetGameData at construction.
 */
namespace Zenlavio.Game.Model
{
    public class GameInfo
    {
        public GameData data;
        public GameInfo()
        {
            data = GameData.GetGameData();
        }
    }
}
