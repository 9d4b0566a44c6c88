/*
 * Fills one row of the team bonus table from a ServerTeamData entry: its name, its property bonus
 * text from base value and percent, and its win times.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamRankingTemplate3 : MonoBehaviour
    {
        #region monobehaviours

        public UILabel m_nameLabel;
        public UILabel m_effectLabel;
        public UILabel m_winTimesLabel;

        #endregion

        public void SetData(ServerTeamData data)
        {
            m_nameLabel.text = Language.GetLanguageById(data.nameId);
            m_effectLabel.text = UIUtil.GetPropertyDataDescribe(data.pdBaseValue, data.pdBasePercent, true, true);
            m_winTimesLabel.text = Language.GetLanguageById(14835012, data.winTimes);
        }
    }
}
