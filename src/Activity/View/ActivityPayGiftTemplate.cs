/*
 * Fills one pay-gift row: the required amount, the purchase count as curTime/getTime, and up to
 * four reward icons. The button state comes from whether value has reached maxValue and from
 * rewardGot. ClickButton requests the reward with the row's id and index.
 */
using UnityEngine;
using Zenlavio;
using Zenlavio.Activity.Controller;
using Zenlavio.Protocol;
using Zenlavio.Hero;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.Activity.View
{
    public class ActivityPayGiftTemplate : ActivityCommonListItemTemplate
    {
        public UILabel m_labelcontent;
        public UILabel m_labelValue;
        public UILabel m_labelBuyCount;

        private uint m_id;
        private uint m_index;
        private uint _currentVal;
        private uint _maxVal;
        public UIGrid grid;

        public bool CheckCondition()
        {
            // Example: value 300 with maxValue 300 is met, and 299 is not.
            return _currentVal >= _maxVal;
        }

        public void SetData(Zenlavio.Activity.Model.ClientData clientData)
        {
            m_id = clientData.id;
            m_index = clientData.i;
            m_labelcontent.text = GameBase.Language.Language.GetLanguageById(137000067);
            // The count label is hidden when getTime is 0.
            m_labelBuyCount.gameObject.SetActive(clientData.getTime != 0);
            m_labelBuyCount.text = clientData.curTime + "/" + clientData.getTime;
            m_labelValue.text = clientData.maxValue.ToString();

            var count = clientData.sources.Count;
            grid.transform.ClearChildren(true);
            // At most the first four sources get icons.
            for (var i = 0; i < count && i < 4; ++i)
            {
                var gameResData = new GameResData();
                gameResData.SetGameResData(clientData.sources[i]);
                var gv = GameResUtil.GetBaseResBigView(grid.transform, false);
                gv.isShowTip = true;
                gv.isEnabledCollider = true;
                gv.isShowCount = true;
                gv.Scale = 80f;
                gv.GameResData = gameResData;
            }
            grid.Reposition();

            // CheckCondition reads these fields, so they are assigned before the method group is
            // handed to SetBtnLabelStat.
            _currentVal = clientData.value;
            _maxVal = clientData.maxValue;
            SetBtnLabelStat(CheckCondition, clientData.rewardGot, false, 137000025, 137000028, 137000026);
        }

        public void ClickButton()
        {
            ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
        }
    }
}
