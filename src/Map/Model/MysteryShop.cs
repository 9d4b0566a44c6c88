/*
 * Pairs a shop type with a ratio for one map's MysteryShop entry.
 */
using Zenlavio.Game;

namespace Zenlavio.Map.Model
{
	public class MysteryShop
	{
		public EShopType shopType;

		public uint ratio;
	}
}
