/*
 * Drives the full-screen hero screen. A bar of hero avatars picks the current hero, and assigning
 * CurrentHeroInfo pushes that hero into the equipment panel, the fashion panel and the active tab
 * page, then refreshes the name, type, camp, fate labels, red points and an animated
 * fighting-power number. Start fills the bar and sets up six tab toggles, and ClickToggleHandler
 * shows the page in contentList at the same index. Awake subscribes to hero, equipment, item and
 * base-resource events on the proxy singletons, and OnDestroy unsubscribes them. Most handlers
 * assign CurrentHeroInfo to itself to rerun that refresh; some also float the gained attributes,
 * play a sound, or rebuild the 3D model.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Equip.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Util;
using Zenlavio.Helper;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using Zenlavio.Map.View;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Battle;
using Zenlavio.Battle.Soldier;
using Zenlavio.Recycle.View;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Hero.View
{
    public class HeroView : MonoBehaviour
    {
        /// <summary>
        /// Key under which UIMgr knows this view; RealClose closes the view by passing this path
        /// back to UIMgr.
        /// </summary>
        public static string PrefabPath = "ui/hero/hero_view";
        /// <summary>
        /// Texture file names; Awake prefixes them with "texture/" before loading them into the two
        /// background widgets.
        /// </summary>
        private const string TEXTURE_BG = "wujiang_bg";
        private const string TEXTURE_DETAIL_BG = "wujiang_xinxibg";

        public UIButton closeBtn;		//关闭按钮
        /// <summary>
        /// Starts at 0, so the first hero shown counts up from 0. ResetPower changes it only when
        /// the recomputed power differs from the value it was handed.
        /// </summary>
        private uint m_currentUIPower = 0;	//UI界面当前的显示的战斗力
        public GameObject core;		//界面核心显示部分区域，用来播放初始关闭动画效果
        public GameObject modelContainer;
        public GameObject barContainer;
        public UILabel fightForceLabel;
        public UILabel nameLabel;
        //屏蔽材料和背包按钮
        public UISprite masking;
        //羁绊
        public List<UILabel> fateNameList = new List<UILabel>();
        /// <summary>
        /// Default colour for fate labels that are not activated. Awake copies it from the first
        /// label before SetFateLabelList starts overwriting label colours.
        /// </summary>
        private Color tempColor = Color.white;

        public UILabel strengthenLabel;
        //时装
        public UILabel fashionLabel;
        //背景
        public UITexture textureBg;
        public UITexture textureDetailBg;

        /// <summary>
        /// Avatar bar; Start subscribes to its selection event and fills it with every hero from
        /// HeroProxy.
        /// </summary>
        public HeroBarView _heroBarView;

        /// <summary>
        /// toggleList, contentList and toggleLableList are read by the same index, so entry i in
        /// each must belong to the same tab.
        /// </summary>
        public List<UIToggle> toggleList;
        public List<AbstractHeroView> contentList;
        public List<UILabel> toggleLableList; //按钮名字列表

        /// <summary>
        /// Receives every hero assigned through CurrentHeroInfo, whichever tab is open.
        /// </summary>
        public HeroViewNewEquip equip;
        public Transform strengthenEffect;

        public HeroViewFashion fashionView;

        public UISprite heroStrengthenRedPoint;
        public UISprite heroLevelUpgradeRedPoint;
        public UISprite heroTalentStrengthenRedPoint;
        public UISprite heroHuaShenRedPoint;
        /// <summary>
        /// Its text is set through UIUtil.SetText on this transform rather than through a label
        /// reference.
        /// </summary>
        public Transform camp;
        public UILabel heroAttribute;

        public UILabel fashionBtnLabel;
        public UILabel wingsLabel;

        public GameObject fashion;
        public GameObject main;

        //记录当前英雄
        private HeroInfo _currentHeroInfo;
        /// <summary>
        /// Only the currently selected page in contentList gets the hero here; the other pages
        /// receive it when ClickToggleHandler switches to them. Handlers across the class assign
        /// this property to itself to force a full refresh.
        /// </summary>
        public HeroInfo CurrentHeroInfo
        {
            set
            {
                _currentHeroInfo = value;
                equip.CurrentHeroInfo = _currentHeroInfo;
                fashionView.HeroInfo = _currentHeroInfo;
                contentList[_currentSelectedIndex].HeroInfo = _currentHeroInfo;
                // Passes the power shown right now as the tween's start. ResetPower waits 0.3 s
                // before comparing, so several assignments within that time each start a coroutine
                // with the same starting value.
                StartCoroutine(ResetPower(m_currentUIPower));
                nameLabel.text = _currentHeroInfo.FullName;
                nameLabel.color = GameUtil.GetColorByHeroStar(_currentHeroInfo.StarLevel);
                heroAttribute.text = UIUtil.GetHeroType(_currentHeroInfo.data.heroType);
                UIUtil.SetText(camp.transform, GameUtil.GetHeroCampName(_currentHeroInfo.data.eCountry));
                this.SetFateLabelList();
                // Red points are evaluated only when a hero is set; CheckRedPoint reads
                // CurrentHeroInfo.data.
                if (_currentHeroInfo != null)
                {
                    this.CheckRedPoint();
                }
            }
            get
            {
                return _currentHeroInfo;
            }
        }

        //是否第一次加载模型
        private bool _isFirstLoadModel = true;

        /// <summary>
        /// Builds the 3D preview of the current hero. Old children of modelContainer are removed
        /// first, so only one model exists at a time. The new instance gets the hero's wings,
        /// weapon effects, drag-to-rotate and a collider for input, and SetParent with false keeps
        /// its local transform under the container.
        /// </summary>
        private void CreateModel()
        {
            TransformUtil.ClearChildren(modelContainer.transform, true);

            SoldierInstance tempSoldierInstance = SoldierInstance.CreateSoldierInstance(_currentHeroInfo, "show");
            tempSoldierInstance.SoldierHeadView.ShowNameLabel(false);

            tempSoldierInstance.ChangeWing(HeroUtil.GetWingsModelName(this.CurrentHeroInfo));
            tempSoldierInstance.ShowWeaponEff = true;
            tempSoldierInstance.transform.SetParent(modelContainer.transform, false);

            // The 2.4 scale applies to every particle system under the container, including the
            // wing and weapon effects added above.
            ParticleSystemScaler.SetParticleSystemScale(modelContainer, 2.4f);

            // One above the parent panel's sorting order, so the model draws in front of that
            // panel's widgets.
            tempSoldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(this.parentPanel.sortingOrder + 1);

            HeroPlayAniAndRotate temp = tempSoldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate>();
            temp.isDrag = true;
            temp.isUI = true;
            tempSoldierInstance.ShowCapsuleCollider(true);

            // Runs last so that every child created above, wings and effects included, is moved to
            // the NGUI layer and drawn by the UI camera.
            TransformUtil.SetLayerRecursion(tempSoldierInstance.transform, LayerMask.NameToLayer("NGUI"));
        }

        /// <summary>
        /// Loads and instantiates a standalone avatar bar. Returns null when the prefab cannot be
        /// loaded or the instance is null, and leaves the new object without a parent.
        /// </summary>
        public static HeroBarView GetHeroBarView()
        {
            GameObject prefab = ResMgr.instance.Load<GameObject>(HeroBarView.PrefabPath);
            if (prefab == null) return null;
            GameObject go = Instantiate(prefab) as GameObject;
            if (go == null) return null;
            return go.GetComponent<HeroBarView>();
        }

        private int _defaultSelectedIndex = 0;
        /// <summary>
        /// Read only in Start to choose the tab that opens first, so it must be set before Start
        /// runs and must be between 0 and 5.
        /// </summary>
        public int DefaultSelectedIndex
        {
            set
            {
                _defaultSelectedIndex = value;
            }
            get
            {
                return _defaultSelectedIndex;
            }
        }

        /// <summary>
        /// Write-only. Start passes it to the bar's InitHeroes, and UpgradeStar passes it to
        /// Refresh.
        /// </summary>
        public HeroInfo DefaulteSelectHero
        {
            set
            {
                _defaulteSelectHero = value;
            }
        }

        public enum HeroViewTab { chain = 2 }

        private int _currentSelectedIndex = 0;
        private HeroInfo _defaulteSelectHero;
        /// <summary>
        /// Snapshot of the hero before an upgrade. The level, strengthen, star and HuaShen handlers
        /// store it, and StrengthenHero and HuaShenHero read it later, possibly after a delay.
        /// </summary>
        private HeroInfo oldHeroInfo;

        public UIPanel parentPanel;

        /// <summary>
        /// Distinct guids selected since the last memory release; selecting the same hero again
        /// does not grow it.
        /// </summary>
        private HashSet<ulong> _viewedHeroGuid = new HashSet<ulong>();

        /// <summary>
        /// Subscribes to proxy events, hides the masking sprite and all four red points until a
        /// hero is checked, and loads both background textures.
        /// </summary>
        private void Awake()
        {
            RegisterHeroChange();
            masking.gameObject.SetActive(false);
            heroStrengthenRedPoint.gameObject.SetActive(false);
            heroLevelUpgradeRedPoint.gameObject.SetActive(false);
            heroTalentStrengthenRedPoint.gameObject.SetActive(false);
            heroHuaShenRedPoint.gameObject.SetActive(false);
            textureBg.mainTexture = ResMgr.instance.Load<Texture>("texture/"+TEXTURE_BG);

            textureDetailBg.mainTexture = ResMgr.instance.Load<Texture>("texture/"+TEXTURE_DETAIL_BG);

            // Guards an empty list; otherwise tempColor stays white.
            if (fateNameList != null && fateNameList.Count > 0)
            {
                tempColor = fateNameList[0].color;
            }
        }


        private void Start()
        {
            // Subscribes before InitHeroes, so any selection the bar reports while it initializes
            // reaches SelectedHeroAvatarHandler.
            _heroBarView.selectedHeroAvatarHandler += SelectedHeroAvatarHandler;
            List<HeroInfo> herosList = HeroProxy.instance.GetHeroesList();
            _heroBarView.InitHeroes(herosList, false, _defaulteSelectHero);
            _heroBarView.SetResize(this.parentPanel);

            strengthenLabel.text = Language.GetLanguageById(10410062);
            fashionLabel.text = Language.GetLanguageById(10810008);
            wingsLabel.text = Language.GetLanguageById(10100700);
            fashionBtnLabel.text = Language.GetLanguageById(10810008);
            //初始化标签按钮组
            if (toggleList.Count == 6)
            {
                // Runs only when exactly six toggles are wired. Each toggle gets the same NGUI
                // group number, so checking one unchecks the rest. Each also gets a localized
                // label and is shown or hidden by its FunctionData isShow flag. Toggle 5 gets no
                // label text here.
                UIToggle toggle;
                // Taken once and shared by all six toggles, which puts them in one group.
                int index = UIMgr.ToggleGroupIndex;

                //属性信息
                toggle = toggleList[0];
                toggleLableList[0].text = Language.GetLanguageById(10100007);
                toggle.group = index;
                toggleList[0].gameObject.SetActive(FunctionData.GetFunctionData(60).isShow);

				//英雄突破
				toggle = toggleList[1];
				toggleLableList[1].text = Language.GetLanguageById(10100028);
				toggle.group = index;
				toggleList[1].gameObject.SetActive(FunctionData.GetFunctionData(21).isShow);

				//英雄培养
				toggle = toggleList[2];
				toggleLableList[2].text = Language.GetLanguageById(10100004);
				toggle.group = index;
				toggleList[2].gameObject.SetActive(FunctionData.GetFunctionData(20).isShow);

                //英雄天赋
                toggle = toggleList[3];
                toggleLableList[3].text = Language.GetLanguageById(10100024);
                toggle.group = index;
                toggleList[3].gameObject.SetActive(FunctionData.GetFunctionData(46).isShow);

				//英雄化神突变
				toggle = toggleList[4];
				toggleLableList[4].text = Language.GetLanguageById(10100025);
				toggle.group = index;
				toggleList[4].gameObject.SetActive(FunctionData.GetFunctionData(106).isShow);

				//英雄升星
				toggle = toggleList[5];
				toggle.group = index;
				toggleList[5].gameObject.SetActive(FunctionData.GetFunctionData(68).isShow);

                // The default index must lie within the six toggles; it is set before the toggles
                // start, so NGUI opens that tab first.
                toggleList[_defaultSelectedIndex].startsActive = true;
            }
        }

        //设置羁绊列表
        private void SetFateLabelList()
        {
            // Works on a copy of the hero's fate id array. Each fate is tested against the maze
            // formation plus support heroes and goes into the activated or the inactive list.
            // Labels are then filled in order: activated fates first, in white and wrapped in a
            // format string; inactive fates next, in tempColor; blank text for any labels left
            // over.
            List<uint> fateIDArr = new List<uint>(_currentHeroInfo.data.fateIDArr);
            bool isGetting = false;

            List<FateData> actFate = new List<FateData>();
            List<FateData> unActFate = new List<FateData>();

            List<uint> heroIdList = GameUtil.GetAllHeroFormationAndSupportFormation(ESortieHeroType.maze);

            for (int j = 0, jj = fateIDArr.Count; j < jj; j++)
            {
                // The check comes before the add, so up to seven activated fates are collected;
                // the inactive list has no cap.
                if (actFate.Count > 6)
                {
                    break;
                }
                FateData fateData = FateData.GetFateData(fateIDArr[j]);

                isGetting = HeroUtil.CheckActivateFate(fateData, CurrentHeroInfo, heroIdList);
                if (isGetting)
                {
                    actFate.Add(fateData);
                }
                else
                {
                    unActFate.Add(fateData);
                }
                    
            }

            int actIndex = actFate.Count;
            int unUctTotal = unActFate.Count;

            // Example with 6 labels, 3 activated and 2 inactive fates: labels 0 to 2 are
            // activated, labels 3 and 4 show unActFate[0] and unActFate[1] (i - actIndex is 0 and
            // 1), and label 5 is blank because 2 > 2 fails.
            for (int i = 0, j = fateNameList.Count; i < j; i++)
            {
                if (actIndex > i)
                {
                    fateNameList[i].color = Color.white;
                    fateNameList[i].text = Language.GetLanguageById(10100563, Language.GetLanguageById(actFate[i].desUIWordID));
                }
                else
                {
                    fateNameList[i].color = tempColor;
                    // i - actIndex is the position in the inactive list; text is blank once that
                    // position passes the inactive count.
                    if (unUctTotal > i - actIndex)
                    {
                        fateNameList[i].text = Language.GetLanguageById(unActFate[i - actIndex].desUIWordID);
                    }
                    else
                    {
                        fateNameList[i].text = string.Empty;
                    }
                }
            }
        }

        //点击打开英雄羁绊详细界面
        public void ClickFateDetail()
        {
            // list1 holds the maze support heroes and list2 the maze formation heroes.
            // SetFateDetail receives the main list before the support list.
            List<HeroInfo> list1 = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetSupportFormation(ESortieHeroType.maze));
            List<HeroInfo> list2 = HeroProxy.instance.GetHeroesList(GameProxy.instance.GetFormation(ESortieHeroType.maze));
            FateDetailView test = UIMgr.instance.Open<FateDetailView>("ui/map/fate_detail_view");
            test.SetFateDetail(_currentHeroInfo, list2, list1);
        }

        private void OnDestroy()
        {
            UnRegisterHeroChange();
        }

        //切换页面变化
        public void ClickToggleHandler(UIToggle uiToggle)
        {
            // NGUI calls this for the toggle being unchecked as well as the one being checked;
            // only the checked one is handled.
            if (!uiToggle.value)
            {
                return;
            }
            // The toggle's position in toggleList selects both the function check below and the
            // page in contentList.
            int index = toggleList.IndexOf(uiToggle);
            switch (index)
            {
                case 0:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.Hero))
                    {
                        // When the tab's function is not open, the previous toggle is checked
                        // again, which in the shared group unchecks the clicked one. The return
                        // keeps the current page.
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
                case 1:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.Break))
                    {
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
                case 2:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.Train))
                    {
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
                case 3:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.TalentStrengthen))
                    {
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
                case 4:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.HeroGod))
                    {
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
                case 5:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.CharacterUpStar))
                    {
                        toggleList[_currentSelectedIndex].value = true;
                        return;
                    }
                    break;
            }

            // Hides the old page before updating the index, then shows the new page and only
            // afterwards gives it the hero.
            contentList[_currentSelectedIndex].gameObject.SetActive(false);
            _currentSelectedIndex = index;
            contentList[_currentSelectedIndex].gameObject.SetActive(true);
            contentList[_currentSelectedIndex].HeroInfo = CurrentHeroInfo;

            ((INotifier)Facade.Instance).SendNotification("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", _currentSelectedIndex);
        }

        /// <summary>
        /// Counts distinct heroes viewed. On the 16th distinct guid (count above 15) it asks
        /// GameController to release memory and starts counting again from zero.
        /// </summary>
        private void SelectedHeroAvatarHandler(HeroInfo hi, bool selected)
        {
            if (selected)
            {
                _viewedHeroGuid.Add(hi.guid);
                if (_viewedHeroGuid.Count > 15)
                {
                    GameController.instance.ReleaseMemory(true);
                    _viewedHeroGuid.Clear();
                }
            }
            // Deselection events stop here, after the tracking above.
            if (selected == false) return;
            // Refreshes all panels before the model is built.
            CurrentHeroInfo = hi;
            if (_isFirstLoadModel)
            {
                _isFirstLoadModel = false;
                Invoke("CreateModel", 0.4f); //界面显示出来之后再load模型，不然模型代码里面用到的UIMgr打开界面等方法无效
            }
            else
            {
                // After the first load, every selection rebuilds the model at once; CreateModel
                // clears the previous one.
                CreateModel();
            }
            ((INotifier)Facade.Instance).SendNotification("NEW_HAND_HERO_VIEW_CHANGE_HERO", hi);
            
        }

        public void ClickRecycleHeroRebirth()
        {
            //重生
            RecycleView recycleView = UIMgr.instance.Open<RecycleView>(RecycleView.PrefabPath);
            // Opens the recycle screen in hero-rebirth mode with a null second argument.
            recycleView.Open(ERecycleType.HeroRebirth, null);
        }

        //点击时装
        public void OpenFashion()
        {
            // Both objects flip, so if they start in opposite states, exactly one of them is
            // visible at a time.
            fashion.SetActive(!fashion.activeSelf);
            main.SetActive(!main.activeSelf);
        }

        public void ClickWings()
        {
            // Does nothing while the wing function is closed. A wing level of 0 opens the
            // activation view; any other level opens the wing upgrade view.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.HeroWing))
            {
                if (this.CurrentHeroInfo.WingLv == 0)
                {
                    WingsActivateView view = UIMgr.instance.Open<WingsActivateView>(WingsActivateView.PrefabPath);
                    view.CurrentHeroInfo = this.CurrentHeroInfo;
                }
                else
                {
                    HeroWingsView view = UIMgr.instance.Open<HeroWingsView>(HeroWingsView.PrefabPath);
                    view.CurrentHeroInfo = this.CurrentHeroInfo;
                }
            }
        }

        public void CloseHandler()
        {
            // Plays the close animation on core and then calls RealClose by name on this
            // GameObject, so RealClose must keep that name.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        //检查红点
        public void CheckRedPoint()
        {
            //先看这个英雄有没有上阵
            if (!GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(CurrentHeroInfo.data.id))
            {
                // Heroes not in the maze formation show no red points. For heroes in it, each
                // point follows its own HeroUtil check.
                heroStrengthenRedPoint.gameObject.SetActive(false);
                heroLevelUpgradeRedPoint.gameObject.SetActive(false);
                heroTalentStrengthenRedPoint.gameObject.SetActive(false);
                heroHuaShenRedPoint.gameObject.SetActive(false);
            }
            else
            {
                heroStrengthenRedPoint.gameObject.SetActive(HeroUtil.CheckHeroStengthenState(CurrentHeroInfo));
                heroLevelUpgradeRedPoint.gameObject.SetActive(HeroUtil.CheckHeroUpgradeState(CurrentHeroInfo));
                heroTalentStrengthenRedPoint.gameObject.SetActive(HeroUtil.CheckHeroTalentStrengthenState(CurrentHeroInfo));
				heroHuaShenRedPoint.gameObject.SetActive(HeroUtil.CheckHeroHuaShenState(CurrentHeroInfo));
            }
        }

        /// <summary>
        /// Called from Awake and paired with UnRegisterHeroChange in OnDestroy. Every handler added
        /// here needs a matching removal there, or the proxy singletons keep calling into a
        /// destroyed view.
        /// </summary>
        private void RegisterHeroChange()
        {
            HeroProxy.instance.addHeroHandler += AddHeroHandler;
            HeroProxy.instance.removeHeroHandler += RemoveHeroHandler;
            HeroProxy.instance.setExpHandler += SetExpHandler;
            HeroProxy.instance.setLevelHandler += SetLevelHandler;
            HeroProxy.instance.setStrengthenLevelHandler += SetStrengthenLevelHandler;
            HeroProxy.instance.setStarLevelHandler += SetStarLevelHandler;
            HeroProxy.instance.setHuaShenLevelHandler += SetHuaShenLevelHandler;
            HeroProxy.instance.setWingsLevelHandler += SetWingsLevelHandler;
            EquipProxy.instance.setStrengthen += SetEquipStrengthenHandler;
            EquipNewProxy.instance.setEquipFitOutHandler += FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler += UnEquipHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler += EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler += RefineLevelHandler;
            EquipNewProxy.instance.setEquipStarHandler += SetEquipStarHandler;
            ItemProxy.instance.Event_AddItemHandler += AddItemHandler;
            ItemProxy.instance.Event_RemoveItemHandler += RemoveItem;
            HeroProxy.instance.setFashionHandler += ActivateHandler;
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
        }

        private void UnRegisterHeroChange()
        {
            HeroProxy.instance.addHeroHandler -= AddHeroHandler;
            HeroProxy.instance.removeHeroHandler -= RemoveHeroHandler;
            HeroProxy.instance.setExpHandler -= SetExpHandler;
            HeroProxy.instance.setLevelHandler -= SetLevelHandler;
            HeroProxy.instance.setStrengthenLevelHandler -= SetStrengthenLevelHandler;
            HeroProxy.instance.setStarLevelHandler -= SetStarLevelHandler;
            HeroProxy.instance.setHuaShenLevelHandler -= SetHuaShenLevelHandler;
            EquipProxy.instance.setStrengthen -= SetEquipStrengthenHandler;
            EquipNewProxy.instance.setEquipFitOutHandler -= FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler -= UnEquipHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler -= EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler -= RefineLevelHandler;
            EquipNewProxy.instance.setEquipStarHandler -= SetEquipStarHandler;
            ItemProxy.instance.Event_AddItemHandler -= AddItemHandler;
            ItemProxy.instance.Event_RemoveItemHandler -= RemoveItem;
            HeroProxy.instance.setFashionHandler -= ActivateHandler;
            GameProxy.instance.setBaseResHandler -= SetBaseResHandler;

            // The wing-level handler is removed last but belongs to the same set that
            // RegisterHeroChange adds.
            HeroProxy.instance.setWingsLevelHandler -= SetWingsLevelHandler;
        }

        private void AddItemHandler(List<ItemInfo> listItemInfo)
        {
            // Self-assignment reruns the setter to refresh every panel after the item change;
            // CheckRedPoint then runs a second time.
            CurrentHeroInfo = CurrentHeroInfo;
            CheckRedPoint();
        }

        private void RemoveItem(List<ItemInfo> listItemInfo)
        {
            CurrentHeroInfo = CurrentHeroInfo;
            CheckRedPoint();
        }

        /// <summary>
        /// Only gold and level changes refresh the view; other resource types are ignored.
        /// </summary>
        private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            switch (eBaseResType)
            {
                case EBaseResType.Gold:
                case EBaseResType.Level:
                    CurrentHeroInfo = CurrentHeroInfo;
                    CheckRedPoint();
                    break;
            }
        }

        private void SetWingsLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
        {
            // Ignores heroes whose data.id differs from the id in the event. Wings change the
            // model's look, so the view refreshes and then rebuilds the preview.
            if (this.CurrentHeroInfo != null && this.CurrentHeroInfo.data.id != guid)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
            TransformUtil.ClearChildren(modelContainer.transform, true);
            CreateModel();
        }

        /// <summary>
        /// Handles fashion activation for the current hero. On activation, PromptFashion fills the
        /// added and removed attribute sets, which float up under a localized heading. The model is
        /// rebuilt in both cases so the costume change shows.
        /// </summary>
        private void ActivateHandler(uint heroID, bool isActive)
        {
            if (CurrentHeroInfo != null && CurrentHeroInfo.data.id != heroID)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
            if (isActive)
            {
                //弹属性
                PropertyData addPD;
                PropertyData subPD;
                UIUtil.PromptFashion(CurrentHeroInfo, out addPD, out subPD);
                string promptContent = string.Empty;
                promptContent += Language.GetLanguageById(10810009) + "\n";
                promptContent += UIUtil.GetPropertyDataDescribe(addPD, subPD, false);

                // Fixed screen offset, font size 24, and a yellow-green text colour with a black
                // outline colour, matching the other attribute pop-ups in this view.
                Alert.FlyWordsProperty(promptContent, new Vector3(-250f, 70.0f), 24,
                                       new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));

            }
            TransformUtil.ClearChildren(modelContainer.transform, true);
            CreateModel();
        }

        private void FitOutEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            // Equipment events are matched on guid, not on data.id as in the wing and fashion
            // handlers.
            if (CurrentHeroInfo != null && CurrentHeroInfo.guid != heroID)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
            // The equip sound plays only when the event belongs to the current hero.
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIequip);
        }

        private void UnEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            if (CurrentHeroInfo != null && CurrentHeroInfo.guid != heroID)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
        }

        private void AddHeroHandler(HeroInfo heroInfo)
        {
            //暂时没有
        }

        private void RemoveHeroHandler(ulong guid)
        {
            //暂时没有
        }

        private void SetExpHandler(ulong guid, uint oldExp, uint newExp)
        {
            // Unlike the wing and fashion handlers, a null current hero also returns early here.
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != guid)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
        }

        /// <summary>
        /// Shows the gained attributes after a level-up. It subtracts the old hero's HeroPD from
        /// the new one, keeps the non-zero properties, and lets UIUtil build matching key and value
        /// string lists. The floating text is the localized title with name and new level, then one
        /// formatted line per attribute.
        /// </summary>
        private void SetLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHero)
        {
            
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != guid)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;

            //弹属性

            string strTemp = string.Empty;
            // Stored in the field as well as used below; StrengthenHero and HuaShenHero read the
            // same field later.
            oldHeroInfo = oldHero;
            PropertyData tempNewPD = CurrentHeroInfo.HeroPD;
            PropertyData tempOldPD = oldHeroInfo.HeroPD;
            PropertyData subPd = (tempNewPD - tempOldPD);

            Dictionary<EPropertyType, float> propertyGain = subPd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> tempData = new Dictionary<EPropertyType, float>();

            List<string> keyStrListss;
            List<string> valueStrListss;

            UIUtil.GetPropertyValue(propertyGain, tempData, null, null, out keyStrListss, out valueStrListss);
            
            strTemp = Language.GetLanguageById(10100585, CurrentHeroInfo.RealName, newLevel);

            strTemp = strTemp + "\n";

            // Newline only between entries, not after the last. With 2 attributes the text is
            // title, newline, attribute 1, newline, attribute 2.
            for (int i = 0, j = keyStrListss.Count; i < j; i++)
            {
                strTemp = strTemp + Language.GetLanguageById(10410035, keyStrListss[i], valueStrListss[i]);
                if (i < j - 1)
                {
                    strTemp = strTemp + "\n";
                }
            }

            Alert.FlyWordsProperty(strTemp, new Vector3(-220f, 150f, 0f), 24,
                                   new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupboom);
        }

        //装备强化
        private void EquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount)
        {
            // The equipment strengthen, refine and star events refresh the view whatever hero owns
            // the equipment.
            CurrentHeroInfo = CurrentHeroInfo;
        }

        //装备炼器
        private void RefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            CurrentHeroInfo = CurrentHeroInfo;
        }

        //装备升星
        private void SetEquipStarHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            CurrentHeroInfo = CurrentHeroInfo;
        }

        /// <summary>
        /// Strengthen sequence. The global mask and the masking sprite block input, the effect
        /// restarts, and StrengthenHero runs 1.8 s later to show the result and remove both masks.
        /// Meanwhile the attribute gain floats up at once. The oldHeroInfo parameter has the same
        /// name as the field, which is why the store uses this.
        /// </summary>
        private void SetStrengthenLevelHandler(ulong guid, ushort oldStrengthenLevel, ushort newStrengthenLevel, HeroInfo oldHeroInfo)
        {
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != guid)
            {
                return;
            }
            Alert.ShowMaskView();
            //屏蔽
            masking.gameObject.SetActive(true);
            this.oldHeroInfo = oldHeroInfo;
            if(strengthenEffect != null)
            {
                // Switching the effect off and on again restarts it even if it is still playing.
                strengthenEffect.gameObject.SetActive(false);
                strengthenEffect.gameObject.SetActive(true);
            }
            // Invoked by name; StrengthenHero is the step that removes the masking sprite and the
            // global mask shown above.
            Invoke("StrengthenHero", 1.8f);

            string strTemp = string.Empty;
            PropertyData tempNewPD = CurrentHeroInfo.HeroPD;
            PropertyData tempOldPD = oldHeroInfo.HeroPD;
            PropertyData subPd = (tempNewPD - tempOldPD);

            Dictionary<EPropertyType, float> propertyGain = subPd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> tempData = new Dictionary<EPropertyType, float>();

            List<string> keyStrListss;
            List<string> valueStrListss;
            UIUtil.GetPropertyValue(propertyGain, tempData, null, null, out keyStrListss, out valueStrListss);

            strTemp = Language.GetLanguageById(10100587, CurrentHeroInfo.RealName);
            strTemp = strTemp + "\n";

            for (int i = 0, j = keyStrListss.Count; i < j; i++)
            {
                strTemp = strTemp + Language.GetLanguageById(10410035, keyStrListss[i], valueStrListss[i]);
                if (i < j - 1)
                {
                    strTemp = strTemp + "\n";
                }
            }

            Alert.FlyWordsProperty(strTemp, new Vector3(-220f, 150f, 0f), 24,
                                   new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIstrengthup);
        }

        private void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel, HeroInfo oldHeroInfo)
        {
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != guid)
            {
                return;
            }
            // Stores the previous hero before UpgradeStar refreshes the view and the avatar bar.
            this.oldHeroInfo = oldHeroInfo;
            UpgradeStar();
        }

        //化神突变
        private void SetHuaShenLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
        {
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != guid)
            {
                return;
            }
            // HuaShenHero opens the success view immediately and compares oldHeroInfo with the
            // current hero.
            this.oldHeroInfo = oldHeroInfo;
            HuaShenHero();
        }

        private void SetEquipStrengthenHandler(ulong heroID, EquipInfo equip)
        {
            if (CurrentHeroInfo == null || CurrentHeroInfo.guid != heroID)
            {
                return;
            }
            CurrentHeroInfo = CurrentHeroInfo;
            string strTemp = string.Empty;
            
            // Both sets come from the equipment's own data: one from the additive array and one
            // from the percentage array, despite the variable names. GetPropertyValue merges them
            // into one list of formatted key and value strings.
            PropertyData newEquipPd = UIUtil.TidyPropertyAddtionList(equip.data._propertyAddArr);
            PropertyData oldEquipPd = UIUtil.TidyPropertyAddtionList(equip.data._propertyPrecentArr);
            Dictionary<EPropertyType, float> propertyAddList = newEquipPd.GetPropertiesNotZero();
            Dictionary<EPropertyType, float> propertyPercentList = oldEquipPd.GetPropertiesNotZero();

            List<string> keyStrListss;
            List<string> valueStrListss;
            UIUtil.GetPropertyValue(propertyAddList, propertyPercentList, null, null, out keyStrListss, out valueStrListss);

            // The heading names the equipment through its localized word id.
            strTemp = Language.GetLanguageById(10100586, Language.GetLanguageById(equip.data.equipNameWordsId));

            strTemp = strTemp + "\n";

            for (int i = 0, j = keyStrListss.Count; i < j; i++)
            {
                strTemp = strTemp + Language.GetLanguageById(10410035, keyStrListss[i], valueStrListss[i]);
                if (i < j - 1)
                {
                    strTemp = strTemp + "\n";
                }
            }

            Alert.FlyWordsProperty(strTemp, new Vector3(-220f, 150f, 0f), 24,
                                   new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));

            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupwin);
        }

        /// <summary>
        /// Refreshes the view and redraws the avatar bar, passing the hero given through
        /// DefaulteSelectHero rather than the current hero.
        /// </summary>
        public void UpgradeStar()
        {
            CurrentHeroInfo = CurrentHeroInfo;
            _heroBarView.Refresh(_defaulteSelectHero);
        }


        public void StrengthenHero()
        {
            // Reached by name through Invoke from SetStrengthenLevelHandler (1.8 s) and
            // QualityEffect (7.5 s), so oldHeroInfo must be set beforehand. The success view
            // compares old and new strengthen levels.
            CurrentHeroInfo = CurrentHeroInfo;
            GameObject go = UIMgr.instance.Open(StrengthenSuccessView.PrefabPath);
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupwin);
            StrengthenSuccessView successView = go.GetComponent<StrengthenSuccessView>();
            successView.SetInfo(oldHeroInfo.StrengthenLevel, CurrentHeroInfo.StrengthenLevel, CurrentHeroInfo, oldHeroInfo);
            //解除屏蔽
            masking.gameObject.SetActive(false);
            Alert.HideMaskView();
        }

        //化神突变（突变成功提示）
        public void HuaShenHero()
        {
            // The success view receives the old and new HuaShen levels plus both hero snapshots.
            CurrentHeroInfo = CurrentHeroInfo;
            GameObject go = UIMgr.instance.Open(HuaShenSuccessView.PrefabPath);
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupwin);
            HuaShenSuccessView successView = go.GetComponent<HuaShenSuccessView>();
            successView.SetInfo(oldHeroInfo.HuaShenLevel, CurrentHeroInfo.HuaShenLevel, CurrentHeroInfo,oldHeroInfo);

            //解除屏蔽
            masking.gameObject.SetActive(false);
            Alert.HideMaskView();
        }

        /**特效**/
        public void QualityEffect()
        {
            // Opens the quality effect for the current hero and then shows the strengthen result
            // 7.5 s later through StrengthenHero.
            GameObject go = UIMgr.instance.Open(HeroQualityEffect.PrefabPath);
            HeroQualityEffect heroQualityEffect = go.GetComponent<HeroQualityEffect>();
            heroQualityEffect.CurrentHeroInfo = _currentHeroInfo;

            Invoke("StrengthenHero", 7.5f);
        }

        /// <summary>
        /// After 0.3 s it recomputes fighting power from the current hero's HeroPD. If the value
        /// changed, it tweens the label from oldPower to newPower over 1 s and punches the label's
        /// scale, then stores newPower as the displayed value. If the value is unchanged, nothing
        /// happens and m_currentUIPower keeps its value.
        /// </summary>
        private IEnumerator ResetPower(uint oldPower)
        {
            yield return new WaitForSeconds(0.3f);
            bool withFX = true;
            uint newPower = (uint)BattleUtil.BCalFightingCapacity(_currentHeroInfo, _currentHeroInfo.HeroPD);
            if (oldPower != newPower)
            {
                if (withFX)
                {
                    // Stops tweens still running on the label, and its scale is reset to one
                    // before the new punch, so repeated changes do not add up scale.
                    iTween.Stop(fightForceLabel.gameObject);
                    float fromValue = oldPower;
                    float toValue = newPower;
                    Hashtable args = new Hashtable();
                    args.Add("from", fromValue);
                    args.Add("to", toValue);
                    args.Add("time", 1f);
                    // iTween sends the current value to OnPowerUpdate by name on this GameObject
                    // each update, so that method must keep its name.
                    args.Add("onupdate", "OnPowerUpdate");
                    args.Add("ignoretimescale", false);
                    iTween.ValueTo(gameObject, args);
                    fightForceLabel.transform.localScale = Vector3.one;
                    Vector3 punchAmount = new Vector3(0.6f, 0.6f, 0);
                    iTween.PunchScale(fightForceLabel.gameObject, punchAmount, 1f);
                }
                else
                {
                    fightForceLabel.text = newPower.ToString();
                }
                m_currentUIPower = newPower;
            }
        }

        /// <summary>
        /// Convert.ToUInt32 rounds the float to the nearest whole number, with halves going to the
        /// even one, so 1234.5 shows 1234 and 1235.5 shows 1236.
        /// </summary>
        private void OnPowerUpdate(float uiPowerFloatValue)
        {
            uint uiPowerUintValue = System.Convert.ToUInt32(uiPowerFloatValue);
            fightForceLabel.text = uiPowerUintValue.ToString();
        }
    }


}
