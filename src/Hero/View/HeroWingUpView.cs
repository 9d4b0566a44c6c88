/*
 * Shows a hero's current and next wing tier with their property text, the lucky-rate bar, the
 * upgrade cost and a star count. It sends upgrade requests either on a click or in a timed,
 * repeating auto mode. Setting HeroInfo drives the refresh: SetInfo loads the current tier into
 * wd, and SetNeedRes, the upgrade methods and both coroutines then read wd. Item add and remove
 * events refresh the cost display, and rate-change events from HeroProxy animate the bar through
 * SliderEffect. The IsAuto setter starts and stops the WaitByDurationTime coroutine by its name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio;
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.ResSystemTips;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class HeroWingUpView : AbstractHeroWings
	{
		public override HeroInfo HeroInfo
		{
			get
			{
				return this._heroInfo;
			}
			set
			{
				this._heroInfo = value;
				// defaultColor is read from needTotalResCount once, on the first set and before
				// SetInfo runs, so it holds the label's starting color before SetNeedRes can turn
				// it white; later non-shortage displays restore this color.
				if (!this.isInit)
				{
					this.isInit = true;
					this.defaultColor = this.needTotalResCount.color;
				}
				if (this._heroInfo != null)
				{
					this.SetInfo();
					// All arrows are hidden first, then one arrow is shown per non-zero property
					// (flat plus percent), capped at arrowList.Count; e.g. 3 flat and 2 percent
					// properties with 4 arrows shows all 4.
					int i = 0;
					int count = this.arrowList.Count;
					while (i < count)
					{
						this.arrowList[i].SetActive(false);
						i++;
					}
					int count2 = PropertyData.CalProperty(this.wd.wingsBaseValue, this.wd.wingsAddValue, 0).GetPropertiesNotZero().Count;
					int count3 = PropertyData.CalProperty(this.wd.wingsBasePercent, this.wd.wingsAddPercent, 0).GetPropertiesNotZero().Count;
					int num = count2 + count3;
					int j = 0;
					while (j < num)
					{
						if (j >= this.arrowList.Count)
						{
							break;
						}
						this.arrowList[j].SetActive(true);
						j++;
					}
				}
			}
		}
		/// <summary>
		/// Hides the upgrade effect each time the view is enabled, so an effect turned on by a
		/// level-up does not show again when the view is re-shown.
		/// </summary>
		private void OnEnable()
		{
			this.effect.SetActive(false);
		}
		private void Awake()
		{
			this.topDesc.text = Language.GetLanguageById(10100706u);
			this.bottomDesc.text = Language.GetLanguageById(10100707u);
			this.btnLabel.text = Language.GetLanguageById(10100701u);
			this.autoBtnLable.text = Language.GetLanguageById(10100702u);
			this.haveTitle.text = Language.GetLanguageById(10110718u);
			this.useTitle.text = Language.GetLanguageById(10110719u);
			// These handlers are attached in Awake and removed only in OnDestroy, so they also run
			// while the view is hidden; SetNeedRes returns early until wd has been set.
			ItemProxy.instance.Event_AddItemHandler += new ItemProxy.AddItemHandler(this.AddItemHandler);
			ItemProxy.instance.Event_RemoveItemHandler += new ItemProxy.RemoveItemHandler(this.RemoveItem);
			HeroProxy.instance.setWingsRateHandler += new HeroProxy.SetWingsRateHandler(this.SetWingsRateHandler);
			this.IsAuto = false;
			this.autoDesc.text = Language.GetLanguageById(10110714u);
			this.effect.gameObject.SetActive(false);
		}
		private void OnDestroy()
		{
			ItemProxy.instance.Event_AddItemHandler -= new ItemProxy.AddItemHandler(this.AddItemHandler);
			ItemProxy.instance.Event_RemoveItemHandler -= new ItemProxy.RemoveItemHandler(this.RemoveItem);
			HeroProxy.instance.setWingsRateHandler -= new HeroProxy.SetWingsRateHandler(this.SetWingsRateHandler);
		}
		/// <summary>
		/// newRate is not used: SliderEffect animates toward _heroInfo.WingRate, so the bar ends at
		/// whatever rate that object holds when the coroutine runs.
		/// </summary>
		private void SetWingsRateHandler(ulong guid, uint oldRate, uint newRate)
		{
			base.StopCoroutine("SliderEffect");
			base.StartCoroutine(this.SliderEffect(oldRate));
		}
		private void AddItemHandler(List<ItemInfo> listItemInfo)
		{
			this.SetNeedRes();
		}
		private void RemoveItem(List<ItemInfo> listItemInfo)
		{
			this.SetNeedRes();
		}
		/// <summary>
		/// Only the first entry of upNeedResList is shown and checked. The icon view is created
		/// once under needResIcon and reused on later calls. When the owned count is below the
		/// cost, the total label turns white and uses a formatted shortage text; otherwise it shows
		/// the plain owned count in the default color.
		/// </summary>
		private void SetNeedRes()
		{
			if (this.wd == null)
			{
				return;
			}
			if (this.wd.upNeedResList == null || this.wd.upNeedResList.Count == 0)
			{
				return;
			}
			if (this._grbv == null)
			{
				this._grbv = GameResUtil.GetBaseResBigView(this.needResIcon.transform, true);
				this._grbv.isShowResDrop = true;
				this._grbv.isEnabledCollider = true;
				this._grbv.Scale = 80f;
			}
			this._grbv.GameResData = this.wd.upNeedResList[0];
			this.needResCount.text = this.wd.upNeedResList[0].count.ToString();
			// e.g. a cost of 5 with 3 owned takes this branch, while 5 owned counts as enough.
			if (this.wd.upNeedResList[0].count > GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true))
			{
				this.needTotalResCount.color = Color.white;
				this.needTotalResCount.text = Language.GetLanguageById(10110720u, new object[]
				{
					GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true)
				});
			}
			else
			{
				this.needTotalResCount.color = this.defaultColor;
				this.needTotalResCount.text = GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true).ToString();
			}
		}
		private void SetInfo()
		{
			// WingLv 0 is treated as level 1, so wingsID[num - 1] is the current tier and
			// wingsID[num] is the next; e.g. WingLv 2 reads indices 1 and 2, and a next tier is
			// shown only if the list has at least 3 entries.
			int num = (this._heroInfo.WingLv >= 1u) ? ((int)this._heroInfo.WingLv) : 1;
			this.wd = WingsData.GetWingsData(this._heroInfo.data.wingsID[num - 1]);
			this.currWingName.text = this.wd.NameWithColor;
			this.nextWingName.text = string.Empty;
			WingsData wingsData = null;
			if (num <= this._heroInfo.data.wingsID.Count - 1)
			{
				wingsData = WingsData.GetWingsData(this._heroInfo.data.wingsID[num]);
				this.nextWingName.text = wingsData.NameWithColor;
			}
			this.currProperty.text = string.Empty;
			this.nextProperty.text = string.Empty;
			if (this.wd != null)
			{
				this.currProperty.text = UIUtil.GetPropertyDataDescribe(PropertyData.CalProperty(this.wd.wingsBaseValue, this.wd.wingsAddValue, 0), PropertyData.CalProperty(this.wd.wingsBasePercent, this.wd.wingsAddPercent, 0), false, false);
			}
			if (wingsData != null)
			{
				// The next-tier text pairs the next tier's base values with the current tier's add
				// values.
				this.nextProperty.text = UIUtil.GetPropertyDataDescribe(PropertyData.CalProperty(wingsData.wingsBaseValue, this.wd.wingsAddValue, 0), PropertyData.CalProperty(wingsData.wingsBasePercent, this.wd.wingsAddPercent, 0), false, false);
			}
			// The bar fill is the current rate over luckyMax; e.g. rate 30 with luckyMax 120 gives
			// 0.25.
			this.slider.value = (float)this._heroInfo.WingRate / (float)this.wd.luckyMax;
			this.sliderLabel.text = Language.GetLanguageById(10100705u, new object[]
			{
				this._heroInfo.WingRate,
				this.wd.luckyMax
			});
			this.SetNeedRes();
			this.starView.StarNum = (byte)this._heroInfo.WingLv;
			this.CreateModel();
		}
		public void ClickNeedRes()
		{
			ResSystemTips.ResSystemTips.ShowResTips(this.wd.upNeedResList[0], ResTipsType.Normal, null);
		}
		/// <summary>
		/// Sends the upgrade request only when the owned count covers the first cost entry;
		/// otherwise it opens the tips for that resource.
		/// </summary>
		public void UpgradeWings()
		{
			if (this.wd.upNeedResList[0].count > GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true))
			{
				ResSystemTips.ResSystemTips.ShowResTips(this.wd.upNeedResList[0], ResTipsType.Normal, null);
			}
			else
			{
				HeroController.instance.DoUpWings(this.HeroInfo.data.id);
			}
		}
		/// <summary>
		/// Auto mode starts only when the owned count is strictly above the cost; e.g. with a cost
		/// of 5, owning 6 starts it, while owning 5 shows the error text.
		/// </summary>
		public void AutoUpgradeWings()
		{
			if (this.wd.upNeedResList[0].count < GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true))
			{
				this.IsAuto = true;
			}
			else
			{
				this.IsAuto = false;
				Alert.FlyWordErr(Language.GetLanguageById(10110712u, new object[0]));
			}
		}
		public void ClickAutoMaskHandler()
		{
			this.IsAuto = false;
		}
		/// <summary>
		/// Setting true shows the auto overlay and restarts the countdown coroutine; setting false
		/// stops it and hides the overlay. ClickAutoMaskHandler is the input that turns it off.
		/// </summary>
		public bool IsAuto
		{
			get
			{
				return this._isAuto;
			}
			set
			{
				this._isAuto = value;
				if (value)
				{
					this.auto.SetActive(true);
					base.StopCoroutine("WaitByDurationTime");
					base.StartCoroutine("WaitByDurationTime");
				}
				else
				{
					base.StopCoroutine("WaitByDurationTime");
					this.auto.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Counts down autoUpgradeDurationTime seconds and draws the remaining fraction on
		/// autoSlider. At zero it calls UpgradeWings, waits 0.1 s and starts the countdown again.
		/// It stops, showing the resource tips and clearing IsAuto, once the owned count no longer
		/// exceeds the cost.
		/// </summary>
		private IEnumerator WaitByDurationTime()
		{
			float tempTime = this.autoUpgradeDurationTime;
			this.autoSlider.value = tempTime / this.autoUpgradeDurationTime;
			if (this.wd.upNeedResList[0].count >= GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true))
			{
				this.IsAuto = false;
			}
			while (tempTime > 0f)
			{
				// tempTime is clamped to 0 so the exact == 0 check below can match; e.g. 0.02 s
				// left with a 0.05 s frame becomes 0 instead of -0.03.
				tempTime -= Time.deltaTime;
				if (tempTime < 0f)
				{
					tempTime = 0f;
				}
				this.autoSlider.value = tempTime / this.autoUpgradeDurationTime;
				yield return new WaitForEndOfFrame();
				if (tempTime == 0f)
				{
					if (this.wd.upNeedResList[0].count >= GameResUtil.GetGameResCount(this.wd.upNeedResList[0], true))
					{
						ResSystemTips.ResSystemTips.ShowResTips(this.wd.upNeedResList[0], ResTipsType.Normal, null);
						this.IsAuto = false;
						break;
					}
					this.UpgradeWings();
					yield return new WaitForSeconds(0.1f);
					tempTime = this.autoUpgradeDurationTime;
					this.autoSlider.value = tempTime / this.autoUpgradeDurationTime;
				}
			}
			yield break;
		}
		/// <summary>
		/// Animates the bar from oldRate to the current WingRate. currValue starts at the
		/// difference and moves toward 0 by |difference| × deltaTime × sliderSpeed each frame, so
		/// the move takes about 1/sliderSpeed seconds; e.g. going from 20 to 50 at speed 1 covers
		/// 30 units per second. The label then shows the full text at or above luckyMax, and
		/// otherwise the rate over the maximum.
		/// </summary>
		private IEnumerator SliderEffect(float oldRate)
		{
			float tempValue = (float)this._heroInfo.WingRate - oldRate;
			bool isAdd = false;
			// A difference of zero takes the decrease branch, whose loop does not run because
			// currValue is not below 0, so only the label is updated.
			if (tempValue > 0f)
			{
				isAdd = true;
			}
			float currValue = tempValue;
			if (isAdd)
			{
				while (currValue > 0f)
				{
					currValue -= Mathf.Abs(tempValue) * Time.deltaTime * this.sliderSpeed;
					currValue = ((currValue < 0f) ? 0f : currValue);
					yield return new WaitForEndOfFrame();
					this.slider.value = ((float)this._heroInfo.WingRate - currValue) / (float)this.wd.luckyMax;
				}
			}
			else
			{
				while (currValue < 0f)
				{
					currValue += Mathf.Abs(tempValue) * Time.deltaTime * this.sliderSpeed;
					currValue = ((currValue > 0f) ? 0f : currValue);
					yield return new WaitForEndOfFrame();
					this.slider.value = ((float)this._heroInfo.WingRate - currValue) / (float)this.wd.luckyMax;
				}
			}
			if (this._heroInfo.WingRate >= this.wd.luckyMax)
			{
				this.sliderLabel.text = Language.GetLanguageById(10110717u);
			}
			else
			{
				this.sliderLabel.text = Language.GetLanguageById(10100705u, new object[]
				{
					this._heroInfo.WingRate,
					this.wd.luckyMax
				});
			}
			yield break;
		}
		private HeroInfo _heroInfo;

		public UILabel currWingName;

		public UILabel nextWingName;

		public UILabel btnLabel;

		public UILabel autoBtnLable;

		public UILabel currProperty;

		public UILabel nextProperty;

		public UISlider slider;

		public UILabel sliderLabel;

		public UILabel topDesc;

		public UILabel bottomDesc;

		public StarView starView;

		public Transform needResIcon;

		public UILabel needResCount;

		public UILabel needTotalResCount;

		public UILabel haveTitle;

		public UILabel useTitle;

		public GameObject effect;

		/// <summary>
		/// One indicator per non-zero wing property, toggled in the HeroInfo setter.
		/// </summary>
		public List<GameObject> arrowList;

		/// <summary>
		/// Seconds between auto upgrade attempts, and also the divisor that turns the remaining
		/// time into the autoSlider fraction.
		/// </summary>
		public float autoUpgradeDurationTime = 1f;

		/// <summary>
		/// Scales the bar animation speed; a value of 2 halves the animation time.
		/// </summary>
		public float sliderSpeed = 1f;

		private Color defaultColor;

		private bool isInit;

		private GameResBigView _grbv;

		public GameObject auto;

		public UISlider autoSlider;

		private bool _isAuto;

		public UILabel autoDesc;
	}
}
