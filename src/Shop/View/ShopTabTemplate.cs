/*
 * Shows one shop tab: SetData stores the ShopInfo, sets the localized shop name and updates the
 * reminder marker, which RefreshReminder can redo later from ShowReminder.
 */
using GameBase.Language;
using Zenlavio.Shop.Model;
using Zenlavio.UI.Component;
using UnityEngine;

namespace Zenlavio.Shop.View
{
    /// <summary>
    /// 商店标签
    /// </summary>
    public class ShopTabTemplate : MonoBehaviour
    {
        public UILabel titleLabel;
        public GameObject reminderSprite;

        private ShopInfo _info;

        public ShopInfo Info
        {
            get { return _info; }
        }

        public void SetData(ShopInfo info)
        {
            _info = info;
            titleLabel.text = Language.GetLanguageById(info.data.shopNameUIWordsID);
            RefreshReminder();
        }

        /// <summary>
        /// Reads the stored info, so SetData must run first.
        /// </summary>
        internal void RefreshReminder()
        {
            reminderSprite.SetActive(_info.ShowReminder);
        }
    }
}
