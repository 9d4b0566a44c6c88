/*
 * Shows a hero as a resource icon with its name under infoRoot. One overload takes a battle hero
 * and checks its template id against the HeroData table. The other takes an id and looks up an
 * owned hero through HeroProxy. In both, the quality sprite is shown only when the lookup
 * succeeds, and ClearData empties infoRoot so the slot can be reused.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Arena.View
{
    public class ArenaHeroView : MonoBehaviour
    {
        public UISprite spriteQuality;

        public Transform infoRoot;

        public void SetData(Zenlavio.Protocol.ClientBattleHero hero)
        {
            // If the template id has no HeroData row, the quality sprite is hidden and no icon is
            // built.
            HeroData data = HeroData.GetHeroData(hero.templateId);
            spriteQuality.gameObject.SetActive(data != null);
            if (data != null)
            {
                GameResData gameResData = new GameResData();
                // The icon is a HERO resource with a count of 1 and the template id as its sub id.
                gameResData.subId = (uint)hero.templateId;
                gameResData.count = 1;
                gameResData.eGameResType = EGameResType.HERO;
                GameResBigView gameResView = GameResUtil.GetBaseResBigView(infoRoot, true);
                gameResView.IsShowDetail = true;
                gameResView.isShowName = true;
                gameResView.GameResData = gameResData;
                // The name font size is set after GameResData is assigned.
                gameResView.nameLabel.fontSize = 22;
            }
        }
        public void SetData(uint tempId)
        {
            // Only heroes that HeroProxy returns for this id get an icon. For an unknown id, the
            // quality sprite is hidden.
            Zenlavio.Hero.Model.HeroInfo info = HeroProxy.instance.GetHero(tempId);
            spriteQuality.gameObject.SetActive(info != null);
            if (info != null)
            {
                GameResData gameResData = new GameResData();
                gameResData.subId = tempId;
                gameResData.count = 1;
                gameResData.eGameResType = EGameResType.HERO;
                GameResBigView gameResView = GameResUtil.GetBaseResBigView(infoRoot, true);
                gameResView.IsShowDetail = true;
                gameResView.isShowName = true;
                gameResView.GameResData = gameResData;
                gameResView.nameLabel.fontSize = 22;
            }
        }

        /// <summary>
        /// Removes the icon views that SetData placed under infoRoot.
        /// </summary>
        public void ClearData()
        {
            TransformUtil.ClearChildren(infoRoot, true);
        }
    }
}
