/*
 * Shows one gift reward in a resource view created under iconRoot, with an optional double marker.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using UnityEngine;

namespace Zenlavio.RechargeShop.View
{
    public class GiftTemplateView : MonoBehaviour
    {

        public UISprite doubleIconSprite;
        public UILabel doubleLabel;
        public Transform iconRoot;
        private GameResBigView resBigView;
        public void SetInfo(GameResData data, bool isDouble)
        {

            // The resource view is built on the first call and reused afterwards, so later calls
            // only swap the displayed data and keep the name, collider and drop settings made
            // here.
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
                resBigView.isShowName = true;
                resBigView.isEnabledCollider = true;
                resBigView.isShowResDrop = true;
            }
            resBigView.GameResData = data;

            // Both double widgets are switched together, so they either both show or both hide.
            if (isDouble)
            {
                doubleIconSprite.gameObject.SetActive(true);
                doubleLabel.gameObject.SetActive(true);
                doubleLabel.text = Language.GetLanguageById(10610017u);
            }
            else
            {
                doubleIconSprite.gameObject.SetActive(false);
                doubleLabel.gameObject.SetActive(false);
            }
        }
    }
}
