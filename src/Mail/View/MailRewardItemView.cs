/*
 * Shows one reward entry: an icon and atlas resolved by GameResUtil, the count as a bare number,
 * and, for item-type rewards, a badge sprite chosen from the item's EItemType. Only Chip,
 * Stuff_equip and HeroSoul turn the badge on; other item types hide it.
 */
using UnityEngine;
using Zenlavio.Game            ;
using Zenlavio.Game.Model      ;
using Zenlavio.Item.Model      ;
using Zenlavio.UI              ;
using Zenlavio.Util            ;
using Zenlavio.Protocol        ;

namespace Zenlavio.Mail.View
{
    public class MailRewardItemView : MonoBehaviour
    {
        public UISprite     m_spItemIcon          ;
        public UILabel      m_lbItemCount         ;
        public UISprite     m_spIsChip            ;

        public void SetTempletValue(GameResData grdata)
        {
            GameResData       grDataGRView        = grdata ;

            m_spItemIcon.atlas                      = GameResUtil.GetGameResAtlas( grDataGRView   , false);
            m_spItemIcon.spriteName                 = GameResUtil.GetGameResIcon ( grDataGRView   , false);

            // The count has no prefix here, unlike the money view's "x" prefix.
            m_lbItemCount.text                      = grDataGRView.count.ToString();

            // For non-item resources the badge's active state is not touched, so it keeps whatever
            // state the prefab or an earlier call left it in.
            if (grDataGRView.eGameResType == EGameResType.ITEM)
            {
                
                // The subId must resolve to an ItemData entry, because itemType is read from the
                // result directly.
                var itemdata = ItemData.GetItemData(grdata.subId);
                EItemType itemtype = itemdata.itemType;
                // The three badge cases differ only in the sprite name taken from UIUtil; each one
                // also activates the badge.
                switch (itemtype)
                {
                    case EItemType.Chip:
                        m_spIsChip.spriteName = UIUtil.GetChipSpriteName();
                        m_spIsChip.gameObject.SetActive(true);
                        break;
                    case EItemType.Stuff_equip:
                        m_spIsChip.spriteName = UIUtil.GetStuffEquipSpriteName();
                        m_spIsChip.gameObject.SetActive(true);
                        break;
                    case EItemType.HeroSoul:
                        m_spIsChip.spriteName = UIUtil.GetSoulSpriteName();
                        m_spIsChip.gameObject.SetActive(true);
                        break;
                    default:
                        m_spIsChip.gameObject.SetActive(false);
                        break;
                }
            }
           
        }
    }
}
