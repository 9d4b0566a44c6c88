/*
 * Previews a hero's wing levels. Assigning HeroInfo starts at the level after the hero's current
 * one, or at the current one when it is already the last. The left and right handlers step through
 * the levels and wrap at both ends. Each step looks up WingsData by wingsID[level - 1], assigns it
 * to the inherited wd, updates the stars, name and property text, rebuilds the model and restarts
 * the effect.
 */
namespace Zenlavio.Hero.View
{
    using Zenlavio;
    using Zenlavio.Equip.View;
    using Zenlavio.Game.Model;
    using Zenlavio.Hero.Model;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using System;
    using UnityEngine;

    public class HeroWingPreviewView : AbstractHeroWings
    {
        private HeroInfo _heroInfo;
        public StarView starView;
        public UILabel addProperPropertyLabel;
        public UILabel wingsName;
        /// <summary>
        /// Levels are 1-based: the min is 1 and the max is the number of wing ids, so level n reads
        /// wingsID[n - 1].
        /// </summary>
        private int minWingsLv;
        private int maxWingsLv;
        private int currWingsLv;
        public GameObject effect;

        public void LeftChangeWingsHandler()
        {
            Debug.LogWarning(this.currWingsLv);
            // Decrement, then wrap; for example, with 5 levels, going left from 1 gives 0, which
            // wraps to 5.
            this.currWingsLv--;
            Debug.LogWarning(this.currWingsLv);
            this.SetWingsLv();
            this.starView.StarNum = (byte) this.currWingsLv;
            Debug.LogWarning(this.currWingsLv - 1);
            this.wd = WingsData.GetWingsData(this.HeroInfo.data.wingsID[this.currWingsLv - 1]);
            this.wingsName.text = this.wd.NameWithColor;
            this.addProperPropertyLabel.text = UIUtil.GetPropertyDataDescribe(PropertyData.CalProperty(this.wd.wingsBaseValue, this.wd.wingsAddValue, 0), PropertyData.CalProperty(this.wd.wingsBasePercent, this.wd.wingsAddPercent, 0), false, false);
            this.CreateModel();
            this.effect.SetActive(false);
            // Turning the effect off and on again restarts it on each step.
            this.effect.SetActive(true);
        }

        private void OnEnable()
        {
            // The effect stays hidden until the first level change after enabling.
            this.effect.SetActive(false);
        }

        public void RightChangeWingsHandler()
        {
            // With 5 levels, going right from 5 gives 6, which wraps to 1.
            this.currWingsLv++;
            this.SetWingsLv();
            this.starView.StarNum = (byte) this.currWingsLv;
            this.wd = WingsData.GetWingsData(this.HeroInfo.data.wingsID[this.currWingsLv - 1]);
            this.wingsName.text = this.wd.NameWithColor;
            this.addProperPropertyLabel.text = UIUtil.GetPropertyDataDescribe(PropertyData.CalProperty(this.wd.wingsBaseValue, this.wd.wingsAddValue, 0), PropertyData.CalProperty(this.wd.wingsBasePercent, this.wd.wingsAddPercent, 0), false, false);
            this.CreateModel();
            this.effect.SetActive(false);
            this.effect.SetActive(true);
        }

        private void SetInfo()
        {
            this.currWingsLv = (int) this.HeroInfo.WingLv;
            // Previews the next wing level unless the hero already has the last one. For example,
            // WingLv 2 of 5 previews 3, and WingLv 5 of 5 previews 5.
            if (this.currWingsLv != this._heroInfo.data.wingsID.Count)
            {
                this.currWingsLv++;
            }
            this.minWingsLv = 1;
            this.maxWingsLv = this.HeroInfo.data.wingsID.Count;
            this.SetWingsLv();
            this.wd = WingsData.GetWingsData(this.HeroInfo.data.wingsID[this.currWingsLv - 1]);
            this.starView.StarNum = (byte) this.currWingsLv;
            this.wingsName.text = this.wd.NameWithColor;
            this.addProperPropertyLabel.text = UIUtil.GetPropertyDataDescribe(PropertyData.CalProperty(this.wd.wingsBaseValue, this.wd.wingsAddValue, 0), PropertyData.CalProperty(this.wd.wingsBasePercent, this.wd.wingsAddPercent, 0), false, false);
        }

        /// <summary>
        /// Wraps instead of clamping: below the min jumps to the max, and above the max jumps to
        /// the min.
        /// </summary>
        private void SetWingsLv()
        {
            if (this.currWingsLv < this.minWingsLv)
            {
                this.currWingsLv = this.maxWingsLv;
            }
            if (this.currWingsLv > this.maxWingsLv)
            {
                this.currWingsLv = this.minWingsLv;
            }
        }

        private void Start()
        {
            // SetInfo doesn't build the model, so the first model comes from here.
            this.CreateModel();
        }

        public override HeroInfo HeroInfo
        {
            get
            {
                return this._heroInfo;
            }
            set
            {
                this._heroInfo = value;
                if (this._heroInfo != null)
                {
                    this.SetInfo();
                }
            }
        }
    }
}
