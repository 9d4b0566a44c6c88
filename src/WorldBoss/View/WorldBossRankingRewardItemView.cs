/*
 * Fills one row of the ranking reward table, pairing the exploit reward and the harm reward for a
 * rank band, and shades every other row.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.WorldBoss.Model;
using GameBase.Language;    

namespace Zenlavio.WorldBoss.View
{
    public class  WorldBossRankingRewardItemView : MonoBehaviour
    {

        // ----------------- components

        public UILabel rankingRangeLabel;
        public UILabel exploitRewardLabel;
        public UILabel harmRewardLabel;
        public GameObject bgSprite;

        // 排名排名赋值
        public void setInfo(int index, WorldBossRankRewardData exploitRewardData, WorldBossRankRewardData harmRankData)
        {
            // The rank range is read only from the exploit data. For example, openRank 3 and
            // finishRank 3 use the single-rank text, while 4 and 10 use the range text.
            if (exploitRewardData.openRank == exploitRewardData.finishRank)
            {
                rankingRangeLabel.text = Language.GetLanguageById(14100613, exploitRewardData.openRank);
            }
            else
            {
                rankingRangeLabel.text = Language.GetLanguageById(14100614, exploitRewardData.openRank, exploitRewardData.finishRank);
            }
            exploitRewardLabel.text = Language.GetLanguageById(14100615, GameResUtil.GetGameResName(exploitRewardData.rewardGameResData), exploitRewardData.rewardGameResData.count);
            harmRewardLabel.text = Language.GetLanguageById(14100615, GameResUtil.GetGameResName(harmRankData.rewardGameResData), harmRankData.rewardGameResData.count);;

            // Even indexes show the background, so rows 0, 2 and 4 are shaded and rows 1, 3 and 5
            // are not.
            if (index % 2 == 0)
            {
                bgSprite.SetActive(true);
            }
            else
            {
                bgSprite.SetActive(false);
            }

        }
    }
}
