/*
 * Fills one row of a reach-a-count activity: a description, a current/target progress label, up to
 * four reward icons, and a claim button whose state SetBtnLabelStat works out from CheckCondition
 * and the claimed flag. The click sends this row's activity id and index.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Util;

namespace Zenlavio.Activity.View
{
    public class ActivityTargetTimesTemplate : ActivityCommonListItemTemplate
    {
        public UILabel m_labelcontent;
        public UILabel m_labelBuyCount;

        private uint m_id;
        private uint m_index;

        private uint _currentVal;
        private uint _maxVal;

        public UIGrid grid;


        /// <summary>
        /// The goal counts as reached when the current count is at least the target; a target of 0
        /// always counts as reached.
        /// </summary>
        public bool CheckCondition()
        {
            return (_currentVal >= _maxVal);
        }

        public void SetData(Model.ClientData clientData)
        {
            m_id = clientData.id;
            m_index = clientData.i;

            // The description is a format string whose {0} receives the target value.
            m_labelcontent.text = string.Format(clientData.childdesc, clientData.saleValue);
            // The progress label is hidden when the target is 0.
            m_labelBuyCount.gameObject.SetActive(clientData.saleValue != 0);
            m_labelBuyCount.text = GameBase.Language.Language.GetLanguageById(137000127, clientData.curTime.ToString() + "/" + clientData.saleValue.ToString());

            int iCount = clientData.sources.Count;

            TransformUtil.ClearChildren(grid.transform);

            // Shows at most four reward icons, even when there are more sources.
            for (int i = 0; i < iCount && i < 4; ++i)
            {

                Game.Model.GameResData gd = new Game.Model.GameResData();
                gd.SetGameResData(clientData.sources[i]);
                UI.Component.GameResBigView view = Game.GameResUtil.GetBaseResBigView(grid.transform);
                view.isShowTip = true;
                view.isShowCount = true;
                view.isEnabledCollider = true;
                view.Scale = 80;
                view.GameResData = gd;
            }
            grid.Reposition();
            // These are set before SetBtnLabelStat, which receives CheckCondition as its test, so
            // the test sees this row's values.
            _currentVal = clientData.curTime;
            _maxVal = clientData.saleValue;
            SetBtnLabelStat(new ActivityController.CheckActivityListItemConditionIsReached(CheckCondition), clientData.rewardGot, false, 137000025, 137000028, 137000026);
        }

        public void ClickButton()
        {
            ActivityController.instance.RequestActivityReward(m_id, m_index);
        }
    }
}
