/*
 * Sets the title to localized text formatted with the VIP level, and the content to the localized
 * text for desID.
 */
using UnityEngine;
using GameBase;
using GameBase.Language;

namespace Zenlavio.RechargeShop.View
{
    public class VIPPrivilgeView : MonoBehaviour
    {
        public UILabel title;
        public UILabel content;
        public void SetInfo(uint desID,uint vipLevel)
        {			
			title.text = Language.GetLanguageById(10610005,vipLevel);
			content.text = Language.GetLanguageById(desID);
		}
    }
}
