/*
 * Drives a hero detail screen: assigning HeroData rebuilds the whole screen at once. That covers a
 * rotatable model playing its win animation and sound, the info panel, the hero-soul access ways,
 * the combo skills and the chemistry. A hero with no HeroInfo in HeroProxy is shown through a mock
 * one. Tabs pair toggleList with panelList by index. Closing runs an animation that then calls
 * RealClose by name.
 */
using System.Collections.Generic;
using Zenlavio.Battle.Soldier;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Helper;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using Object = UnityEngine.Object;
using Zenlavio.UI.Component;

namespace Zenlavio.Lottery.View
{
    public class HeroIllustrationView : MonoBehaviour
    {
        public const string PrefabPath = "ui/lottery/hero_illustration_view";

        private const string TEXTURE_DETAIL_BG = "wujiang_xinxibg";

        private HeroData _heroData;

        /// <summary>
        /// The setter calls Init every time, so assigning HeroData is how a hero is shown or
        /// refreshed; every serialized field that Init uses must already be wired.
        /// </summary>
        public HeroData HeroData
        {
            get { return _heroData; }
            set
            {
                _heroData = value;
                Init();
            }
        }

        public GameObject core;
        public Transform heroModelRootTransform;
        public List<UIToggle> toggleList;
        public List<GameObject> panelList;
        public UILabel labelHeroInfo;
        public UILabel labelComboSkill;
        public UILabel labelChemistry;
        public UILabel labelHeroSoul;

        public HeroViewInfo heroViewInfo;
        public AccessWay.View.AccessWayView accessWayView;
        public ComboSkillPreviewView comboSkillPreviewView;
        public ChemistryPreviewView chemistryPreviewView;

        public UITexture heroTextureBG;
        public UITexture textureDetailBg;

        public UILabel labelModelName;
        public UILabel labelModelDes;

        private bool _hasChosenDefaultTab;

        private void Awake()
        {
            // The detail background texture is loaded in Awake, before Start and before any
            // HeroData assignment.
            textureDetailBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_DETAIL_BG);
        }

        private void Start()
        {
            labelHeroInfo.text = GameBase.Language.Language.GetLanguageById(139000101);
            labelHeroSoul.text = GameBase.Language.Language.GetLanguageById(139000102);
            labelComboSkill.text = GameBase.Language.Language.GetLanguageById(139000103);
            labelChemistry.text = GameBase.Language.Language.GetLanguageById(139000104);

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
        }

        private void Init()
        {
            labelModelName.text = GameBase.Language.Language.GetLanguageById(_heroData.heroNameWordsId);
            labelModelDes.text = GameBase.Language.Language.GetLanguageById(_heroData.heroDescWordsId);

            HeroInfo heroInfo = HeroProxy.instance.GetHero(_heroData.id);
            // When HeroProxy has no HeroInfo for this id, a mock one is built from the id, so the
            // rest of Init still has a hero to show.
            if (heroInfo == null)
                heroInfo = HeroInfo.GetMockInitHeroInfo(_heroData.id);

            // Previous model children are cleared so that repeated HeroData assignments show a
            // single model.
            TransformUtil.ClearChildren(heroModelRootTransform);
            SoldierInstance mSoldierInstance = SoldierInstance.CreateSoldierInstance(heroInfo, "show");
            UIPanel uiPanel = gameObject.GetComponent<UIPanel>();

            // The sorting order is set one above this panel's, so the model renders over the
            // panel's own widgets.
            mSoldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder + 1);
            mSoldierInstance.SoldierHeadView.StarNum = heroInfo.StarLevel;
            mSoldierInstance.SoldierHeadView.nameLabel.color = GameUtil.GetColorByHeroStar(heroInfo.StarLevel);
            mSoldierInstance.SoldierHeadView.ShowNameLabel(false);
            mSoldierInstance.SoldierHeadView.ShowStarView(true);

            mSoldierInstance.transform.SetParent(heroModelRootTransform, false);
            ParticleSystemScaler.SetParticleSystemScale(heroModelRootTransform.gameObject, 0.3f);

            HeroPlayAniAndRotate heroRotate = mSoldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate>();
            heroRotate.isDrag = true;
            heroRotate.isUI = true;
            mSoldierInstance.ShowCapsuleCollider(true);
            // The layer is set on every child as well, so the whole model, not only its root, sits
            // on the NGUI layer.
            TransformUtil.SetLayerRecursion(mSoldierInstance.transform, LayerMask.NameToLayer("NGUI"));
            SoldierInstance soldierInstance = heroModelRootTransform.GetChild(0).GetComponent<SoldierInstance>();
            soldierInstance.PlayAni("win");
            SoundMgr.PlayEff(mSoldierInstance.gameObject, heroInfo.data.soundBattleWin);

            heroTextureBG.material = HeroUtil.LoadHeroBodyMat(heroInfo.data.halfBody);

            heroViewInfo.isShowFate = true;
            heroViewInfo.HeroInfo = heroInfo;

            GameResData resData = new GameResData();
            resData.eGameResType = EGameResType.ITEM;
            // Access ways are looked up for the hero's soul item, not for the hero itself, so that
            // panel lists the access way data of that item.
            resData.subId = HeroData.GetHeroData(heroInfo.data.id).heroSoulID;

            AccessWay.Model.AccessWayData data = AccessWay.Model.AccessWayData.GetAccessWayData(resData.subId, resData.eGameResType);
            accessWayView.SetDataInstantly(resData, data);
            accessWayView.title = GameBase.Language.Language.GetLanguageById(136000001);
            accessWayView.grbvLocalPosition = new Vector3(-152, 154, 0);

            comboSkillPreviewView.SetData(_heroData);

            chemistryPreviewView.HeroInfo = heroInfo;

            // The fourth toggle is reset to visible first, then hidden by zero scale when the hero
            // id is in createPlayerId; the same ids also hide the item counts in HeroButtonView.
            toggleList[3].transform.localScale = Vector3.one;
            GameData gameData = GameData.GetGameData();
            for (int i = 0, n = gameData.createPlayerId.Length; i < n; i++)
            {
                if (_heroData.id == gameData.createPlayerId[i])
                {
                    toggleList[3].transform.localScale = Vector3.zero;
                    break;
                }
            }
        }

        private void RefreshPanels()
        {
            // The loop runs to toggleList's count, so panelList needs at least as many entries,
            // matched by index.
            int n = toggleList.Count;
            for (int i = 0; i < n; i++)
            {
                panelList[i].SetActive(toggleList[i].value);
            }
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Only toggles turning on are handled. The first one refreshes silently, and later ones
        /// also play the UI sound.
        /// </summary>
        public void ClickTag(UIToggle toggle)
        {
            if (toggle.value)
            {
                if (!_hasChosenDefaultTab)
                {
                    _hasChosenDefaultTab = true;
                }
                else
                {
                    SoundMgr.PlayUI(gameObject, Zenlavio.UI.Component.EUISoundType.On);
                }

                RefreshPanels();
            }
        }

        public void ClickClose()
        {
            // RealClose is passed by name to run after the close animation, so renaming it breaks
            // closing.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
    }
}
