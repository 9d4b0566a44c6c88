using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.Mail.View
{
    /// <summary>
    /// The item row of the mail detail pane: one cell per attachment that is not a base resource.
    /// The row hides itself when there is none.
    /// </summary>
    public class MailContentItemTemplate : MonoBehaviour
    {
        public UIGrid m_gdItem;
        public MailRewardItemView m_T_Item;

        public void SetInfo(List<GameResData> gameResDataList)
        {
            Util.TransformUtil.ClearChildren(m_gdItem.transform, true);
            List<GameResData> itemList = gameResDataList.FindAll(g => g.eGameResType != EGameResType.RES);
            for (int i = 0, count = itemList.Count; i < count; i++)
            {
                GameObject go = NGUITools.AddChild(m_gdItem.gameObject, m_T_Item.gameObject);
                go.SetActive(true);
                go.GetComponent<MailRewardItemView>().SetTempletValue(itemList[i]);
            }
            m_T_Item.gameObject.SetActive(false);
            m_gdItem.Reposition();
            gameObject.SetActive(itemList.Count > 0);
        }
    }
}
