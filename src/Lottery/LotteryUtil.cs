/*
 * Reports whether a recruit can be made without paying diamonds, reading the state kept in
 * LotteryProxy. Both checks return false until RecoverTime holds an array.
 */
using UnityEngine;
using Zenlavio.Lottery.Model;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio;
using Zenlavio.Hero.View;

namespace Zenlavio.Lottery
{
    public static class LotteryUtil
    {
        public static bool      CheckRecruit()
        {
            bool check = false;
            bool easyRecruitStatus = CheckEasyRecruit();
            bool normalRecruitStatus = CheckNormalRecruit();

            // Both checks have already run above, so the normal check is evaluated even when the
            // easy one is true.
            check = easyRecruitStatus ? true : normalRecruitStatus;
            return check;
        }

        public static bool      CheckEasyRecruit()
        {
            if (LotteryProxy.instance.RecoverTime == null)
            {
                return false;
            }
            // Easy needs its cooldown at zero and at least one pull left, the same test
            // SendOneCall uses to choose the free copper box.
            if (LotteryProxy.instance.RecoverTime[0] <= 0 && LotteryProxy.instance.EasyLotteryTimes > 0)
            {
                return true;
            }
            return false;
        }

        public static bool      CheckNormalRecruit()
        {
            if (LotteryProxy.instance.RecoverTime == null)
            {
                return false;
            }

			// Holding at least one recruit item counts as available even while the normal cooldown
			// is still running.
			ItemInfo tempItem = ItemProxy.instance.GetItemInfo(GameData.GetGameData().itemZhaomuId);
			if(tempItem != null)
			{
				if(tempItem.m_uiCount > 0)
					return true;
			}

            if (LotteryProxy.instance.RecoverTime[1] <= 0)
            {
                return true;
            }
            return false;
        }
    }
}
