using Zenlavio.Game;
namespace Zenlavio.Item.View
{
	public struct sReward
	{
		/// <summary>
		/// A pull result. Another struct with the same name and fields lives in
		/// Zenlavio.Lottery.View. The two are distinct types and cannot be assigned to each other.
		/// </summary>
		public EGameResType eReward;
		public uint id;
		public uint count;
		/// <summary>
		/// Set only by whoever fills the entry. A default-constructed entry has false here and zero
		/// in id and count.
		/// </summary>
		public bool bNewHero;
	}
}
