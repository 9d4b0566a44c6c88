/*
 * Draws one entry of the awakening list: the awakened hero's icon and name, a progress label and a
 * red dot. SetInfo reads HeroAwakeData for the id and counts how many required heroes the player
 * owns at or above their strengthen limit. The item restriction check from ItemUtil then decides
 * whether the label shows progress, completion or the restriction's own message.
 */
namespace Zenlavio.HeroAwake.View{
    using UnityEngine;

using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Hero.Model;
using Zenlavio.HeroAwake.Model;
using Zenlavio.HeroAwake;
using Zenlavio.Item;

    public class HeroAwakeTemplate : MonoBehaviour
    {
        public Transform heroIconRoot;

        public UILabel progressDesc;

        public UILabel heroName;

        public uint id;

        private GameResBigView bigView;

        public UISprite redPoint;

        public void SetInfo(uint ID,bool isDone)
        {
            id = ID;
            HeroAwakeData data = HeroAwakeData.GetHeroAwakeData(ID);
            GameResData gResData = new GameResData();
            gResData.eGameResType = EGameResType.HERO;
            gResData.subId = data.awakeHeroID;

            bigView = GameResUtil.GetBaseResBigView(this.heroIconRoot, true);
            bigView.Scale = 75f;
            bigView.GameResData = gResData;

            heroName.text = HeroData.GetHeroData(data.awakeHeroID).NameWithColor;

            int length = 0;
            if (data != null && data.heroStrengLimitList != null)
            {
                length = data.heroStrengLimitList.Count;
            }

            // Unowned heroes count as unmet; for example, three conditions with two owned heroes
            // at their limits give count 2 and length 3.
            int count = 0;
            for (int i = 0; i < length; i++)
            {
                HeroStrengLimit hsl = data.heroStrengLimitList[i];
                HeroInfo hc = HeroProxy.instance.GetHero(hsl.heroID);

                if (hc != null)
                {
                    if (hc.StrengthenLevel >= hsl.strengLimit)
                    {
                        count++;
                    }
                }
            }

            bool isItemRestricMatch = false;
            string noMatchDesc = string.Empty;
            ItemUtil.CheckItemRestric(data.restrictDic, out isItemRestricMatch, out noMatchDesc);

            // A failed restriction replaces the label with noMatchDesc even when isDone is true.
            if (isItemRestricMatch)
            {
                if (isDone)
                {
                    progressDesc.text = Language.GetLanguageById(17850006);
                }
                else
                {
                    progressDesc.text = Language.GetLanguageById(17850002, count, length);
                }
            }
            else
            {
                progressDesc.text = noMatchDesc;
            }

            if (isDone)
            {
                redPoint.gameObject.SetActive(false);
            }
            else
            {
                // The dot appears only when the entry is not done and every condition is met, and
                // the restriction result does not affect it; an empty list gives 0 == 0, which
                // shows the dot.
                redPoint.gameObject.SetActive(count == length ? true : false);
            }

        }

    }
}
