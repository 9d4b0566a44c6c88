/*
 * A list row for a share reward. SetData shows the text and reward icons and stores the share
 * description, the share value and the ids used for the request. ClickButton starts a platform
 * share and requests the reward only when the callback reports status code 200. The nested
 * ActivityType enum is also read by ActivitySignTemplate to choose its button layout.
 */
using System.Collections.Generic;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform;
using Zenlavio.Platform.Social;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivityShareTemplate:ActivityCommonListItemTemplate
    {
        public enum ActivityType
        {
            ActivityNormal = 1,
            ActivitySuper = 2,
            ActivityShare = 3
        }
        public UILabel m_labelContent;
        private uint m_idBig;
        private uint m_idSmall;
        private uint _shareValue;
        private string m_shareDesc;
        public UIGrid grid;

        public bool CheckCondition()
        {
            // The button condition is met once the entry has a nonzero share value.
            return _shareValue != 0;
        }

        public void SetData(uint id, uint currentVal, uint got, uint maxVal, string content, List<ClientSource> sources,
            uint index, uint shareValue, string sharedesc)
        {
            m_idBig = id;
            // maxVal is kept here and sent as the second argument of the reward request.
            m_idSmall = maxVal;
            m_labelContent.text = content;
            m_shareDesc = sharedesc;
            TransformUtil.ClearChildren(grid.transform, true);
            for (int i = 0, iMax = sources.Count; i < iMax; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(sources[i]);

                GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform);
                resView.isShowTip = true;
                resView.isEnabledCollider = true;
                resView.Scale = 80;
                resView.isShowName = true;
                resView.isShowCount = true;
                resView.GameResData = gameResData;
            }
            grid.Reposition();
            // Must be set before SetBtnLabelStat, because CheckCondition reads it.
            _shareValue = shareValue;
            SetBtnLabelStat(CheckCondition, got, false, 137000033, 137000034, 137000026);
        }

        public void ClickButton()
        {
            // The reward request is sent only from the share callback on status 200. Any other
            // status sends nothing.
            PlatformController.instance.ShareGame(m_shareDesc, (platform, stCode, errorMsg) =>
            {
                if (stCode == 200)
                {
                    ActivityController.instance.RequestActivityReward(m_idBig, m_idSmall, string.Empty);
                }
            });
        }


    }
}
