/*
 * Panel that compares a hero's current star level with the next one and starts a star upgrade.
 * Assigning a non-null HeroInfo runs SetInfo, which fills names, star rows, growth values and base
 * attributes for the hero and for a copy set to the next star level, then shows either the
 * max-star label or the gold cost and the soul item needed. needCurrencyStar is written by SetInfo
 * and read by ClickStarHandler, so a click relies on SetInfo having run for a hero below its
 * maximum star. Awake caches the cost label's starting color so SetInfo can restore it after
 * showing the shortage style. ClickStarHandler checks the maximum star, the base resource and the
 * shown items in that order before calling HeroController.DoStarHero.
 */
using UnityEngine;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.ResSystemTips;
using Zenlavio.Battle;

namespace Zenlavio.Hero.View
{
    public class HeroViewStar : AbstractHeroView
    {
        public HeroStrengthenResView[] itemRes;
        public UILabel currHeroName;
        public UILabel futureHeroName;
        public StarView currStar;
        public StarView nextStar;
        public UILabel btnLabel;
        public UIGrid grid;
        public UILabel starTitle;
        public UILabel currencyCount;
        /// <summary>
        /// Gold cost for the next star, set only in the below-max branch of SetInfo.
        /// </summary>
        private GameResData needCurrencyStar;
        public UIGrid currStarGrid;
        public UIGrid nextStarGrid;

        public UILabel currForceGrow;
        public UILabel currCommandGrow;
        public UILabel currIntelligenceGrow;

        public UILabel currForce;
        public UILabel currCommand;
        public UILabel currIntelligence;

        public UILabel nextForceGrow;
        public UILabel nextCommandGrow;
        public UILabel nextIntelligenceGrow;

        public UILabel nextForce;
        public UILabel nextCommand;
        public UILabel nextIntelligence;
        public UILabel maxStar;

        public UIButton upgradeStarBtn;
        public UISprite upgradeCurrencyIcon;
        private HeroInfo _heroInfo;
        public override HeroInfo HeroInfo
        {
            get { return _heroInfo; }
            set 
            {
                _heroInfo = value;
                if (_heroInfo != null)
                {
                    SetInfo();
                }
            }
        }

      
        private Color32 resLabelColor;
        void Awake()
        {
            // Captured in Awake before SetInfo can recolor the label, so it holds the label's
            // original color.
            resLabelColor = (Color32)currencyCount.color;
        }

        void Start()
        {
            btnLabel.text = Language.GetLanguageById(10100030u);
            starTitle.text = Language.GetLanguageById(10100518u);
            maxStar.text = Language.GetLanguageById(10100536u);
        }

        private void SetInfo()
        {
            // The preview star is capped at 6: star 2 previews 3, while star 6 or higher previews
            // 6.
            byte nextStarLevel = _heroInfo.StarLevel >= 6 ? (byte)6 : (byte)(_heroInfo.StarLevel + 1);
            // For the main hero both name labels show the player's name instead of the hero's
            // localized name.
            if (HeroInfo.data.id == GameUtil.GetMainHeroId())
                currHeroName.text = futureHeroName.text = GameProxy.instance.PlayerInfo.playerName;
            else
            {
                currHeroName.text = Language.GetLanguageById(_heroInfo.data.heroNameWordsId);
                futureHeroName.text = Language.GetLanguageById(_heroInfo.data.heroNameWordsId);
            }
            currHeroName.color = GameUtil.GetColorByHeroStar(_heroInfo.StarLevel);
            futureHeroName.color = GameUtil.GetColorByHeroStar(nextStarLevel);

            currStar.StarNum = _heroInfo.StarLevel;
            nextStar.StarNum = nextStarLevel;

            currStarGrid.Reposition();
            nextStarGrid.Reposition();
            // A star level of 0 shows 0 growth and skips the per-star lookup.
            currForceGrow.text = Language.GetLanguageById(10100519u, _heroInfo.StarLevel <= 0 ? 0 : _heroInfo.data.GetstrengthGrowByStar(_heroInfo.StarLevel));
            currCommandGrow.text = Language.GetLanguageById(10100520u, _heroInfo.StarLevel <= 0 ? 0 : _heroInfo.data.GetCommandGrowByStar(_heroInfo.StarLevel));
            currIntelligenceGrow.text = Language.GetLanguageById(10100521u, _heroInfo.StarLevel <= 0 ? 0 : _heroInfo.data.GetIntelligenceGrowByStar(_heroInfo.StarLevel));

            // Base attributes are computed by BattleUtil with the maze sortie type, for the
            // current hero here and for the next-star copy below.
            currForce.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Force), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Force,_heroInfo,ESortieHeroType.maze));
            currCommand.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Command), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Command,_heroInfo,ESortieHeroType.maze));
            currIntelligence.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Intelligence), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Intelligence,_heroInfo,ESortieHeroType.maze));

            // Next-star values are read from the result of Copy after its StarLevel is set to the
            // capped preview level.
            HeroInfo nextHeroinfo = _heroInfo.Copy();
            nextHeroinfo.StarLevel = nextStarLevel;

            nextForceGrow.text = Language.GetLanguageById(10100519u, nextHeroinfo.StarLevel <= 0 ? 0 : nextHeroinfo.data.GetstrengthGrowByStar(nextHeroinfo.StarLevel));
            nextCommandGrow.text = Language.GetLanguageById(10100520u, nextHeroinfo.StarLevel <= 0 ? 0 : nextHeroinfo.data.GetCommandGrowByStar(nextHeroinfo.StarLevel));
            nextIntelligenceGrow.text = Language.GetLanguageById(10100521u, nextHeroinfo.StarLevel <= 0 ? 0 : nextHeroinfo.data.GetIntelligenceGrowByStar(nextHeroinfo.StarLevel));


            nextForce.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Force), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Force,nextHeroinfo,ESortieHeroType.maze));
            nextCommand.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Command), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Command,nextHeroinfo,ESortieHeroType.maze));
            nextIntelligence.text = Language.GetLanguageById(10100545u, UIUtil.GetPropertyNameByType(EPropertyType.Intelligence), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Intelligence,nextHeroinfo,ESortieHeroType.maze));


            // All resource slots are hidden first; only itemRes[0] is shown again below, so
            // CheckResource only considers that one.
            for (int i = 0, n = itemRes.Length; i < n; i++)
            {
                itemRes[i].gameObject.SetActive(false);
            }
            // Max state is judged by data.starMax, not by the cap of 6 used for the preview.
            if (_heroInfo.StarLevel >= HeroInfo.data.starMax)
            {
                maxStar.gameObject.SetActive(true);
                upgradeStarBtn.gameObject.SetActive(false);
                upgradeCurrencyIcon.gameObject.SetActive(false);
                currencyCount.gameObject.SetActive(false);
            }
            else
            {
                maxStar.gameObject.SetActive(false);
                upgradeStarBtn.gameObject.SetActive(true);
                upgradeCurrencyIcon.gameObject.SetActive(true);
                currencyCount.gameObject.SetActive(true);

                // Costs are looked up at index nextStarLevel - 2, one below the current star: a
                // hero at star 3 previews 4 and reads index 2.
                needCurrencyStar = new GameResData() { eGameResType = EGameResType.RES, subId = 103, count = _heroInfo.data.GetUpgradeStarGoldNumByStar((byte)(nextStarLevel -2))   };
                GameResData temp = new GameResData() { eGameResType = EGameResType.ITEM, subId = _heroInfo.data.heroSoulID, count = _heroInfo.data.GetUpgradeStarSoulNumByStar((byte)(nextStarLevel - 2))  };
                // The cost's subId is cast to EBaseResType to read how much of that resource the
                // player holds.
                uint num = GameProxy.instance.GetBaseRes((EBaseResType)(int)needCurrencyStar.subId);
                // When the cost exceeds the holding the label turns white and uses a formatted
                // text; otherwise the cached color and the plain number are restored.
                if (needCurrencyStar.count > num)
                {
                    currencyCount.color = new Color32(255, 255, 255, 255);
                    currencyCount.text = Language.GetLanguageById(10410070u, needCurrencyStar.count);
                }
                else
                {
                    currencyCount.color = resLabelColor;
                    currencyCount.text = needCurrencyStar.count.ToString();
                }
                itemRes[0].gameObject.SetActive(true);
                itemRes[0].SetInfo(temp);
                // One resource item is shown, so the grid uses the single-item layout.
                SetNeedResPosition(1);
            }
        }
        private void SetNeedResPosition(uint count)
        {
            // 1 item: zero cell width, centered; 2 items: 120-pixel cells at the same position; 3
            // or any other count changes nothing before Reposition.
            if (count == 1)
            {
                grid.transform.localPosition = new Vector3(-90, -110, 0);
                grid.cellWidth = 0;
                grid.pivot = UIWidget.Pivot.Center;
            }
            else if (count == 2)
            {
                grid.transform.localPosition = new Vector3(-90, -110, 0);
                grid.cellWidth = 120;
                grid.pivot = UIWidget.Pivot.Center;
            }
            else if (count == 3)
            {

            }
            grid.Reposition();
        }

        private void SeedStarMessage()
        {
            HeroController.instance.DoStarHero(HeroInfo);
        }

        private bool CheckStarLevelMax()
        {
            if (HeroInfo.StarLevel >= HeroInfo.data.starMax)
            {
                return true;
            }
            return false;
        }
        public void ClickStarHandler()
        {
            // Checks run in order and the first failure stops the click: max star shows an error
            // message, then the gold check, then the item check.
            if (CheckStarLevelMax())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10100566u));
                return;
            }
           
            // Uses the cost computed by the most recent SetInfo.
            if (!UIUtil.CheckNeedBaseRes(needCurrencyStar, (EBaseResType)(int)needCurrencyStar.subId))
            {
                return;
            }
            if (!CheckResource())
            {
                return;
            }
            SeedStarMessage();
        }

        /// <summary>
        /// Every active slot is checked with no early exit; the result is false if any active item
        /// is short and true when no slot is active.
        /// </summary>
        private bool CheckResource()
        {
            bool result = true;
            for (int i = 0, n = itemRes.Length; i < n; i++)
            {
                if (itemRes[i].gameObject.activeSelf)
                {
                    if (!itemRes[i].IsEnough())
                    {
                        result = false;                   
                    }
                }                
            }
            return result;
        }

    }
}
