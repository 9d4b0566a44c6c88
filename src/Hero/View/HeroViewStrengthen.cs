/*
 * Drives the hero strengthen panel. Assigning a non-null HeroInfo runs SetInfo, which fills
 * current and next-level stat labels, reads the AdvancedData row for the current strengthen level,
 * and fills the level requirement, currency and item cost views. Entry 0 of that row's resArr is
 * treated as the base currency, and the remaining entries fill the itemRes slots.
 * needLevelStrengthen and needCurrencyStrengthen are written by SetInfo and read by
 * ClickStrengthenHandler, so a hero must be assigned before the button is used. The click checks
 * the max level, the hero level, the currency and then the items, and asks HeroController to
 * strengthen the hero only when all of them pass.
 */
namespace Zenlavio.Hero.View
{
    using GameBase;
    using MDebug = GameBase.MDebug;
    using GameBase.Language;
    using Zenlavio;
    using Zenlavio.Equip.View;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Hero;
    using Zenlavio.Hero.Controller;
    using Zenlavio.Hero.Model;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using UnityEngine;

    public class HeroViewStrengthen : AbstractHeroView
    {
        private HeroInfo _heroInfo;

        public UILabel currHeroName;
        public UILabel futureHeroName;
        public NeedResView[] itemRes;
        public UILabel needLevel;
        public UILabel needLevelTitle;
        public UILabel btnLabel;
        public UIGrid grid;
        public UILabel currPhyAttack;
        public UILabel currMagAtk;
        public UILabel currHp;
        public UILabel currPhyDef;
        public UILabel currMagicDef;
        public UILabel nextPhyAttack;
        public UILabel nextMagAtk;
        public UILabel nextHp;
        public UILabel nextPhyDef;
        public UILabel nextMagicDef;
        public UILabel unlockSkillTitle;
        public UILabel strengTitle;
        public UILabel currencyCount;
        private uint needLevelStrengthen;
        private GameResData needCurrencyStrengthen;
        private AdvancedData advance;
        /// <summary>
        /// Captured in Awake so SetNeedRes can put back the designer-set color after it has shown
        /// the shortage color.
        /// </summary>
        private Color32 resLabelColor;

        private void Awake()
        {
            this.resLabelColor = this.currencyCount.color;
        }

        /// <summary>
        /// Passes when the hero's level is at least the requirement read in SetInfo; for example, a
        /// requirement of 30 passes at level 30 and fails at 29.
        /// </summary>
        private bool CheckLevel()
        {
            return (this.needLevelStrengthen <= this.HeroInfo.level);
        }

        /// <summary>
        /// Only active slots are checked, so slots hidden by SetNeedRes never block. The first
        /// failing CheckNeedRes(true) returns false; with no active slots the result stays true.
        /// </summary>
        private bool CheckResource()
        {
            bool result = true;
            int index = 0;
            int length = this.itemRes.Length;
            while (index < length)
            {
                if (this.itemRes[index].gameObject.activeSelf && !this.itemRes[index].CheckNeedRes(true))
                {
                    return false;
                }
                index++;
            }
            return result;
        }

        private bool CheckStrengthenMax()
        {
            // At or above the hero data's cap, no further strengthen is allowed.
            return (this.HeroInfo.StrengthenLevel >= this.HeroInfo.data.strengthenLevelMax);
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure ends the chain; only the max-level
        /// and hero-level failures show an error message here.
        /// </summary>
        public void ClickStrengthenHandler()
        {
            if (this.CheckStrengthenMax())
            {
                Zenlavio.Util.Alert.FlyWordErr(Language.GetLanguageById(0x9A1F1A, new object[0]));
            }
            else if (!this.CheckLevel())
            {
                Zenlavio.Util.Alert.FlyWordErr(Language.GetLanguageById(0x9A1F1D, new object[0]));
            }
            else if (UIUtil.CheckNeedBaseRes(this.needCurrencyStrengthen, (EBaseResType) this.needCurrencyStrengthen.subId))
            {
                // Reached only after the base currency check has passed; the item check then
                // decides whether the request is sent.
                if (this.CheckResource())
                {
                    MDebug.Log("英雄强化");
                    this.SeedStrengthenMessage();
                }
            }
        }

        private void SeedStrengthenMessage()
        {
            HeroController.instance.DoStrengthenHero(this.HeroInfo);
        }

        /// <summary>
        /// Reads _heroInfo directly, so it relies on the setter calling it only for non-null
        /// values.
        /// </summary>
        private void SetInfo()
        {
            // The cost row is keyed by the current strengthen level, not by the next one shown in
            // the preview.
            ushort strengthenLevel = this._heroInfo.StrengthenLevel;
            this.currHeroName.text = this._heroInfo.FullName;
            this.futureHeroName.text = this._heroInfo.FullNameNextStrengthenLv;
            PropertyData heroPD = this._heroInfo.HeroPD;
            this.currPhyAttack.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk), (int) heroPD.GetProperty(EPropertyType.PhyAtk) });
            this.currHp.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.HpMax), (int) heroPD.GetProperty(EPropertyType.HpMax) });
            this.currPhyDef.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.PhyDef), (int) heroPD.GetProperty(EPropertyType.PhyDef) });
            this.currMagicDef.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.MagDef), (int) heroPD.GetProperty(EPropertyType.MagDef) });
            // The next-level values come from the object returned by Copy(): its strengthen level
            // is raised by one, and its skill and property data are recomputed. For example, at
            // level 3 the copy is set to 4 and its properties fill the next labels.
            HeroInfo info = this._heroInfo.Copy();
            info.StrengthenLevel = (ushort) (this._heroInfo.StrengthenLevel + 1);
            info.SetHeroSkillInfo();
            info.SetProperData();
            PropertyData data = info.HeroPD;
            this.nextPhyAttack.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk), (int) data.GetProperty(EPropertyType.PhyAtk) });
            this.nextHp.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.HpMax), (int) data.GetProperty(EPropertyType.HpMax) });
            this.nextPhyDef.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.PhyDef), (int) data.GetProperty(EPropertyType.PhyDef) });
            this.nextMagicDef.text = Language.GetLanguageById(0x9A1F41, new object[] { UIUtil.GetPropertyNameByType(EPropertyType.MagDef), (int) data.GetProperty(EPropertyType.MagDef) });
            // The strengthen id for the current level selects the AdvancedData row that holds both
            // the level requirement and the cost list.
            uint key = this._heroInfo.data.GetStrengthenIdByStrengthenLevel(strengthenLevel);
            this.advance = AdvancedData.GetAdvancedData(key);
            this.needLevelStrengthen = this.advance.heroLv;
            this.needLevel.color = new Color32(0xff, 0xff, 0xff, 0xff);
            this.needLevel.text = Language.GetLanguageById(0x9A1F43, new object[] { this._heroInfo.level, this.needLevelStrengthen });
            // Below the requirement, a different language entry is used with the same two values,
            // the current level and the required level.
            if (this._heroInfo.level < this.needLevelStrengthen)
            {
                this.needLevel.text = Language.GetLanguageById(0x9A1F44, new object[] { this._heroInfo.level, this.needLevelStrengthen });
            }
            // Without an unlock skill only the title text is shown. Otherwise the skill's name,
            // its required strengthen level and its broken-up description are appended after a
            // newline.
            SkillData unLockSkill = HeroUtil.GetUnLockSkill(this._heroInfo);
            this.unlockSkillTitle.text = Language.GetLanguageById(0x9A1F3F, new object[0]);
            string str2 = string.Empty;
            if (unLockSkill != null)
            {
                str2 = Language.GetLanguageById(0x9A1F4B, new object[] { Language.GetLanguageById(unLockSkill.nameWordsId, new object[0]), unLockSkill.needHeroStrengthenLv }) + "\n" + UIUtil.BreakSkillDesc(unLockSkill);
            }
            this.unlockSkillTitle.text = this.unlockSkillTitle.text + str2;
            // resArr needs at least one entry. Entry 0 is the currency, so the item count passed
            // on excludes it; for example, 3 entries give 2 item slots.
            this.needCurrencyStrengthen = this.advance.resArr[0];
            this.SetNeedRes();
            this.SetNeedResPosition((uint) (this.advance.resArr.Length - 1));
        }

        /// <summary>
        /// Slot i shows resArr[i + 1], and the currency label is colored according to what the
        /// player owns.
        /// </summary>
        private void SetNeedRes()
        {
            uint baseRes = GameProxy.instance.GetBaseRes((EBaseResType) this.needCurrencyStrengthen.subId);
            // When the cost exceeds the owned amount, the label turns white and uses a formatted
            // language entry. For example, needing 500 while owning 300 shows the shortage text;
            // otherwise the captured color and the plain number are used.
            if (this.needCurrencyStrengthen.count > baseRes)
            {
                this.currencyCount.color = new Color32(0xff, 0xff, 0xff, 0xff);
                this.currencyCount.text = Language.GetLanguageById(0x9ED856, new object[] { this.needCurrencyStrengthen.count });
            }
            else
            {
                this.currencyCount.color = this.resLabelColor;
                this.currencyCount.text = this.needCurrencyStrengthen.count.ToString();
            }
            int index = 0;
            int length = this.itemRes.Length;
            while (index < length)
            {
                // Every slot is hidden first so that slots from an earlier, longer cost list don't
                // stay visible. CheckResource relies on activeSelf to skip the hidden ones.
                this.itemRes[index].gameObject.SetActive(false);
                index++;
            }
            int num3 = 1;
            int num4 = this.advance.resArr.Length;
            // Starts at 1 to skip the currency entry. itemRes needs at least resArr.Length - 1
            // slots for this indexing.
            while (num3 < num4)
            {
                this.itemRes[num3 - 1].gameObject.SetActive(true);
                this.itemRes[num3 - 1].SetInfo(this.advance.resArr[num3], 75f);
                num3++;
            }
        }

        /// <summary>
        /// Only counts 1 to 3 change the layout; any other count keeps the grid's previous
        /// position, cell width and pivot.
        /// </summary>
        private void SetNeedResPosition(uint count)
        {
            if (count == 1)
            {
                this.grid.transform.localPosition = new Vector3(-100f, -110f, 0f);
                // A zero cell width suits a single item, which has no neighbor to space from.
                this.grid.cellWidth = 0f;
                this.grid.pivot = UIWidget.Pivot.Center;
            }
            else if (count == 2)
            {
                this.grid.transform.localPosition = new Vector3(-100f, -110f, 0f);
                this.grid.cellWidth = 120f;
                this.grid.pivot = UIWidget.Pivot.Center;
            }
            else if (count == 3)
            {
                this.grid.transform.localPosition = new Vector3(-100f, -110f, 0f);
                this.grid.cellWidth = 85f;
                this.grid.pivot = UIWidget.Pivot.Center;
            }
            // Called in every case so that the newly activated slots are laid out.
            this.grid.Reposition();
        }

        private void Start()
        {
            this.btnLabel.text = Language.GetLanguageById(0x9A1D3C, new object[0]);
            this.needLevelTitle.text = Language.GetLanguageById(0x9A1F3E, new object[0]);
            this.strengTitle.text = Language.GetLanguageById(0x9A1F40, new object[0]);
        }

        public override HeroInfo HeroInfo
        {
            get
            {
                return this._heroInfo;
            }
            set
            {
                // Assigning null stores it without a refresh, so the labels keep showing the
                // previous hero.
                this._heroInfo = value;
                if (this._heroInfo != null)
                {
                    this.SetInfo();
                }
            }
        }
    }
}
