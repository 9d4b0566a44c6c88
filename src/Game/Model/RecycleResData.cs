/*
 * Adds a ulong guid to the resource data that GameResData carries.
 */
using Zenlavio;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;

// 回收物品数据
namespace Zenlavio.Game.Model{
	public class RecycleResData : GameResData
	{
		public ulong guid;
	}
}
