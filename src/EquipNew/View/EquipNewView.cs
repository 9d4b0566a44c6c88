/*
 * Detail panel for one piece of equipment worn by a hero. It shows the name with strengthen level,
 * strengthen and refine stat lines, suit pieces with their tier bonuses, refine skills and a large
 * icon, plus unequip, replace and recycle actions. OpenUI must run first: it opens the embedded
 * strengthen/refine view, registers the two label pairs and stores the hero. Only then does the
 * Equip setter call SetInfo to fill every section. While the panel lives it listens to
 * EquipNewProxy level-change events and redraws only the sections touched by the changed item.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.Controller;
using Zenlavio.Recycle.View;
using Zenlavio.Game.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using GameBase.Language;


namespace Zenlavio.EquipNew.View
{
    public class EquipNewView : MonoBehaviour
    {
        /// <summary>
        /// 预置路径
        /// </summary>
        public static string PrefabPath = "ui/equipnew/equip_new_view";
        public Transform equipIconRoot;
        public UILabel equipName;
        private GameResBigView resBigView;
        public UILabel strengLevelTitle;

        public UILabel strengPropertyTitle1;
        public UILabel strengPropertyTitle2;
        public UILabel refineTitle;
        public UILabel refineProperty_1;
        public UILabel refineProperty_2;
        public UILabel suitTitle;
        public List<EquipNewSuitTemplate> suitList;
        public UILabel suitTitle_2;
        public UILabel suitTitle_4;
        public UILabel suitTitle_6;
        public UILabel btnUnfixLabel;
        public UILabel btnReplaceLabel;
        public UILabel btnRecycleLable;
        public UIButton btnClose;
        public UISprite replaceReminder;

        public GameObject suitBG;
        // 全装备丹药被动
        public UILabel refineSkillTitle;
        public UIScrollView refineSkillScrollView;
        public UITable refineSkillTable;
        public UILabel refineSkillDesc;
        public GameObject refineSkillGo;
        public GameObject suitGo;

        public GameObject component;
        /// <summary>
        /// 按钮的总节点，按钮共用一个层级
        /// </summary>
        public GameObject btnGrid;
        public EquipNewStrengthenRefineView equipControlView;
        public GameObject core;

        /// <summary>
        /// 丹药
        /// </summary>
        private List<UILabel> refineLabelList = new List<UILabel>();
        /// <summary>
        /// 强化
        /// </summary>
        private List<UILabel> stringLableList = new List<UILabel>();

        /// <summary>
        /// The property is write-only. Storing null just clears the item, while any other value
        /// redraws the whole panel through SetInfo, so _hero must already be set.
        /// </summary>
        public Zenlavio.EquipNew.Model.EquipNewInfo Equip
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

        private Zenlavio.EquipNew.Model.EquipNewInfo _equip;

        private HeroInfo _hero;
        private EquipNewEffectManager effectManager;
        
        public void OpenUI(HeroInfo hero, Zenlavio.EquipNew.Model.EquipNewInfo equip)
        {
            equipControlView.OpenUI(equip, hero, 0);
            refineProperty_1.text = string.Empty;
            refineProperty_2.text = string.Empty;
            refineLabelList.Add(refineProperty_1);
            refineLabelList.Add(refineProperty_2);

            strengPropertyTitle1.text = string.Empty;
            strengPropertyTitle2.text = string.Empty;
            stringLableList.Add(strengPropertyTitle1);
            stringLableList.Add(strengPropertyTitle2);

            // _hero is stored before Equip because the setter's SetInfo reads it in SuitInfo
            // through GetHeroEquipNew.
            _hero = hero;
            Equip = equip;
        }

        void Start()
        {
            btnClose.gameObject.SetActive(false);
            btnUnfixLabel.text = Language.GetLanguageById(10410008);
            btnReplaceLabel.text = Language.GetLanguageById(10410009);
            btnRecycleLable.text = Language.GetLanguageById(10140033);
        }
       
        public void SetInfo()
        {
            // The action-button grid is hidden for items whose data reports IsNew. The replace
            // reminder shows when IsHavePerfect is true for this part and item.
            btnGrid.SetActive(!_equip.Data.IsNew);
            replaceReminder.gameObject.SetActive(EquipNewUtil.IsHavePerfect(_equip.Data.partType, _equip));
            BaseInfo();
            StrengthenInfo();
            RefineInfo();
            SuitInfo();
            EquipNewRefineSkillInfo();
            LoadGameResBigView();
        }

        /// <summary>
        /// 丹药
        /// </summary>
        private void RefineInfo()
        {
            // Labels are blanked first so lines from a previously shown item do not linger when
            // the new item has fewer stats.
            for (int itr = 0, max = refineLabelList.Count; itr < max; itr++)
            {
                refineLabelList[itr].text = string.Empty;
            }
            // The title shows the current refine level against the item's own refineLim, formatted
            // by the language entry.
            refineTitle.text = Language.GetLanguageById(10410002, Language.GetLanguageById(10410003), _equip.EquipRefine, _equip.Data.refineLim);

            List<string> resAdd, resPercent;
            var lis1 = _equip.ProperRefineAdd.GetPropertiesNotZero();
            var lis2 = _equip.Data.refineAddValue.GetPropertiesNotZero();
            var lis3 = _equip.ProperRefinePercent.GetPropertiesNotZero();
            var lis4 = _equip.Data.refineAddPercent.GetPropertiesNotZero();
            // Arguments go in this order: current add, current percent, per-level add, per-level
            // percent. The two outputs are parallel lists with one entry per stat line, read at
            // the same index below.
            UIUtil.GetPropertyValue(lis1
                      , lis3
                      , lis2
                      , lis4
                      , out resAdd, out resPercent);
            // Lines beyond the label count are dropped; for example, three stats with two labels
            // show only the first two.
            for (int itr = 0, max = resAdd.Count; itr < max; itr++)
            {
                if (itr < refineLabelList.Count)
                    refineLabelList[itr].text = Language.GetLanguageById(10410035, resAdd[itr], resPercent[itr]);
            }
        }

        /// <summary>
        /// 强化
        /// </summary>
        private void StrengthenInfo()
        {
            for (int itr = 0, max = stringLableList.Count; itr < max; itr++)
            {
                stringLableList[itr].text = string.Empty;
            }
            // Unlike refine, the strengthen cap comes from EquipNewStrengLimit rather than from
            // the item's data.
            strengLevelTitle.text = string.Format(Language.GetLanguageById(10410002), Language.GetLanguageById(10410001), _equip.EquipStrengthenLevel, EquipNewUtil.EquipNewStrengLimit());


            List<string> resAdd, resPercent;
            var lis1 = _equip.ProperStrengAdd.GetPropertiesNotZero();
            
            Dictionary<EPropertyType, float> dict = _equip.Data.strengAddValue.GetPropertiesNotZero();

            var lis3 = _equip.ProperStrengPercent.GetPropertiesNotZero();
            var lis4 = _equip.Data.strengAddPercent.GetPropertiesNotZero();
            // The argument order is the same as in RefineInfo: current add, current percent,
            // per-level add, per-level percent.
            UIUtil.GetPropertyValue(lis1
                      , lis3
                      , dict
                      , lis4
                      , out resAdd, out resPercent);

            for (int itr = 0, max = resAdd.Count; itr < max; itr++)
            {
                if (itr < stringLableList.Count)
                    stringLableList[itr].text = Language.GetLanguageById(10410042, resAdd[itr], resPercent[itr]);
            }
        }

        /// <summary>
        /// 装备名称等级根据品质调整颜色
        /// </summary>
        private void BaseInfo()
        {
            // The name carries the strengthen level. For example, level 5 appends " +5", so the
            // level-change handler calls this again.
            equipName.text = Language.GetLanguageById(_equip.Data.equipName) + " +" + _equip.EquipStrengthenLevel;
            equipName.color = GameUtil.GetColorByQuality(_equip.Data.quality);
        }

        private void LoadGameResBigView()
        {
            if (resBigView == null)
            {
                // The icon view is created once under equipIconRoot. Later calls only rebind its
                // data, which lets the level-change handlers use this method to refresh the icon.
                resBigView = GameResUtil.GetBaseResBigView(equipIconRoot, true);
                resBigView.IsShowDetail = true;
                resBigView.equipNewRes.isSwitch = true;
            }

            // Each call builds fresh data: one EQUIP with this item's config id and guid. equip is
            // assigned before GameResData.
            RecycleResData resData = new RecycleResData();
            resData.count = 1;
            resData.eGameResType = EGameResType.EQUIP;
            resData.subId = _equip.Data.newEquipID;
            resData.guid = _equip.Guid;
            resBigView.equip = _equip;
            resBigView.GameResData = resData;
        }

        /// <summary>
        /// 显示装备套装信息
        /// </summary>
        private void SuitInfo()
        {
            // suitGo stays hidden unless a suit record exists for the item's suitID.
            suitGo.gameObject.SetActive(false);
            EquipNewSuitData equipNewSuitData = EquipNewSuitData.GetEquipNewSuitDataDic(_equip.Data.suitID);
            // With no suit record, all four titles are cleared, and the background and every suit
            // entry are hidden.
            if (equipNewSuitData == null)
            {
                suitTitle.text = string.Empty;
                suitTitle_2.text = string.Empty;
                suitTitle_4.text = string.Empty;
                suitTitle_6.text = string.Empty;
                suitBG.gameObject.SetActive(false);
                for(int itr=0,max=suitList.Count; itr<max; itr++)
                {
                    suitList[itr].gameObject.SetActive(false);
                }
                return;
            }

            suitGo.gameObject.SetActive(true);
            suitTitle.text = Language.GetLanguageById(10410004) + Language.GetLanguageById(equipNewSuitData.suitName);
            suitTitle.color = GameUtil.GetColorByQuality(equipNewSuitData.quality);

            uint haveNum = 0;
            int itr2, max2;
            EquipNewData equipNewData;
            EquipNewInfo hadEquip;
            // There is one entry per suitList slot, each reading suitArr at the same index, so
            // suitArr must hold at least suitList.Count ids. Each entry shows the piece's config,
            // and then the hero's own piece when GetHeroEquipNew finds one.
            for (itr2 = 0, max2 = suitList.Count; itr2 < max2; itr2++)
            {
              
                equipNewData = EquipNewData.GetEquipNewData(equipNewSuitData.suitArr[itr2]);
                suitList[itr2].gameObject.SetActive(true);
                suitList[itr2].Init(equipNewData);
                hadEquip = EquipNewUtil.GetHeroEquipNew(_hero, equipNewSuitData.suitArr[itr2]);

                if (hadEquip != null)
                {
                    suitList[itr2].SetInfo(hadEquip);
                    // haveNum counts owned pieces, capped by the viewed item's quality: Green
                    // stops at 2, Blue at 3, and other qualities have no cap. For example, a Green
                    // item with four suit pieces owned leaves haveNum at 2.
                    if (_equip.Data.quality == EQuality.Green)
                    {
                        if (haveNum >= 2)
                        {
                            continue;
                        }
                    }
                    else if (_equip.Data.quality == EQuality.Blue)
                    {
                        if (haveNum >= 3)
                        {
                            continue;
                        }
                    }
                    haveNum++;
                }
            }
            // Tier bonuses come from the add and percent lists at the same index: index 0 feeds
            // suitTitle_2, index 1 suitTitle_4 and index 2 suitTitle_6. A missing list or index
            // yields an empty dictionary, so GetSuitDetail receives empty input instead of the
            // code indexing past the end.
            Dictionary<EPropertyType, float> dict_1;
            if (equipNewSuitData._suitAddPropertyData != null && equipNewSuitData._suitAddPropertyData.Count > 0)
                dict_1 = equipNewSuitData._suitAddPropertyData[0].GetPropertiesNotZero();
            else dict_1 = new Dictionary<EPropertyType, float>();
            Dictionary<EPropertyType, float> dict_2;
            if (equipNewSuitData._suitPercentPropertyData != null && equipNewSuitData._suitPercentPropertyData.Count > 0)
                dict_2 = equipNewSuitData._suitPercentPropertyData[0].GetPropertiesNotZero();
            else dict_2 = new Dictionary<EPropertyType, float>();

            Dictionary<EPropertyType, float> dict_3;
            if (equipNewSuitData._suitAddPropertyData != null && equipNewSuitData._suitAddPropertyData.Count > 1)
                dict_3 = equipNewSuitData._suitAddPropertyData[1].GetPropertiesNotZero();
            else dict_3 = new Dictionary<EPropertyType, float>();
            Dictionary<EPropertyType, float> dict_4;
            if (equipNewSuitData._suitPercentPropertyData != null && equipNewSuitData._suitPercentPropertyData.Count > 1)
                dict_4 = equipNewSuitData._suitPercentPropertyData[1].GetPropertiesNotZero();
            else dict_4 = new Dictionary<EPropertyType, float>();

            
            Dictionary<EPropertyType, float> dict_5;
            if (equipNewSuitData._suitAddPropertyData != null && equipNewSuitData._suitAddPropertyData.Count >2)
                dict_5 = equipNewSuitData._suitAddPropertyData[2].GetPropertiesNotZero();
            else dict_5 = new Dictionary<EPropertyType, float>();
            Dictionary<EPropertyType, float> dict_6;
            if (equipNewSuitData._suitPercentPropertyData != null && equipNewSuitData._suitPercentPropertyData.Count >2)
                dict_6 = equipNewSuitData._suitPercentPropertyData[2].GetPropertiesNotZero();
            else dict_6 = new Dictionary<EPropertyType, float>();
            string str2 = UIUtil.GetSuitDetail(dict_1, dict_2);
            string str4 = UIUtil.GetSuitDetail(dict_3, dict_4);
            string str6 = UIUtil.GetSuitDetail(dict_5, dict_6);
            // Colours are reset to white on every call, since these labels are reused across
            // items.
            suitTitle_2.color = new Color(1.0f,1.0f,1.0f, 1.0f);
            suitTitle_4.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            suitTitle_6.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            // Every non-empty tier is first written in the 10410046/10410047 format. The haveNum
            // block below then rewrites the tiers not reached using format 10410048.
            if (string.IsNullOrEmpty(str2))
            {
                suitTitle_2.text = string.Empty;
            }
            else
            {
                suitTitle_2.text = Language.GetLanguageById(10410046, Language.GetLanguageById(10410005)) + Language.GetLanguageById(10410047, str2);
            }

            if (string.IsNullOrEmpty(str4))
            {
                suitTitle_4.text = string.Empty;
            }
            else
            {
                suitTitle_4.text = Language.GetLanguageById(10410046, Language.GetLanguageById(10410006)) + Language.GetLanguageById(10410047, str4);
            }

            if (string.IsNullOrEmpty(str6))
            {
                suitTitle_6.text = string.Empty;
            }
            else
            {
                suitTitle_6.text = Language.GetLanguageById(10410046, Language.GetLanguageById(10410007)) + Language.GetLanguageById(10410047, str6);
            }
            // haveNum 0 or 1: no tier active; 2: only the 2-piece tier; 3: the 2- and 4-piece tiers,
            // the 6-piece inactive; 4 or more: all tiers active. These are the tiers the hero's stats
            // add (HeroUtil.GetTotalSuitProperData: pieces - 1 tiers, capped by quality as above).
            if (haveNum < 2)
            {
                if (string.IsNullOrEmpty(str2))
                {
                    suitTitle_2.text = string.Empty;
                }
                else
                {
                    suitTitle_2.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410005)+str2);
                }

                if (string.IsNullOrEmpty(str4))
                {
                    suitTitle_4.text = string.Empty;
                }
                else
                {
                    suitTitle_4.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410006) + str4);
                }

                if (string.IsNullOrEmpty(str6))
                {
                    suitTitle_6.text = string.Empty;
                }
                else
                {
                    suitTitle_6.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410007) + str6);
                }
            }
            else if (haveNum < 3)
            {
                if (string.IsNullOrEmpty(str4))
                {
                    suitTitle_4.text = string.Empty;
                }
                else
                {
                    suitTitle_4.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410006) + str4);
                }

                if (string.IsNullOrEmpty(str6))
                {
                    suitTitle_6.text = string.Empty;
                }
                else
                {
                    suitTitle_6.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410007) + str6);
                }
            }
            else if (haveNum < 4)
            {
                if (string.IsNullOrEmpty(str6))
                {
                    suitTitle_6.text = string.Empty;
                }
                else
                {
                    suitTitle_6.text = Language.GetLanguageById(10410048, Language.GetLanguageById(10410007) + str6);
                }
            }
        }


        private void EquipNewRefineSkillInfo()
        {
            refineSkillTitle.text = Language.GetLanguageById(10410094);
            // The section starts hidden and empty. It only appears when both lists are non-empty
            // and of equal length, because they are read as pairs: the skill at index i goes with
            // the level at index i.
            refineSkillGo.gameObject.SetActive(false);
            refineSkillDesc.text = string.Empty;
            List<uint> equipNewRefineLevelList = _equip.Data.refineLvList;
            List<uint> equipNewRefineSkillList = _equip.Data.refineSkillList;
            if (equipNewRefineLevelList == null || equipNewRefineSkillList == null || equipNewRefineLevelList.Count == 0 || equipNewRefineSkillList.Count == 0)
            {
                return;
            }
            if (equipNewRefineLevelList.Count != equipNewRefineSkillList.Count)
            {
                return;
            }
            refineSkillGo.gameObject.SetActive(true);
            // Skill ids without SkillData are skipped, and all lines are appended to one label. A
            // level at or below EquipRefine uses format 10410092, otherwise 10410093. For example,
            // levels [3, 6] with EquipRefine 4 give the first skill 10410092 and the second
            // 10410093.
            for (uint itr = 0, max = (uint)equipNewRefineSkillList.Count; itr < max; itr++)
            {
                SkillData skillData = SkillData.GetSkillData(equipNewRefineSkillList[(int)itr]);
                if (skillData == null)
                {
                    continue;
                }
               
                if (equipNewRefineLevelList[(int)itr] <= _equip.EquipRefine)
                {
                    refineSkillDesc.text += Language.GetLanguageById(10410092, Language.GetLanguageById(skillData.nameWordsId), UIUtil.BreakSkillDesc(skillData).Trim(), equipNewRefineLevelList[(int)itr]);
                }
                else
                {
                    refineSkillDesc.text += Language.GetLanguageById(10410093, Language.GetLanguageById(skillData.nameWordsId), UIUtil.BreakSkillDesc(skillData).Trim(), equipNewRefineLevelList[(int)itr]);
                }
            }
            // The table and scroll view are laid out again after the text changes so the new text
            // height takes effect.
            refineSkillTable.Reposition();
            refineSkillScrollView.ResetPosition();
        }

        /// <summary>
        /// 点击替换按钮
        /// </summary>
        public void ReplaceEquipHandler()
        {
            Zenlavio.EquipNew.Model.EquipNewInfo nowEquip;
            // If the hero has an entry in HeroNewEquipDic, the shown item must be in it or nothing
            // happens. If the hero has no entry, the check is skipped.
            if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid))
            {
                nowEquip = EquipNewProxy.instance.GetEquipInfo(_equip.Guid);
                if (!EquipNewProxy.instance.HeroNewEquipDic[_hero.guid].Contains(nowEquip))
                {
                    return;
                }
            }
            // Candidates are every item of the same part. Each gets its fate count for this hero
            // before the list is sorted with CompareEquipNewFata.
            List<EquipNewInfo> equipList = EquipNewUtil.GetAllEquip(_equip.Data.partType);
            for (int itr = 0, max = equipList.Count; itr < max; itr++)
            {
                equipList[itr].SetFateCount(_hero);
            }
            equipList.Sort(EquipNewUtil.CompareEquipNewFata);

            // An empty candidate list shows an error fly-word and leaves the panel open.
            if (equipList == null || equipList.Count == 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(10410063));
                return;
            }
            // SelectEquip is the callback for the picked items. This panel and the
            // strengthen/refine view close right after the picker opens, and SelectEquip itself
            // only reads _hero.
            SelectItemView view = UIMgr.instance.Open<SelectItemView>(SelectItemView.PrefabPath);
           
            List<RecycleResData> list = EquipNewUtil.GetRecycleResData(equipList);
            view.Open(list, SelectEquip);
            view.ShowEquipFateActivateCount(_hero);
            RealClose();
            UIMgr.instance.Close(EquipNewStrengthenRefineView.PrefabPath);
        }
        /// <summary>
        /// 选择要替换的装备
        /// </summary>
        public void SelectEquip(List<RecycleResData> resList)
        {
            // For each picked item, an item already worn by this hero ends the whole loop.
            // Otherwise, whatever the hero wears in that part is unequipped first, and then the
            // picked item is equipped.
            for(int itr = 0, max = resList.Count; itr < max; itr++)
            {
                Zenlavio.EquipNew.Model.EquipNewInfo nowEquip = EquipNewProxy.instance.GetEquipInfo(resList[itr].guid);
                if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid))
                {
                    if (EquipNewProxy.instance.HeroNewEquipDic[_hero.guid].Contains(nowEquip))
                    {
                        return;
                    }
                }
                Zenlavio.EquipNew.Model.EquipNewInfo unEquip = EquipNewUtil.CheckEquipSoltIsHaveByPart(_hero, nowEquip.Data.partType);
                if (unEquip != null)
                {
                    EquipNewController.instance.DoUnEquip((uint)_hero.guid, unEquip.Guid);
                }

                EquipNewController.instance.DoOutfitEquip((uint)_hero.guid, nowEquip.Guid);
            }
        }

        /// <summary>
        /// 点击解除装备按钮
        /// </summary>
        public void UnfixEquipHandler()
        {
            // This is the same guard as in ReplaceEquipHandler. With no HeroNewEquipDic entry for
            // the hero, the unequip goes ahead.
            if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid))
            {
                Zenlavio.EquipNew.Model.EquipNewInfo nowEquip = EquipNewProxy.instance.GetEquipInfo(_equip.Guid);
                if (!EquipNewProxy.instance.HeroNewEquipDic[_hero.guid].Contains(nowEquip))
                {
                    return;
                }
            }

            // The unequip is requested and the panel closes immediately, without waiting for the
            // reply.
            EquipNewController.instance.DoUnEquip((uint)_hero.guid, _equip.Guid);
            RealClose();
        }

        void Awake()
        {
            // Subscriptions last from Awake to OnDestroy, so the proxy stops calling this panel
            // once it is destroyed.
            RegisterEquipChange();
           
        }

        void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        private void RegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler += EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler += RefineLevelHandler;
        }

        private void UnRegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler -= EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler -= RefineLevelHandler;
        }
       
        /// <summary>
        /// These events fire for any item, and only a matching guid triggers a refresh. The name
        /// (which carries the level), the strengthen lines and the icon are redrawn; the level and
        /// count arguments are not used.
        /// </summary>
        private void EquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount)
        {
            
            if (_equip == null || _equip.Guid != equipID)
            {
                return;
            }
            BaseInfo();
            StrengthenInfo();
            LoadGameResBigView();
        }

        /// <summary>
        /// A refine change redraws the name, the refine lines, the refine skills (their format
        /// depends on EquipRefine) and the icon.
        /// </summary>
        private void RefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            
            if (_equip == null || _equip.Guid != equipID)
            {
                return;
            }
            BaseInfo();
            RefineInfo();
            EquipNewRefineSkillInfo();
            LoadGameResBigView();
        }
        /// <summary>
        /// A non-null piece switches the panel to that item. It then re-clicks the tab view's
        /// current toggle so the tab view shows the same tab for the new item. A null piece shows
        /// the lack tip for the config id instead.
        /// </summary>
        public void ClickSuitEquipNewSuitHandler(Zenlavio.EquipNew.Model.EquipNewInfo suitEquip,uint id)
        {
            if (suitEquip != null)
            {
                Equip = suitEquip;
                equipControlView.DefaultSelectedIndex = equipControlView.CurrentSelectedIndex;
                equipControlView.Equip = suitEquip;
                equipControlView.ClickToggleHandler(equipControlView.toggleList[equipControlView.CurrentSelectedIndex]);
            }
            else
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.EQUIP, id, ResTipsType.Lack);
            }
        }

        public void ClickRecycleEquipNew()
        {
            // Opens the recycle view in its EquipNew mode.
            RecycleView view = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
            view.Open(ERecycleType.EquipNew);
        }

        public void CloseHandler()
        {
            // When there is an animation root, the close animation plays and is given the method
            // name RealClose as a string. Without an animation root, the panel closes at once.
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }

        /// <summary>
        /// The embedded strengthen/refine view is closed before the panel itself.
        /// </summary>
        public void RealClose()
        {
            equipControlView.RealClose();
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
