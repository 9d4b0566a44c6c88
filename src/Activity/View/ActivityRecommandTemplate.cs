/*
 * Fills one progress row: a clamped current/max label, a slider, reward icons with names, and a
 * button state based on whether the current value reaches the maximum and on the got flag.
 * ClickButton requests the reward with the row's id and index.
 */
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityRecommandTemplate : ActivityCommonListItemTemplate
    {
        public UILabel m_labelValue;
        public UISlider m_slider;

        private uint m_id;
        private uint m_index;
        private uint _currentVal;
        private uint _maxVal;
        public UIGrid grid;

        public bool CheckCondition()
        {
            return _currentVal >= _maxVal;
        }

        public void SetData(uint id, uint currentVal, uint got, uint maxVal, string content, List<ClientSource> sources, uint index)
        {
            m_id = id;
            m_index = index;
            // The text is clamped: current 7 with max 5 shows "5/5".
            m_labelValue.text = (currentVal <= maxVal ? currentVal.ToString() : maxVal.ToString()) + "/" + maxVal;
            // The slider gets the unclamped ratio; with maxVal 0 the float division gives infinity
            // or NaN instead of throwing.
            m_slider.value = currentVal / (float)maxVal;

            grid.transform.ClearChildren(true);
            // Every source gets an icon, with no cap.
            for (var i = 0; i< sources.Count; ++i)
            {
                var gameResData = new GameResData();
                gameResData.SetGameResData(sources[i]);
                var gv = GameResUtil.GetBaseResBigView(grid.transform, false);
                gv.isShowTip = true;
                gv.isEnabledCollider = true;
                gv.isShowName = true;
                gv.Scale = 80;
                gv.isShowCount = true;
                gv.GameResData = gameResData;
            }
            grid.Reposition();

            // CheckCondition reads these fields, so they are stored before it goes to
            // SetBtnLabelStat.
            _currentVal = currentVal;
            _maxVal = maxVal;
            SetBtnLabelStat(CheckCondition, got, false, 137000025, 137000028, 137000026);
        }

        public void ClickButton()
        {
            ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
        }
    }
}
