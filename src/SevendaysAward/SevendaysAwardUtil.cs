/*
 * Comparison for sorting award entries: entries that are not finished come before finished ones,
 * then status 1 comes first and status 2 last, then award ids go in ascending order.
 */
using Zenlavio.SevendaysAward.Model;
namespace Zenlavio.SevendaysAward
{
	public static class SevendaysAwardUtil
	{
		/// <summary>
		/// 排序：1倍  未完成 排在前面，完成未领取 在第二层，根据shop排序
		/// </summary>
		public static int SortingAwardItems(SevendaysAwardInfo x, SevendaysAwardInfo y)
		{
			SevendaysElement sdX = SevendaysAwardProxy.instance.GetSevendaysDataById(x.Data.sevendaysAwardId);
			SevendaysElement sdY = SevendaysAwardProxy.instance.GetSevendaysDataById(y.Data.sevendaysAwardId);
			// 1.1倍处理
			if (x.IsFinish && !y.IsFinish)
			{
				return 1;
			}
			else if(!x.IsFinish && y.IsFinish)
			{
				return -1;
			}
			
			// 2.status处理
			if (sdX.status == 1 && sdY.status != 1)
			{
				return -1;
			}
			if (sdY.status == 1 && sdX.status != 1)
			{
				return 1;
			}
			
			// 3.已领取放管理
			if (sdX.status == 2 && sdY.status != 2)
			{
				return 1;
			}
			if (sdY.status == 2 && sdX.status != 2)
			{
				return -1;
			}
			
			// 4.根据index处理
			if (x.Data.sevendaysAwardId > y.Data.sevendaysAwardId)
			{
				return 1;
			}
			else if (x.Data.sevendaysAwardId < y.Data.sevendaysAwardId)
			{
				return -1;
			}
			// Equal ids give 0, so the two entries keep no fixed order.
			return 0;
		}
	}
}
