/*
 * Shows one VIP level's privileges: the title is localized text formatted with the level number,
 * and the content is the localized text for desID.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using GameBase;
using GameBase.Language;

namespace Zenlavio.RechargeShop.View
{
    //vip特权
    public class VIPPrivilegeView : MonoBehaviour
    {
        public UILabel title;
        public UILabel content;       
        public void SetInfo(uint desID, uint vipLevel)
        {
			title.text = Language.GetLanguageById(10610005,vipLevel);
			content.text = Language.GetLanguageById(desID);
		}
    }
}
