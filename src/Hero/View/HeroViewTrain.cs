/*
 * Runs the hero training panel, where holding an item feeds experience to a hero. ClickItem starts
 * AddExpByItem, which lowers a local copy of the owned count one item at a time, lets
 * HeroController accept or refuse each item, and changes the wait interval as the press delay
 * passes thresholds in a speed table. Release stops that loop and sends one train request for
 * lastCount - newCount items. When HeroProxy reports new experience through SetExpHandler, the
 * amount is added to target and WaiByScrollExp moves the slider toward it, carrying across level
 * boundaries and triggering the level-up tip. Proxy events are subscribed in Start and removed in
 * OnDestroy, and switching heroes cancels running loops and the tip animation.
 */
namespace Zenlavio.Hero.View
{
    using GameBase;
    using GameBase.Language;
    using Zenlavio;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Hero;
    using Zenlavio.Hero.Controller;
    using Zenlavio.Hero.Model;
    using Zenlavio.Item.Model;
    using Zenlavio.Mgr;
    using Zenlavio.ResSystemTips;
    using Zenlavio.UI;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class HeroViewTrain : AbstractHeroView
    {
        /// <summary>
        /// Holds the data id of the last hero shown and is -1 before any hero is set. The HeroInfo
        /// setter resets the slider when the id differs.
        /// </summary>
        private int oldID = -1;
        /// <summary>
        /// Multiplier in the per-frame scroll step computed in SetExpHandler.
        /// </summary>
        private float speed = 4f;
        public float tweenDuration = 1.5f;
        private HeroInfo _heroInfo;
        public UILabel expLabel;
        public UILabel expContentLabel;
        public UISlider expSlider;
        public UILabel heroLevel;
        public UILabel title;
        public UILabel levelTip;
        public HeroViewTrainItem heroViewTrainItemTemplate;
        public UIGrid heroViewTrainItemParent;
        /// <summary>
        /// Seconds between items in AddExpByItem, taken from speeds each time the press delay
        /// passes another key.
        /// </summary>
        private float levelUpSpeed;
        private List<HeroViewTrainItem> _heroViewTrainItemList;
        /// <summary>
        /// The pressed item's per-item experience, refreshed on each pass of AddExpByItem and used
        /// by SetExpHandler as the amount to animate.
        /// </summary>
        private uint exp;
        private uint expMax;
        private uint oldLevel;
        /// <summary>
        /// ulong.MaxValue means no hero has gained experience since the last hero change.
        /// SetLevelHandler shows the tip only when this equals the current hero's guid.
        /// </summary>
        private ulong addExpHeroID = ulong.MaxValue;
        /// <summary>
        /// Experience still to be animated. A value of 0 means no scroll is running, which both
        /// SetExpHandler and AddExpByItem test.
        /// </summary>
        private float target;
        private float factor;
        private TweenAlpha ta;
        private Dictionary<float, float> speeds;
        private int index;
        /// <summary>
        /// Keys of speeds in enumeration order; index walks through them as press-delay thresholds.
        /// </summary>
        private List<float> keys;
        /// <summary>
        /// Server time of the last accepted click. A click within 1,500,000 ticks of 100 ns (0.15
        /// s) is ignored.
        /// </summary>
        private long tempServerTme;
        /// <summary>
        /// Set by each click; Release sends a request only when the latest click was accepted.
        /// </summary>
        private bool canLevelUp;
        /// <summary>
        /// The owned count when the press began, compared with newCount, the count lowered locally
        /// for each accepted item; their difference is the quantity requested on Release.
        /// </summary>
        private uint lastCount;
        private uint newCount;
        private ItemInfo trainItem;
        /// <summary>
        /// Caps the items consumed per press; int.MaxValue leaves it effectively unlimited. It is
        /// decremented in AddExpByItem and reset to int.MaxValue in Awake.
        /// </summary>
        public int limitAddExpByItemNum = 0x7fffffff;

        private void Awake()
        {
            this.limitAddExpByItemNum = 0x7fffffff;
        }

        /// <summary>
        /// Each pass updates the interval, records the item's experience, and consumes one item.
        /// The loop ends when the item is missing or its count is zero, when newCount reaches zero,
        /// when CanTrainHero refuses, or when the limit is reached.
        /// </summary>
        private IEnumerator AddExpByItem(HeroViewTrainItem heroViewTrainItem)
        {
            GameResData res = heroViewTrainItem.GameResData;
            ItemInfo item = ItemProxy.instance.GetItemInfo(res.subId);
            this.trainItem = item;
            while (true)
            {
                // Once index has passed the last key, the last key stays selected and the interval
                // no longer changes. For example, with keys 0.5 and 1.0, after both are passed num
                // stays 1.0.
                float num = (this.index >= this.keys.Count) ? this.keys[this.index - 1] : this.keys[this.index];
                // A key is consumed only after the press delay reaches it, so the interval changes
                // at most once per pass.
                if ((this.index < this.keys.Count) && (num <= (float) HeroProxy.instance.GetPressDelay()))
                {
                    this.index++;
                    this.levelUpSpeed = this.speeds[num];
                }
                this.exp = heroViewTrainItem.Exp;
                // When no scroll is pending, the level the next animation starts from is captured
                // here.
                if (this.target == 0f)
                {
                    this.oldLevel = this._heroInfo.level;
                }
                if (((item == null) || (item.m_uiCount == 0)) || (this.newCount == 0))
                {
                    break;
                }
                // The count is lowered before asking CanTrainHero and restored if the answer is
                // no, so newCount drops only for accepted items.
                this.newCount--;
                if (!HeroController.instance.CanTrainHero(this._heroInfo, res.subId, this.exp, heroViewTrainItem, this.newCount))
                {
                    this.newCount++;
                    break;
                }
                if (--this.limitAddExpByItemNum <= 0)
                {
                    break;
                }
                yield return new WaitForSeconds(this.levelUpSpeed);
            }
        }

        /// <summary>
        /// Reassigning each item's GameResData to itself reruns its setter, which refreshes the
        /// icon and the owned count; the event's list is not read.
        /// </summary>
        private void AddItemHandler(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
        {
            int index = 0;
            int count = this._heroViewTrainItemList.Count;
            while (index < count)
            {
                this._heroViewTrainItemList[index].GameResData = this._heroViewTrainItemList[index].GameResData;
                index++;
            }
        }

        public void ClickAddBtn(HeroViewTrainItem heroViewTrainItem)
        {
            GameResData res = heroViewTrainItem.GameResData;
            ResSystemTips.ShowResTips(res, ResTipsType.Lack, null);
        }

        public void ClickItem(HeroViewTrainItem heroViewTrainItem)
        {
            // Debounce against repeated clicks: a too-early click also clears canLevelUp, so the
            // Release that follows sends nothing.
            if ((GameProxy.instance.ServerTimeTicks100NS - this.tempServerTme) < 1500000L)
            {
                this.canLevelUp = false;
            }
            else
            {
                this.canLevelUp = true;
                GameResData res = heroViewTrainItem.GameResData;
                ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(res.subId);
                if (itemInfo == null)
                {
                    this.canLevelUp = false;
                    ResSystemTips.ShowResTips(res, ResTipsType.Lack, null);
                }
                else
                {
                    HeroProxy.instance.SetClickItemServerTime();
                    // The speed table, the index and both counts are reset on every accepted
                    // press, so each press starts again from the first threshold.
                    this.speeds = GameData.GetGameData().GetLevelUpSpeed();
                    this.keys = new List<float>(this.speeds.Keys);
                    this.index = 0;
                    this.lastCount = itemInfo.m_uiCount;
                    this.newCount = itemInfo.m_uiCount;
                    this.tempServerTme = GameProxy.instance.ServerTimeTicks100NS;
                    // The loop is started by name so that this named stop can end any loop still
                    // running from an earlier press before the new one begins.
                    base.StopCoroutine("AddExpByItem");
                    base.StartCoroutine("AddExpByItem", heroViewTrainItem);
                }
            }
        }

        /// <summary>
        /// One view per configured training item is cloned from the template under the grid.
        /// SetParent with false keeps the template's local transform.
        /// </summary>
        private void InitConsumeItem()
        {
            this._heroViewTrainItemList = new List<HeroViewTrainItem>();
            GameResData[] trainingItemList = GameData.GetGameData().TrainingItemList;
            Transform transform = this.heroViewTrainItemParent.transform;
            int index = 0;
            int length = trainingItemList.Length;
            while (index < length)
            {
                GameObject item = UnityEngine.Object.Instantiate(this.heroViewTrainItemTemplate.gameObject) as GameObject;
                item.SetActive(true);
                item.transform.SetParent(transform, false);
                HeroViewTrainItem component = item.GetComponent<HeroViewTrainItem>();
                component.GameResData = trainingItemList[index];
                this._heroViewTrainItemList.Add(component);
                index++;
            }
            this.heroViewTrainItemParent.Reposition();
            // Needs _heroInfo to be set already, since the slider is initialized from its level
            // and experience.
            this.expMax = HeroExpData.GetHeroExp(this._heroInfo.level);
            this.expSlider.value = (float) this._heroInfo.exp / (float) this.expMax;
        }

        private void OnDestroy()
        {
            this.UnRegisterChange();
        }

        private void RegisterChange()
        {
            HeroProxy.instance.setExpHandler += new HeroProxy.SetExpHandler(this.SetExpHandler);
            ItemProxy.instance.Event_AddItemHandler += new ItemProxy.AddItemHandler(this.AddItemHandler);
            ItemProxy.instance.Event_RemoveItemHandler += new ItemProxy.RemoveItemHandler(this.RemoveItem);
        }

        public void Release()
        {
            // For example, with 10 owned and 3 accepted by the loop, newCount is 7 and the request
            // is for 3 items. The mask view is shown before the request is sent.
            if ((this.trainItem != null) && this.canLevelUp)
            {
                Zenlavio.Util.Alert.ShowMaskView();
                uint num = this.lastCount - this.newCount;
                base.StopCoroutine("AddExpByItem");
                HeroController.instance.RequestTrainHero(this._heroInfo, this.trainItem.data.itemId, num);
            }
        }

        /// <summary>
        /// Does the same refresh as AddItemHandler when items are removed.
        /// </summary>
        private void RemoveItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
        {
            int index = 0;
            int count = this._heroViewTrainItemList.Count;
            while (index < count)
            {
                this._heroViewTrainItemList[index].GameResData = this._heroViewTrainItemList[index].GameResData;
                index++;
            }
        }

        private void SetLevelHandler()
        {
            // Only the hero that received experience shows the tip. While a TweenAlpha call is
            // still pending, further level-ups don't schedule another one; the tip shows fully
            // opaque and starts fading after 1 s.
            if (this.addExpHeroID == this._heroInfo.guid)
            {
                if (!base.IsInvoking("TweenAlpha"))
                {
                    this.levelTip.alpha = 1f;
                    base.Invoke("TweenAlpha", 1f);
                }
            }
        }

        private void TweenAlpha()
        {
            this.ta.ResetToBeginning();
            this.ta.PlayForward();
        }

        /// <summary>
        /// Events for other heroes are ignored. If no scroll is running, a new WaiByScrollExp
        /// starts from oldExp; otherwise the amount is added to target and the step is recomputed
        /// for the running scroll.
        /// </summary>
        private void SetExpHandler(ulong guid, uint oldExp, uint newExp)
        {
            if (this._heroInfo.guid == guid)
            {
                this.UpdateItemNum();
                this.addExpHeroID = guid;
                SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIupwin);
                if (this.target == 0f)
                {
                    this.target = this.exp;
                    // Step per frame = deltaTime × target × speed. For example, 0.02 × 100 × 4 =
                    // 8, so 100 experience scrolls in about 13 frames.
                    this.factor = (Time.deltaTime * this.target) * this.speed;
                    base.StartCoroutine(this.WaiByScrollExp(oldExp));
                    this.UpdateExp();
                }
                else
                {
                    this.target += this.exp;
                    this.factor = (Time.deltaTime * this.target) * this.speed;
                }
            }
        }

        private void Start()
        {
            // The tip stays hidden and its tween disabled until a level-up. The items and the
            // event subscriptions are created after the labels are set.
            this.ta = this.levelTip.gameObject.GetComponent<TweenAlpha>();
            this.ta.duration = this.tweenDuration;
            this.expLabel.text = Language.GetLanguageById(0x9A4433);
            this.levelTip.text = Language.GetLanguageById(0x9D517B);
            this.title.text = Language.GetLanguageById(0x9A1F48);
            this.ta.enabled = false;
            this.levelTip.alpha = 0f;
            // _heroInfo has to be assigned before Start, because InitConsumeItem reads its level
            // and experience.
            this.InitConsumeItem();
            this.RegisterChange();
        }

        /// <summary>
        /// temp tracks the experience shown within oldLevel. When it reaches that level's max, the
        /// overflow carries into the next level. For example, with max 200, temp 195 and a step of
        /// 8, temp becomes 203, the level rises and temp becomes 3.
        /// </summary>
        private IEnumerator WaiByScrollExp(uint old)
        {
            uint expTempMax = HeroExpData.GetHeroExp(this.oldLevel);
            float temp = old;
            while (this.target > 0f)
            {
                this.target -= this.factor;
                if (this.target <= 0f)
                {
                    this.target = 0f;
                    this.factor = 0f;
                }
                temp += this.factor;
                if (temp >= expTempMax)
                {
                    this.SetLevelHandler();
                    this.oldLevel++;
                    temp -= expTempMax;
                    expTempMax = HeroExpData.GetHeroExp(this.oldLevel);
                    this.expSlider.value = temp / expTempMax;
                }
                else
                {
                    this.expSlider.value = temp / expTempMax;
                }
                yield return new WaitForEndOfFrame();
            }
            // After the scroll, the slider is set to the hero's actual experience, so the float
            // steps leave no drift.
            expTempMax = HeroExpData.GetHeroExp(this._heroInfo.level);
            this.expSlider.value = (float) this._heroInfo.exp / (float) expTempMax;
            base.StopCoroutine("WaiByScrollExp");
        }

        private void UnRegisterChange()
        {
            HeroProxy.instance.setExpHandler -= new HeroProxy.SetExpHandler(this.SetExpHandler);
            ItemProxy.instance.Event_AddItemHandler -= new ItemProxy.AddItemHandler(this.AddItemHandler);
            ItemProxy.instance.Event_RemoveItemHandler -= new ItemProxy.RemoveItemHandler(this.RemoveItem);
        }

        private void UpdateExp()
        {
            base.StopCoroutine("WaiByScrollExp");
            this.expMax = HeroExpData.GetHeroExp(this._heroInfo.level);
            this.heroLevel.text = Language.GetLanguageById(0x9A1F47, new object[] { this._heroInfo.level });
            // Experience is capped at the level max for display; for example, 250 with a max of
            // 200 shows 200/200.
            this.expContentLabel.text = string.Format("{0}/{1}", (this._heroInfo.exp <= this.expMax) ? this._heroInfo.exp : this.expMax, this.expMax);
        }

        private void UpdateItemNum()
        {
            // The list is null until Start has run InitConsumeItem, and HeroInfo can be assigned
            // before then.
            if (this._heroViewTrainItemList != null)
            {
                int index = 0;
                int count = this._heroViewTrainItemList.Count;
                while (index < count)
                {
                    this._heroViewTrainItemList[index].UpdateShow();
                    index++;
                }
            }
        }

        public List<HeroViewTrainItem> HeroViewTrainItemList =>
            this._heroViewTrainItemList;

        public override HeroInfo HeroInfo
        {
            get
            {
                return this._heroInfo;
            }
            set
            {
                // Switching heroes cancels pending tip calls and both loops and hides the tip, so
                // nothing from the previous hero plays on the new one. Assigning the same hero
                // skips all of this.
                if (this._heroInfo != value)
                {
                    base.CancelInvoke();
                    this.addExpHeroID = ulong.MaxValue;
                    base.StopCoroutine("WaiByScrollExp");
                    base.StopCoroutine("AddExpByItem");
                    // ta is only fetched in Start, so an earlier assignment finds it null.
                    if (this.ta != null)
                    {
                        this.ta.enabled = false;
                    }
                    if (this.levelTip != null)
                    {
                        this.levelTip.alpha = 0f;
                    }
                }
                this._heroInfo = value;
                if (this._heroInfo != null)
                {
                    this.UpdateExp();
                    this.UpdateItemNum();
                    // The slider is reset only when the hero data id changes, so reassigning the
                    // same hero doesn't jump its bar.
                    if (this.oldID != this._heroInfo.data.id)
                    {
                        this.expMax = HeroExpData.GetHeroExp(this._heroInfo.level);
                        this.expSlider.value = (float) this._heroInfo.exp / (float) this.expMax;
                    }
                    this.oldID = (int) this._heroInfo.data.id;
                }
            }
        }
    }
}
