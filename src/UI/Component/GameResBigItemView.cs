/*
 * Decorates an item icon with a chip mark for hero-soul and chip items, a debris overlay for
 * treasure items, and a crit text. Both sprites start hidden on each call, so a reused icon drops
 * its old marks. Item data is looked up only when debrisSprite is assigned.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public class GameResBigItemView : MonoBehaviour
    {
        /// <summary>
        /// 暴击类型文字
        /// </summary>
        public UILabel critLabel;

        public UISprite debrisSprite;

        public UISprite chipSprite;

        public void SetInfo(GameResData _gameResData)
        {
			if (chipSprite) {
				chipSprite.gameObject.SetActive(false);
			}
			if (debrisSprite != null) {
				debrisSprite.gameObject.SetActive(false);
				ItemData itemdata = ItemData.GetItemData(_gameResData.subId);
				if (itemdata != null) {
					chipSprite.gameObject.SetActive (itemdata.itemType == EItemType.HeroSoul || itemdata.itemType == EItemType.Chip);
					if (itemdata.itemType == EItemType.Treasure) {
						// Treasure items get the debris overlay from an atlas picked for this
						// resource, using the item's iconlayer sprite and centered on the icon.
						debrisSprite.gameObject.SetActive (itemdata.itemType == EItemType.Treasure);
						debrisSprite.atlas = GameResUtil.GetGameResDebrisAtlas (_gameResData);
						debrisSprite.spriteName = itemdata.iconlayer;
						debrisSprite.transform.localPosition = Vector3.zero;
					}
				}
			}
            if (critLabel)
            {
                if (_gameResData.critMark != null)
                {
                    critLabel.text = _gameResData.critMark;
                }
                else
                {
                    critLabel.text = string.Empty;
                }
                // The crit text is filled in, but this method keeps the label hidden.
                critLabel.gameObject.SetActive(false);
            }
        }
    }
}
