using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Item.View;
namespace Zenlavio.Lottery.View
{
	/// <summary>
	/// Values run 0 to 4. Invalid is last, so a new difficulty inserted before it shifts its value.
	/// </summary>
	public enum eLotteryType
	{
		Easy,
		Normal,
		Hard,
		Equip,
		Invalid
	}
	/// <summary>
	/// Numbering starts at 1, so default(eLotteryTypeEx) is 0 and names no member.
	/// </summary>
	public enum eLotteryTypeEx
	{
		BOX_TYPE_CopperFree = 1,
		BOX_TYPE_CopperOnce,
		BOX_TYPE_CopperTen,
		BOX_TYPE_DiamondFree,
		BOX_TYPE_DiamondOnce,
		BOX_TYPE_DiamondTen,
		BOX_TYPE_DiamondVip,
		MINE_TYPE_CopperOnce,
		MINE_TYPE_CopperTen,
		MINE_TYPE_SilverOnce,
		MINE_TYPE_SilverTen,
		MINE_TYPE_GoldOnce,
		MINE_TYPE_GoldTen,
		/// <summary>
		/// Has value 14. BOX_TYPE_GODHEROCARD follows it with 15, so Invalid is not an upper bound
		/// here.
		/// </summary>
		BOX_TYPE_INVALID,
		BOX_TYPE_GODHEROCARD
	}
	/// <summary>
	/// A separate type from Zenlavio.Item.View.sReward even though the fields match. Files importing
	/// both namespaces must qualify the name.
	/// </summary>
	public struct sReward
	{
		public EGameResType eReward;
		public uint id;
		public uint count;
		public bool bNewHero;
	}
}
