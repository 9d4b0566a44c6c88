/*
 * Previews a piece of equipment with one row per fate entry. Setting EquipNewData to a non-null
 * value runs SetInfo. SetInfo draws the icon, name, description and title, then rebuilds the rows
 * from an inactive template kept inside the grid. Clicking a row opens the access-way view for
 * that row's hero.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using GameBase;
using GameBase.Language;
using Zenlavio.EquipNew.Model;
using System.Collections.Generic;
using Zenlavio.Lottery.View;
using Zenlavio.Hero.Model;
using Zenlavio.AccessWay.Model;
using Zenlavio.AccessWay.View;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Item.Model;

namespace Zenlavio.Recycle.View
{
    public class EquipNewFatePreviewView : MonoBehaviour
    {
        public UILabel equipName;
        public UILabel equipDesc;
        public UILabel title;

        public UIScrollView scrollView;
        public UIGrid grid;

        public ChemistryDetailButton chemistryDetailButtonPrefab;

        private EquipNewData _equipNewData;

        private GameResBigView resView;
        public Transform iconRoot;

        public EquipNewData EquipNewData
        {
            set
            {
                // A null value is stored, but nothing is redrawn, so the old content stays.
                this._equipNewData = value;
                if (value != null)
                {
                    SetInfo();
                }
            }
        }

        public void SetInfo()
        {
            GameResData equipGameResData = new GameResData();
            equipGameResData.eGameResType = EGameResType.EQUIP;
            equipGameResData.subId = _equipNewData.newEquipID;
            equipGameResData.count = 1;

            // The icon view is created once and reused.
            if (null == resView)
            {
                resView = GameResUtil.GetBaseResBigView(iconRoot);
            }
            resView.GameResData = equipGameResData;

            equipName.text = Language.GetLanguageById(_equipNewData.equipName);
            equipName.color = GameUtil.GetColorByQuality(_equipNewData.quality);
            equipDesc.text = Language.GetLanguageById(_equipNewData.equipDes);
            title.text = Language.GetLanguageById(139000104);

            // Old rows are removed first, so each SetInfo call rebuilds the grid.
            for (int c = grid.transform.childCount - 1; c >= 0; c--)
            {
                Transform child = grid.transform.GetChild(c);
                if (child != chemistryDetailButtonPrefab.transform)
                {
                    // Detaching first matters because Destroy only takes effect at the end of the
                    // frame, and the old rows would otherwise still be laid out by the Reposition
                    // below.
                    child.parent = null;
                    Destroy(child.gameObject);
                }
            }
            // The template is switched on only while copying so the copies come out active, then
            // switched off so it is not shown.
            chemistryDetailButtonPrefab.gameObject.SetActive(true);
            List<EquipFateData> fateList = new List<EquipFateData>(this._equipNewData.equipFateArray);
            for (int i = 0, len = fateList.Count; i < len; i++)
            {
                GameObject item = NGUITools.AddChild(grid.gameObject, chemistryDetailButtonPrefab.gameObject);
                ChemistryDetailButton chemistryDetailButton = item.GetComponent<ChemistryDetailButton>();
                // Fate and hero records are looked up by the ids in each entry and handed to the
                // row.
                FateData fateData = FateData.GetFateData(fateList[i].fateID);
                HeroData heroData = HeroData.GetHeroData(fateList[i].heroID);
                chemistryDetailButton.SetData(fateData, heroData);
            }
            chemistryDetailButtonPrefab.gameObject.SetActive(false);

            grid.Reposition();
            scrollView.ResetPosition();
        }

        public void ClickChemistryDetailButton(ChemistryDetailButton chemistryDetailButton)
        {
            GameResData gameResData = new GameResData();
            FateData fateData = chemistryDetailButton.FateData;
            if (fateData.fateType == EFateType.EquipFateType)
            {
                gameResData.eGameResType = EGameResType.HERO;
                gameResData.subId = chemistryDetailButton.HeroData.id;
                gameResData.count = 0;
            }
            AccessWayData accessWayData = AccessWayData.GetAccessWayData(gameResData.subId, gameResData.eGameResType);

            AccessWayView chemistryResView = UIMgr.instance.Open<AccessWayView>(AccessWayView.PrefabPath);
            chemistryResView.SetData(gameResData, accessWayData);
            chemistryResView.title = Language.GetLanguageById(136000001);
        }


    }
}
