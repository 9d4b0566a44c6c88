/*
 * Fills the boss panel from a chapter-step row and its map row, and starts the boss battle on that
 * map.
 */
using UnityEngine;
using Zenlavio.Hero;
using Zenlavio.Map.Model;
using Zenlavio.Protocol;
using Zenlavio.SearchDragonGetGold.Model;
using GameBase.Language;

namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchGragonBossView : MonoBehaviour
    {
        public UITexture bossTexture;
        public UILabel chat;
        public UILabel bossName;
        public UILabel fight;
        public UILabel back;

        public UILabel fightRes;
        public UISprite resIcon;
        public UILabel resCount;

        private MapData mi;

        public void Init(XunLongData xunLongData)
        {
            if (null == xunLongData)
            {
                // Null data leaves the panel untouched and mi unchanged.
                return;
            }
            // The portrait is the same fixed body for every chapter.
            bossTexture.material = HeroUtil.LoadHeroBodyMat("body_menghuo");
            back.text = Language.GetLanguageById(10140023);
            fight.text = Language.GetLanguageById(14900015);

            mi = MapData.GetMapData(xunLongData.mapId);
            // Without a map row, the name and story keep their old text and mi is null, so
            // FightHandler does nothing.
            if (null == mi) { return; }            
            
            bossName.text = Language.GetLanguageById(mi.bossNameUIWord);
            chat.text = (Language.GetLanguageById(xunLongData.bossSoryWordId));
        }

        public void FightHandler()
        {
            if (null != mi)
            {
                // Fights with the proxy's My on the map taken from the row set in Init.
                SearchDragonGetGoldProxy.instance.BossBattle(SearchDragonGetGoldProxy.instance.My, null, false,mi.mapID);
            }
        }
    }

}
