/*
 * A list row for a progress reward. SetData shows a 1-based entry number, progress clamped to the
 * target, and up to three reward icons. For the share type it swaps the inherited receive button
 * for the child named button_share. ClickButton requests the reward only when the progress target
 * was met and nothing has been received yet. ClickShare shares fixed text and requests the reward
 * on status 200, and ClickCharge opens the recharge shop on its first tab.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform;
using Zenlavio.Platform.Social;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivitySignTemplate:ActivityCommonListItemTemplate
    {
        public UILabel m_labelContent;
        public UILabel m_labelValue;
        public UIButton m_btnCharge;
        public UILabel m_labelCharge;
        public UIButton m_btnShare;
        public UILabel m_labelShare;
        private uint m_id;
        private uint m_index;
        private bool _hasReachedRequirement;
        private uint _currentVal;
        private uint _maxVal;
        public string m_shareDesc;
        public UIGrid grid;

        public bool CheckCondition()
        {
            // Progress counts as complete once the current value reaches the target.
            return _currentVal >= _maxVal;
        }

        public void SetData(Model.ClientData clientData, ActivityShareTemplate.ActivityType type)
        {
            int count = clientData.sources.Count;
            m_id = clientData.id;
            // The entry number is 1-based: index 0 shows as 1.
            m_labelContent.text = Language.GetLanguageById(137000029, clientData.i + 1);
            m_labelCharge.text = Language.GetLanguageById(137000017);
            m_index = clientData.i;
            // Caps the shown progress at the target: value 7 with target 5 shows "5/5".
            m_labelValue.text = ((clientData.value <= clientData.maxValue ? clientData.value.ToString() : clientData.maxValue.ToString()) + "/" + clientData.maxValue);

            TransformUtil.ClearChildren(grid.transform, true);
            // At most three icons are shown; with five sources, only the first three appear.
            for (int i = 0; i < count && i < 3; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(clientData.sources[i]);

                GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform);
                resView.isShowTip = true;
                resView.isEnabledCollider = true;
                resView.Scale = 80;
                resView.isShowCount = true;
                resView.GameResData = gameResData;
            }
            grid.Reposition();

            _currentVal = clientData.value;
            _maxVal = clientData.maxValue;

            // ReceiveBtn is hidden and then pointed at the button_share child. This has to happen
            // before SetBtnLabelStat below, so that the label state applies to the share button.
            if (type == ActivityShareTemplate.ActivityType.ActivityShare)
            {
                ReceiveBtn.SetActive(false);
                ReceiveBtn = TransformUtil.FindChildAccurately(transform, "button_share").gameObject;
            }

            uint GetBtnStrId = 137000025; //领取
            if (type == ActivityShareTemplate.ActivityType.ActivityShare)
            {
                GetBtnStrId = 137000072; //已分享
            }

            SetBtnLabelStat(CheckCondition, clientData.rewardGot, false, GetBtnStrId, 137000028, 137000026);
            // The flag is true only when the target is reached and rewardGot is 0. Any nonzero
            // rewardGot, or progress below the target, leaves it false, and ClickButton then sends
            // nothing.
            if (clientData.value >= clientData.maxValue)
            {
                if (clientData.rewardGot == 0)
                {
                    _hasReachedRequirement = true;
                }
                else if (clientData.rewardGot == 1)
                {
                    _hasReachedRequirement = false;
                }
                else
                {
                    _hasReachedRequirement = false;
                }
            }
            else
            {
                _hasReachedRequirement = false;
            }

        }

        public void ClickButton()
        {
            if (_hasReachedRequirement)
            {
                ActivityController.instance.RequestActivityReward(m_id, m_index,string.Empty);
            }
        }

        /// <summary>
        /// 点击充值
        /// </summary>
        public void ClickCharge()
        {
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge))
            {
                RechargeShopView view = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                // Turns on the first toggle of the shop once it is open.
                view.m_toggleList[0].value = true;
            }
        }

        public void ClickShare()
        {
           // Does not check _hasReachedRequirement. The request is sent whenever the share
           // callback reports 200.
           PlatformController.instance.ShareGame(Language.GetLanguageById(137000073),(platform, stCode, errorMsg) =>
            {
                if (stCode == 200)
                {
                    ActivityController.instance.RequestActivityReward(m_id,m_index, string.Empty);
                }
            });
        }
    }
}
