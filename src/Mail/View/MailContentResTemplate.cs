using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.Mail.View
{
    /// <summary>
    /// The currency row of the mail detail pane: one cell per base resource attached. The row hides
    /// itself when there is none.
    /// </summary>
    public class MailContentResTemplate : MonoBehaviour
    {
        public UIGrid m_gdRes;
        public MailRewardMoneyView m_T_Money;

        public void SetInfo(List<GameResData> gameResDataList)
        {
            Util.TransformUtil.ClearChildren(m_gdRes.transform, true);
            List<GameResData> resList = gameResDataList.FindAll(g => g.eGameResType == EGameResType.RES);
            for (int i = 0, count = resList.Count; i < count; i++)
            {
                GameObject go = NGUITools.AddChild(m_gdRes.gameObject, m_T_Money.gameObject);
                go.SetActive(true);
                go.GetComponent<MailRewardMoneyView>().SetTempletValue(GameResUtil.GetBaseResIcon(resList[i].subId, false), resList[i].count);
            }
            m_T_Money.gameObject.SetActive(false);
            m_gdRes.Reposition();
            gameObject.SetActive(resList.Count > 0);
        }
    }
}
