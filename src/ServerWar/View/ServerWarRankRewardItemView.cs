/*
 * Shows one reward tier of a ranking table. SetData stores the current tier through a private
 * setter that either hides the row for null or rebuilds the reward icons in the grid. The rank
 * label then shows either the single rank or a range starting just after the previous tier.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.ServerWar.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ServerWar.View
{
    public class ServerWarRankRewardItemView : MonoBehaviour
    {
        public UILabel labelRank;
        public UIGrid rewardGrid;

        private ServerWarRankData _serverWarRankData;


        /// <summary>
        /// 设置奖励池子 
        /// </summary>
        public void SetData(ServerWarRankData prev,ServerWarRankData current)
        {
            SetServerWarRankData = current;

            if (_serverWarRankData == null)
            {
                return;
            }
            var rankDesc = _serverWarRankData.rank.ToString() ;
            if (prev != null &&  (_serverWarRankData.rank -prev.rank) >1)
            {
                // Example: a previous tier at rank 3 and this tier at rank 10 gives "4-\n10". If
                // the previous tier is at rank 3 and this one is at 4, the label shows just "4".
                rankDesc = string.Format("{0}-\n{1}",  (prev.rank+1) ,_serverWarRankData.rank);
            }
            labelRank.text = Language.GetLanguageById(14810074, rankDesc);
        }

        public ServerWarRankData SetServerWarRankData
        {
            get
            {
                return _serverWarRankData;
            }
            private set
            {
                _serverWarRankData = value;
                if (_serverWarRankData == null)
                {
                    gameObject.SetActive(false);
                    return;
                }
                gameObject.SetActive(true);
                // Old reward icons are removed first, so setting data again does not stack new
                // icons on the previous ones.
                TransformUtil.ClearChildren(rewardGrid.transform);

                // Each reward's name label is placed 65 units below its icon.
                var pos = new UnityEngine.Vector3(0,-65,0);
                for (int i = 0, imax = _serverWarRankData.rewards.Length; i < imax; i++)
                {
                    var v = GameResUtil.GetBaseResBigView(rewardGrid.transform, false);
                    v.isShowCount = true;
                    v.isShowName = true;
                    v.nameLabel.transform.localPosition = pos;
                    v.nameLabel.fontSize = 26;
					v.GameResData = _serverWarRankData.rewards[i];
                }

                rewardGrid.Reposition();
            }
        }
    }
}
