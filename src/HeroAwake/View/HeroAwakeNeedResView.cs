/*
 * Shows one awakening requirement: a hero icon and a label comparing the player's strengthen level
 * of that hero with the required level carried in count. SetInfo copies the incoming data into
 * resData and reuses one icon view under resIconRoot. It then picks either a gray icon with the
 * mask hidden or a normal icon with the mask shown.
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

    public class HeroAwakeNeedResView : MonoBehaviour
    {
        public UILabel resName;

        public Transform resIconRoot;

        /// <summary>
        /// SetInfo copies the three fields into this instance instead of keeping the caller's
        /// object, so later edits to the argument do not reach the icon view.
        /// </summary>
        public GameResData resData = new GameResData();

        private uint ownStrengLevel;

        private GameResBigView bigView;

        public UISprite mask;

        public void SetInfo(GameResData data)
        {
            resData.count = data.count;
            resData.eGameResType = data.eGameResType;
            resData.subId = data.subId;

            HeroInfo hero = HeroProxy.instance.GetHero(resData.subId);
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(this.resIconRoot, true);
            }
            bigView.GameResData = resData;

            if (resData.eGameResType == EGameResType.HERO)
            {
                if (hero == null)
                {
                    ownStrengLevel = 0;
                }
                else
                {
                    ownStrengLevel = hero.StrengthenLevel;
                }
            }

            HeroData h = HeroData.GetHeroData(resData.subId);
            // Example: a required level of 5 with an owned level of 3 takes the shortfall branch,
            // while an owned level of 5 or more takes the normal branch.
            if (ownStrengLevel < data.count)
            {//材料不够
                bigView.SetGray();

                mask.gameObject.SetActive(false);

                resName.text = Language.GetLanguageById(17850007, h != null ? h.NameWithColor : string.Empty,
                ownStrengLevel, ownStrengLevel, resData.count);
            }
            else
            {
                bigView.SetNormal();

                mask.gameObject.SetActive(true);

                resName.text = Language.GetLanguageById(17850005, h != null ? h.NameWithColor : string.Empty,
                    ownStrengLevel, ownStrengLevel, resData.count);
            }
        }
    }
}
