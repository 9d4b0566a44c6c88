/*
 * Shows one required resource for hero strengthening: its icon, an owned-versus-needed count, and
 * a soul frame for hero-soul items. SetInfo resets the view and stores the data. It then works out
 * ownCount by resource type from the item, hero or equipment proxy, and picks one of two language
 * strings depending on whether the need is met. IsEnough and OpenMap use the resData and ownCount
 * that SetInfo stored, so SetInfo must be called first.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Tips.View;
using GameBase.Language;
using Zenlavio.ResSystemTips;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;

namespace Zenlavio.Hero.View
{
    public class HeroStrengthenResView : MonoBehaviour
    {
        public UILabel resCount;
        public UISprite resIcon;
        public GameObject soulFrame;
        public GameResData resData;

        private uint ownCount;

        public void SetInfo(GameResData data)
        {
            soulFrame.gameObject.SetActive(false);

            resData = data;
            resIcon.atlas = GameResUtil.GetGameResAtlas(resData, false);
            resIcon.spriteName = GameResUtil.GetGameResIcon(resData, false);
            // NULL, RES and SKILL leave this at zero, so for those types any required count above
            // zero shows as short.
            ownCount = 0;
            resCount.color = new Color(1, 1, 1, 1);

            switch (resData.eGameResType)
            {
                case EGameResType.NULL:
                    break;
                case EGameResType.RES:
                    break;
                case EGameResType.ITEM:
                    var item = ItemProxy.instance.GetItemInfo(resData.subId);
                    ownCount = item != null ? item.m_uiCount : 0;

                    //special for soul
                    if (ItemData.GetItemData(resData.subId).itemType == EItemType.HeroSoul)
                    {
                        soulFrame.gameObject.SetActive(true);
                    }

                    break;
                case EGameResType.HERO:
                    var hero = HeroProxy.instance.GetHero(resData.subId);
                    if (hero != null)
                    {
                        // Owning the hero counts as one, so a requirement of 2 for a hero type can
                        // never be met.
                        ownCount = 1;
                    }
                    break;
                case EGameResType.SKILL:
                    break;
                case EGameResType.EQUIP:
                    ownCount = EquipNewProxy.instance.GetEquipCountByType(resData.subId);
                    break;
            }

            // Example: owning 3 with 5 needed takes string 10100538, while owning 5 with 5 needed
            // takes 10100537.
            if (ownCount < resData.count)
            {
                resCount.text = Language.GetLanguageById(10100538, ownCount,resData.count);
            }
            else
            {
                resCount.text = Language.GetLanguageById(10100537, ownCount, resData.count);
            }

        }

        public bool IsEnough()
        {
            if (ownCount >= resData.count)
                return true; //enough

            // When the resource is short, the lack tip opens before false is returned, so callers
            // don't show it themselves.
            ResSystemTips.ResSystemTips.ShowResTips(resData, ResTipsType.Lack, null); 
            return false;
        }

        public void OpenMap()
        {
            ResSystemTips.ResSystemTips.ShowResTips(resData, ResTipsType.Lack, null); 
        }
    }
}
