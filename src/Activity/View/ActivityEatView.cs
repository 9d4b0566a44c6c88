/*
 * Runs a timed tapping minigame. SetData lists the day's time windows and draws the food sprites
 * as either full or eaten. ClickStart checks the TiLi resource and the current window, then starts
 * a 3-2-1 countdown driven by InvokeRepeating. CountDown opens a ten-second tapping phase run by
 * CountDown2. During that phase, each ClickPush raises m_touchCount and shakes the sprite for the
 * current stage, and ShakeCallBack hides or swaps sprites as stage thresholds pass. When the phase
 * ends, the tap count is sent with the reward request. m_touchCount, m_backward and m_backwardTen
 * are the state shared by these timed callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using MDebug;

using GameBase.Language;

using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;


namespace Zenlavio.Activity.View
{
	public class ActivityEatView : ActivityBaseView
	{
		private const string TEXTURE_BG = "huodongbeijing";
		public const string m_strPrefabPath = "ui/activity/eat_view";

		public UILabel m_labelBtnStart;
		public UILabel m_labelBtnPush;
		public UIButton m_btnStart;
		public UIButton m_btnPush;
		public List<UISprite> m_listSprite;
		public UILabel m_labelLeftTip;
		public UILabel m_labelBackward;
		public UILabel m_labelComboTip;
		public UILabel m_labelComboValue;
		public UILabel m_label321;
		public GameObject m_objEat;
		public UILabel m_labelFood;
		public UILabel m_labelEatAll;
		public UILabel m_labelTime;
		public UILabel real_time;
		public UISprite m_spStartTime;
		public UILabel clickCount;
		public UILabel timeRest;

		private int m_backward;//减数 321
		private int m_backwardTen;//10秒

		private uint m_id;
		/// <summary>
		/// -1 means no round has started yet; Empty relies on this to choose between hiding the
		/// sprites and redrawing them for the count reached.
		/// </summary>
		private int m_touchCount = -1;
		private ClientActivity m_clientActivity;

		public UITexture texture_character;
		public UITexture texture_bg;

		public UISprite clickAni;

		private void Start()
		{
			texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/"+TEXTURE_BG);
			texture_character.material = HeroUtil.LoadHeroBodyMat("body_xuchu");

			m_labelFood.text = Language.GetLanguageById(137000048u);
			m_labelEatAll.text = Language.GetLanguageById(137000049u);

			clickAni.gameObject.SetActive(false);
			clickAni.spriteName = "huodong_shouzhi_up";

			clickCount.text = Language.GetLanguageById(137000135u);
			timeRest.text = Language.GetLanguageById(137000136u);

			// Refreshes the server clock label once a second for as long as the view lives.
			InvokeRepeating("UpdateRealTime", 0, 1);
		}

		private void UpdateRealTime()
		{
			DateTime datetime = GameProxy.instance.ServerTime;
			// Hours are not padded while minutes and seconds are, giving 9:05:03 rather than
			// 09:05:03.
			real_time.text = string.Format("{0}:{1}:{2}", datetime.Hour, datetime.Minute >= 10 ? datetime.Minute.ToString() : "0" + datetime.Minute, datetime.Second >= 10 ? datetime.Second.ToString() : "0" + datetime.Second);
		}

		/// <summary>
		/// Loops until stopped, swapping the finger sprite every 0.1 s. It is started by name so
		/// that StopCoroutine("PlayClickAni") can stop it.
		/// </summary>
		private IEnumerator PlayClickAni()
		{
			while (true)
			{
				yield return new WaitForSeconds(0.1f);
				clickAni.spriteName = "huodong_shouzhi_down";
				clickAni.MakePixelPerfect();
				yield return new WaitForSeconds(0.1f);
				clickAni.spriteName = "huodong_shouzhi_up";
				clickAni.MakePixelPerfect();
			}
		}

		private void onDestroy()
		{
			CancelInvoke("CountDown");
			CancelInvoke("CountDown2");
			CancelInvoke();
			StopCoroutine("PlayClickAni");
		}

		public override void SetData(ClientActivity data)
		{
			base.SetData(data);

			// At least two time windows are required, and the first two indices throw otherwise.
			// Times are integers in hhmm form, so 1230 becomes "12:30". A value under 1000, such
			// as 930, is padded to four digits first and gives "09:30".
			TodayTime time1 = data.todayTimes[0];
			TodayTime time2 = data.todayTimes[1];
			string timeStr = time1.beginTime.ToString("0000").Insert(2,":") + "-" + time1.endTime.ToString("0000").Insert(2,":") + "\n" + time2.beginTime.ToString("0000").Insert(2,":") + "-" + time2.endTime.ToString("0000").Insert(2,":");
			bool hasTime3 = data.todayTimes.Count > 2;
			m_spStartTime.gameObject.SetActive(hasTime3);
			if (hasTime3)
			{
				TodayTime time3 = data.todayTimes[2];
				timeStr += "\n" + time3.beginTime.ToString("0000").Insert(2,":") + "-" + time3.endTime.ToString("0000").Insert(2,":");
			}
			m_labelTime.text = timeStr;

			m_label321.gameObject.SetActive(false);
			m_objEat.gameObject.SetActive(false);
			m_id = data.id;
			m_clientActivity = data;
			m_labelDesc.text = Language.GetLanguageFromI18N(data.desc_l);
			m_btnStart.gameObject.SetActive(true);
			m_labelBtnStart.text = Language.GetLanguageById(137000014u);

			// Picks between the full and the eaten food display from the activity data.
			if (ActivityProxy.instance.CanEat(data))
			{
				NotEmpty();
			}
			else
			{
				Empty();
			}
		}

		public void ClickStart()
		{
			// Starting is refused once the TiLi resource is at 400 or more.
			if (GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.TiLi) >= 400)
			{
				Util.Alert.FlyWordErr(Language.GetLanguageById(137000070u));//体力上限
				return;
			}

			long currentTime = GameProxy.instance.ServerTimeTicksSEC;
			// The whole activity must be running, compared in server seconds, before the daily
			// windows are checked.
			if (currentTime >= m_clientActivity.beginTime && currentTime <= m_clientActivity.endTime)
			{
				bool isOpen = false;
				int flag = 0;	// take record for all valid time

				for (int i = 0, j = m_clientActivity.todayTimes.Count; i < j; i++)
				{
					TodayTime data = m_clientActivity.todayTimes[i];
					uint beginTime = data.beginTime;
					uint endTime = data.endTime;
					DateTime datetime = GameProxy.instance.ServerTime;
					// Current time as an hhmm integer to match the window bounds, e.g. 14:05 gives
					// 1405. Both bounds are inclusive.
					int currentTime2 = datetime.Hour * 100 + datetime.Minute;
					uint rewardGet = 0;
					// A window with no rewardGot entry counts as unclaimed.
					if (i < m_clientActivity.rewardGot.Count)
					{
						rewardGet = m_clientActivity.rewardGot[i];
					}
					if (currentTime2 >= beginTime && currentTime2 <= endTime && rewardGet == 0)
					{
						isOpen = true;
						m_touchCount = 0;
						m_backward = 3;
						m_label321.text = m_backward.ToString();
						m_labelBtnStart.gameObject.SetActive(false);
						m_btnStart.gameObject.SetActive(false);
						m_label321.gameObject.SetActive(true);
						m_labelEatAll.gameObject.SetActive(false);

						NotEmpty();

						// The first CountDown tick comes one second later.
						InvokeRepeating("CountDown", 1, 1);
					} 
					else if (currentTime2 >= beginTime && currentTime2 <= endTime && rewardGet == 1)
					{
						// Counts windows that are open now but already claimed; this count selects
						// the error message below.
						flag++;
					}
				}

				if (!isOpen)
				{
					if (flag > 0) // finished by player
						Util.Alert.FlyWordErr(Language.GetLanguageById(137000038u));
					else // no record
						Util.Alert.FlyWordErr(Language.GetLanguageById(137000037u));
				}
			}
			else
			{
				Util.Alert.FlyWordErr(Language.GetLanguageById(137000037u));
			}
		}

		/// <summary>
		/// Before any round (count -1), all food sprites are hidden. After a round, they are
		/// redrawn, and ShakeCallBack hides or swaps them to match the count reached, so the
		/// finished plate stays visible.
		/// </summary>
		private void Empty()
		{
			if (m_touchCount < 0)
			{
				for (int i = 0, j = m_listSprite.Count; i < j; i++)
				{
					m_listSprite[i].gameObject.SetActive(false);
				}
			}
            else
            {
                NotEmpty();
				ShakeCallBack();
            }	// for animation
			m_labelEatAll.gameObject.SetActive(true);
		}

		/// <summary>
		/// Ticks down from 3. At 2 and 1 the number is shown, at 0 a text replaces it, and at -1
		/// (the fourth tick) the tapping phase begins.
		/// </summary>
		private void CountDown()
		{
			m_backward--;
			if (m_backward < 1)
			{
				if (m_backward == 0)
				{
					m_label321.text = Language.GetLanguageById(137000047u);
				}
				else
				{
					m_objEat.gameObject.SetActive(true);
					m_label321.gameObject.SetActive(false);
					CancelInvoke("CountDown");
					// Sets up the tapping phase: ten seconds, a reset combo, a per-second
					// CountDown2, and a restarted finger animation so that only one copy runs.
					m_backwardTen = 10;
					m_touchCount = 0; // for combo
					m_labelComboValue.text = m_touchCount.ToString();
					InvokeRepeating("CountDown2", 1, 1);
					clickAni.gameObject.SetActive(true);
					StopCoroutine("PlayClickAni");
					StartCoroutine("PlayClickAni");
				}
			}
			else
			{
				m_label321.text = m_backward.ToString();
			}
		}

		/// <summary>
		/// Labels show 9 down to 0, and the tick that takes the counter below zero ends the phase,
		/// about eleven seconds after it began. ShakeCallBack can set the counter to -1, which ends
		/// the phase at the next tick.
		/// </summary>
		private void CountDown2()
		{
			m_backwardTen--;
			if (m_backwardTen < 0)
			{
				m_objEat.gameObject.SetActive(false);
				m_labelBtnStart.gameObject.SetActive(true);
				m_btnStart.gameObject.SetActive(true);
				// The tap count goes into the index argument of the reward request.
				ActivityController.instance.RequestActivityReward(m_id, (uint)m_touchCount, string.Empty);
				CancelInvoke("CountDown2");
                clickAni.gameObject.SetActive(false);
			}
			else
			{
				m_labelBackward.text = m_backwardTen.ToString();
			}
		}

		/// <summary>
		/// Shows every food sprite and restores sprites 4 to 7 to their intact names, undoing the
		/// swaps that ShakeCallBack makes. Sprites 0 to 3 are only shown again.
		/// </summary>
		private void NotEmpty()
		{
			m_labelEatAll.gameObject.SetActive(false);
			for (int i = 0, j = m_listSprite.Count; i < j; i++)
			{
				m_listSprite[i].gameObject.SetActive(true);
				if (i >= 4 && i <= 6)
				{
					m_listSprite[i].spriteName = "huodong_chijitui_tui";
				}
				else if (i == 7)
				{
					m_listSprite[i].spriteName = "huodong_chijitui_zhu";
				}
			}
		}

		public void ClickPush()
		{
			m_touchCount++;
			m_labelComboValue.text = m_touchCount.ToString();

			// Any running pulse is destroyed and a new one added, so each tap restarts the scale
			// pulse from 1 to 1.3 over 0.2 s.
			TweenScale tweenScale = m_labelComboValue.GetComponent<TweenScale>();
			if (tweenScale)
			{
				Destroy(tweenScale);
			}
			tweenScale = m_labelComboValue.gameObject.AddComponent<TweenScale>();
			tweenScale.from = Vector3.one;
			tweenScale.to = new Vector3(1.3f, 1.3f, 1.3f);
			tweenScale.style = UITweener.Style.Once;
			tweenScale.duration = 0.2f;
			tweenScale.PlayForward();
			tweenScale.style = UITweener.Style.Once;

			uint id = 0;
			float randValue = UnityEngine.Random.value;
			// Popup text is random. Up to 50 taps, there is a 40% chance of one message. Past 50,
			// three messages have 5%, 15% and 20% chances, and 60% of taps show none. For example,
			// randValue 0.1 on tap 60 picks 137000108.
			if (m_touchCount <= 50)
			{
				if (randValue <= 0.4)
				{
					id = 137000107;
				}
			}
			else
			{
				if (randValue <= 0.05)
				{
					id = 137000109;
				}
				else if (randValue > 0.05 && randValue <= 0.2)
				{
					id = 137000108;
				}
				else if (randValue > 0.2 && randValue <= 0.4)
				{
					id = 137000107;
				}
				else
				{
					id = 0;
				}
			}

			if (id != 0)
			{
				Util.Alert.FlyWordsProperty(
					Language.GetLanguageById(id), 
					new Vector3(175f, 75f), 
					24, 
					new Color32(192, 237, 11, 255), 
					new Color32(0, 0, 0, 255)
				);
			}

			// Each stage covers a run of taps and shakes its own sprite: taps 1 to 15 shake sprite
			// 0, and 16 to 30 shake sprite 1. Stages then span 15 taps up to 60 and 20 taps up to
			// 120, and taps 121 to 170 shake sprite 7. A sound plays on the last tap of each
			// stage, and taps beyond 170 shake nothing.
			if (m_touchCount <= 15)
			{
				if (m_touchCount == 15)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[0]);
			}
			else if (m_touchCount > 15 && m_touchCount <= 30)
			{
				if (m_touchCount == 30)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[1]);
			}
			else if (m_touchCount > 30 && m_touchCount <= 45)
			{
				if (m_touchCount == 45)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[2]);
			}
			else if (m_touchCount > 45 && m_touchCount <= 60)
			{
				if (m_touchCount == 60)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[3]);
			}
			else if (m_touchCount > 60 && m_touchCount <= 80)
			{
				if (m_touchCount == 80)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[4]);
			}
			else if (m_touchCount > 80 && m_touchCount <= 100)
			{
				if (m_touchCount == 100)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[5]);
			}
			else if (m_touchCount > 100 && m_touchCount <= 120)
			{
				if (m_touchCount == 120)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[6]);
			}
			else if (m_touchCount > 120 && m_touchCount <= 170)
			{
				if (m_touchCount == 170)
				{
					SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIeaten);
				}
				ShakeObject(m_listSprite[7]);
			}
		}

		private void ShakeObject(UISprite obj)
		{
			// Punches the sprite's z rotation for 0.3 s. iTween then calls ShakeCallBack on this
			// object, so stage changes show after the shake finishes.
			Hashtable iTweenArg = new Hashtable();
			iTweenArg.Add("amount", new Vector3(0, 0, 160));
			iTweenArg.Add("time", 0.3f);
			iTweenArg.Add("oncomplete", "ShakeCallBack");
			iTweenArg.Add("oncompletetarget", this.gameObject);
			iTween.PunchRotation(obj.gameObject, iTweenArg);
		}

		private void ShakeCallBack()
		{
			// Applies every threshold reached so far, not only the latest. Sprites 0 to 3 are
			// hidden at 15, 30, 45 and 60 taps, and sprites 4 to 7 switch to the eaten name at 80,
			// 100, 120 and 170 taps.
			string shake1 = "huodong_chijitui_tui2";
			if (m_touchCount >= 15)
			{
				m_listSprite[0].gameObject.SetActive(false);
			}
			if (m_touchCount >= 30)
			{
				m_listSprite[1].gameObject.SetActive(false);
			}
			if (m_touchCount >= 45)
			{
				m_listSprite[2].gameObject.SetActive(false);
			}
			if (m_touchCount >= 60)
			{
				m_listSprite[3].gameObject.SetActive(false);
			}
			if (m_touchCount >= 80)
			{
				m_listSprite[4].spriteName = shake1;
			}
			if (m_touchCount >= 100)
			{
				m_listSprite[5].spriteName = shake1;
			}
			if (m_touchCount >= 120)
			{
				m_listSprite[6].spriteName = shake1;
			}
			if (m_touchCount >= 170)
			{
				// At 170 taps the food is finished; setting the timer to -1 makes the next
				// CountDown2 tick end the phase early.
				m_listSprite[7].spriteName = shake1;
				m_backwardTen = -1;
			}
		}
	}
}
