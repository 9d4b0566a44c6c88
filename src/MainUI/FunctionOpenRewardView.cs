/*
 * Previews the next function-unlock reward from GameProxy.NextFunctionOpenReward: its icon, name,
 * description, level condition and a row of reward views. The panel redraws whenever GameProxy
 * raises refreshFunctionRewardHandler, and it closes itself once there is no next reward. The
 * receive button requests the prize for the function id shown last.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.MainUI
{
    public class FunctionOpenRewardView : MonoBehaviour
    {
        public static string PrefabPath   = "ui/mainui/function_open_reward_view";
        public UILabel      lbTitle       ;
        public UISprite     sprFunctionIcon;
        public UILabel      lbName        ;
        public UILabel      lbDesc        ;
        public UILabel      lbConditionWord;
        public UILabel      lbReceiveBtn  ;

        public UITable      tblRewards   ;
        public Transform    resRoot;

        /// <summary>
        /// Id of the reward currently shown; it is 0 until data is first found, and it keeps the
        /// last id if the data later becomes null.
        /// </summary>
        private uint        _functionId   = 0;

        void Start()
        {
            lbTitle.text                  = Language.GetLanguageById(10021000);
            lbReceiveBtn.text             = Language.GetLanguageById(10021002);
            
            // The panel is filled once before subscribing, so it shows content as soon as it
            // opens.
            ShowNextRewardInfo();

            GameProxy.instance.refreshFunctionRewardHandler += ShowNextRewardInfo;
        }

        void OnDestroy()
        {
            GameProxy.instance.refreshFunctionRewardHandler -= ShowNextRewardInfo;
        }

        private void ShowNextRewardInfo()
        {
            FunctionData data     = GameProxy.instance.NextFunctionOpenReward;
            if (data != null)
            {
                _functionId       = data.functionId;
                sprFunctionIcon.atlas = UIMgr.instance.GetAtlas(data.iconAtlas);
                sprFunctionIcon.spriteName = data.iconName;
                lbName.text = Language.GetLanguageById(data.functionNameWordsId);
                lbDesc.text = Language.GetLanguageById(data.guideDescInMainUI);
                // The required player level is passed into language entry 10021001 as an argument.
                lbConditionWord.text = Language.GetLanguageById(10021001, data.playerLevel);
                // Old reward views are cleared, then one view is added for each entry in
                // rewardsInMainUI; an empty array leaves the table empty.
                TransformUtil.ClearChildren(tblRewards.transform, true);
                for (int i = 0, iMax = data.rewardsInMainUI.Length; i < iMax; i++)
                {
                    // Each view shows a tip, a count and a name, has its collider enabled, and is
                    // scaled to 70.
                    GameResBigView view = GameResUtil.GetBaseResBigView(tblRewards.transform, false);
                    view.isShowTip      = true;
                    view.isEnabledCollider = true;
                    view.isShowCount = true;
                    view.isShowName = true;
                    view.Scale = 70f;
                    view.GameResData    = data.rewardsInMainUI[i];
                }
                tblRewards.Reposition();
            }
            else
            {
                // With no next reward, the panel closes itself.
                RealClose();
            }
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickClose()
        {
            this.RealClose();
        }

        

        public void ClickReceiveReward()
        {
            // Sends _functionId, so the value is 0 if no reward was ever shown.
            GameController.instance.RequestGetPrize(Protocol.ePrizeGet.ePrizeGet_FunctionReward, _functionId);
        }
    }
}
