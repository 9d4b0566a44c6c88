/*
 * Shows one member in a team battle list: LoadData fills photo, name, level and VIP mark and hides
 * the result mark, and SetLeft later shows a win, lose or MVP mark and grays the head for some
 * results.
 */
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamPlayerTemplate : MonoBehaviour
    {
        #region monobehaviours

        public UISprite sprHead;
        public UILabel lbName;
        public UILabel lbLevel;
        public UISprite vipMark;
        public UISprite deadMark;

        #endregion

        /// <summary>
        /// A null member leaves the slot as it was.
        /// </summary>
        internal void LoadData(ServerTeamMemberBattleInfo player)
        {
            if(player == null)
                return;
            UIUtil.SetHeroPhoto(sprHead, player.HeroId);
            lbName.text = player.CharName;
            lbLevel.text = player.CharLevel.ToString();
            vipMark.gameObject.SetActive(player.VipLevel != 0);
            deadMark.gameObject.SetActive(false);
        }

        /// <summary>
        /// When left is true, shows the mark with a sprite chosen by leftType: lose and MVP gray
        /// the head and VIP mark, win keeps the colors; an unlisted type shows the mark with its
        /// previous sprite. When false, hides the mark and restores normal colors.
        /// </summary>
        public void SetLeft(bool left, byte leftType)
        {
            deadMark.gameObject.SetActive(left);
            if (left)
            {
                switch (leftType)
                {
                    case (byte)EServerTeamBattleResultType.Lose:
                        deadMark.spriteName = "jjc_lose";
                        ChangeGray(true);
                        break;
                    case (byte)EServerTeamBattleResultType.Win:
                        deadMark.spriteName = "jjc_win";
                        break;
                    case (byte)EServerTeamBattleResultType.MVP:
                        deadMark.spriteName = "jjc_mvp";
                        ChangeGray(true);
                        break;
                }
            }
            else
            {
                ChangeGray(false);
            }
        }

        /// <summary>
        /// Switches head and VIP mark between UIUtil's disabled and enabled button colors.
        /// </summary>
        void ChangeGray(bool gray)
        {
            if (gray)
            {
                sprHead.color = UIUtil.BTN_DISABLE_COLOR;
                vipMark.color = UIUtil.BTN_DISABLE_COLOR;
            }
            else
            {
                sprHead.color = UIUtil.BTN_ENABLE_COLOR;
                vipMark.color = UIUtil.BTN_ENABLE_COLOR;
            }
        }
    }
}
