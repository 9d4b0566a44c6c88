/*
 * Shows where to obtain the recommended upgrade of an equip. Assigning Equip runs SetInfo, which
 * looks up the upgrade data through equipUp, builds an equipment resource from newEquipID and
 * passes it, with its access-way data, to the recommended view.
 */
using UnityEngine;
using Zenlavio.EquipNew.Model;
using Zenlavio.Item.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Item.View;
using Zenlavio.Game;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.AccessWay.View;
using Zenlavio.AccessWay.Model;
using Zenlavio.EquipNew.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Equip.View;
using GameBase;
using Language = GameBase.Language;


namespace Zenlavio.EquipNew.View
{
    public class EquipNewRecommendedView : AbstractEquipNewView
    {
        public AccessWayView recommended;


        public override EquipNewInfo Equip
        {
            set
            {
                _equip = value;
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        public override void OpenUI(EquipNewInfo equip, HeroInfo _hero)
        {
            // Equip is set first, so SetInfo runs before the hero is stored; SetInfo does not read
            // the hero.
            this.Equip = equip;
            this.hero = _hero;
        }

        public void SetInfo()
        {
            EquipNewData data = EquipNewData.GetEquipNewData(_equip.Data.equipUp);
            // With no upgrade data, the view keeps whatever it showed before.
            if (data == null) return;
            GameResData newEquip = new GameResData();
            newEquip.eGameResType = EGameResType.EQUIP;
            newEquip.subId = data.newEquipID;
            var e = AccessWayData.GetAccessWayData(newEquip.subId, newEquip.eGameResType);
            recommended.SetDataInstantly(newEquip, e);
            recommended.title = Language.Language.GetLanguageById(136000001);
            recommended.grbvLocalPosition = new Vector3(-152, 154, 0);		

        }
    }
}
