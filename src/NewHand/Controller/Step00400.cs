/*
 * Walks the player through a first lottery draw, unless HeroProxy already holds hero 42, in which
 * case Start reports and finishes the step at once. Otherwise it spotlights the main UI lottery
 * button, either right away if that view exists or when its open notification arrives. It also
 * registers observers for the lottery view and a chain of tutorial panel notifications. Each panel
 * handler moves the spotlight or mask and syncs a leave point; panel 4 reports the step and plays
 * a story whose end spotlights a close button, and closing the lottery view finishes the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Observers.Interfaces;
using Zenlavio;
using Zenlavio.Util;
using Zenlavio.MainUI;
using Zenlavio.Hero.Model;
using Zenlavio.Lottery.View;
using Zenlavio.NewHand;
using Zenlavio.NewHand.Model;
using Zenlavio.Story.Controller;
using Zenlavio.Story.Model;
using Zenlavio.UI;
using Zenlavio.Hero.View;

namespace Zenlavio.NewHand.Controller
{
	public class Step00400 : StepBase
	{
		void Start()
		{
			if (HeroProxy.instance.GetHero(42) != null)
			{
				NewHandController.instance.SyncServerStep(stepIndex);
				NewHandController.instance.FinshStep(this);
			}
			else
			{
				MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
				if (mainUIView != null)
				{
					// An already open main view is handled by calling the handler with a synthetic
					// "open" notification instead of waiting for one.
					OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
				}
				else
				{
					Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
				}

				Facade.Instance.RegisterObserver("ui/lottery/lottery_view", OpenedLotteryView);

				Facade.Instance.RegisterObserver("NEW_HAND_LOTTERY_OPEN_PANEL_2", OpenLotteryPanel2);
				Facade.Instance.RegisterObserver("NEW_HAND_LOTTERY_OPEN_PANEL_2_5", OpenLotteryPanel2_5);
				Facade.Instance.RegisterObserver("NEW_HAND_LOTTERY_OPEN_PANEL_3", OpenLotteryPanel3);
				Facade.Instance.RegisterObserver("NEW_HAND_LOTTERY_OPEN_PANEL_4", OpenLotteryPanel4);
				Facade.Instance.RegisterObserver("NEW_HAND_LOTTERY_OPEN_PANEL_5", OpenLotteryPanel5);
				Facade.Instance.RegisterObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
			}
		}

		void OnDestroy()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);

				Facade.Instance.RemoveObserver("ui/lottery/lottery_view", OpenedLotteryView);

				Facade.Instance.RemoveObserver("NEW_HAND_LOTTERY_OPEN_PANEL_2", OpenLotteryPanel2);
				Facade.Instance.RemoveObserver("NEW_HAND_LOTTERY_OPEN_PANEL_2_5", OpenLotteryPanel2_5);
				Facade.Instance.RemoveObserver("NEW_HAND_LOTTERY_OPEN_PANEL_3", OpenLotteryPanel3);
				Facade.Instance.RemoveObserver("NEW_HAND_LOTTERY_OPEN_PANEL_4", OpenLotteryPanel4);
				Facade.Instance.RemoveObserver("NEW_HAND_LOTTERY_OPEN_PANEL_5", OpenLotteryPanel5);
				Facade.Instance.RemoveObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
			}
		}

		bool OpenedMainUIView(INotification note)
		{
			// Only the open type acts, but every type still returns true.
			if (note.Type == "open")
			{
				NewHandController.instance.OpenNewHandView();
				MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
				NewHandController.instance.ExceptGameObject(mainUIView.btnLottery.gameObject);
				NewHandController.instance.GuiderTalk(900001101, new Vector3(30f, -100f, 0f));
			}
			return true;
		}

		/// <summary>
		/// Spotlights the lottery button alone, without reopening the overlay or showing talk.
		/// </summary>
		void OpenedMainUIViewBtnGroup()
		{
			MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
			NewHandController.instance.ExceptGameObject(mainUIView.btnLottery.gameObject);
		}

		bool OpenedLotteryView(INotification note)
		{
			// Open spotlights the normal panel after the frame ends; close syncs a leave point and
			// finishes the step.
			if (note.Type == "open")
			{
				NewHandController.instance.SyncLeavePoint(900100100);
				StartCoroutine("OpenedLotteryViewCoroutine");
			}
			else if (note.Type == "close")
			{
				NewHandController.instance.SyncLeavePoint(900100600);
				NewHandController.instance.FinshStep(this);
			}
			return true;
		}

		/// <summary>
		/// The view is looked up before the wait, and objNormal is spotlighted after the end of the
		/// frame.
		/// </summary>
		IEnumerator OpenedLotteryViewCoroutine()
		{
			LotteryView lotteryView = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view");
			yield return new WaitForEndOfFrame();

			NewHandController.instance.OpenNewHandView();

			NewHandController.instance.ExceptGameObject(lotteryView.objNormal);
		}

		bool OpenLotteryPanel2(INotification note)
		{
			NewHandController.instance.SyncLeavePoint(900100200);
			NewHandController.instance.OpenNewHandView();
			LotteryView lotteryView = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view");
			// Btn_One is searched for under the select interface entry for the view's current
			// lottery type.
			Transform btnOne = TransformUtil.FindChildAccurately(lotteryView.selectInterface[(int)lotteryView.CurLotteryType].transform, "Btn_One");
			NewHandController.instance.ExceptGameObject(btnOne.gameObject);
			return true;
		}

		bool OpenLotteryPanel2_5(INotification note)
		{
			NewHandController.instance.SyncLeavePoint(900100300);
			// Drops the spotlights and shows the mask at 0.01 alpha, nearly transparent, until
			// panel 3 restores the default alpha and hides it.
			NewHandController.instance.ClearExceptGameObject();
			NewHandController.instance.ShowMask(true);
			NewHandController.instance.SetMaskAlpha(0.01f);
			return true;
		}

		bool OpenLotteryPanel3(INotification note)
		{
			NewHandController.instance.SyncLeavePoint(900100400);
			NewHandController.instance.SetMaskAlphaDefault();
			NewHandController.instance.ShowMask(false);
			return true;
		}

		bool OpenLotteryPanel4(INotification note)
		{
			// The step is reported to the server here, before the story, while finishing waits for
			// the lottery view's close notification.
			NewHandController.instance.SyncServerStep(stepIndex);
			PlayStroy1Start();
			return true;
		}

		void PlayStroy1Start()
		{
			NewHandController.instance.OpenNewHandView();
			NewHandController.instance.ShowMask(false);

			StoryController.instance.PlayStory(700000001, PlayStroy1End);
		}

		void PlayStroy1End()
		{
			NewHandController.instance.SyncLeavePoint(900100500);
			NewHandController.instance.ShowMask(true);
			LotteryView lotteryView = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view");
			// Btn_Close is searched for under the call interface entry for the current lottery
			// type.
			Transform cloaeBtn = TransformUtil.FindChildAccurately(lotteryView.callInterface[(int)lotteryView.CurLotteryType].transform, "Btn_Close");
			NewHandController.instance.ExceptGameObject(cloaeBtn.gameObject);
		}

		bool OpenLotteryPanel5(INotification note)
		{
			NewHandController.instance.OpenNewHandView();
			LotteryView lotteryView = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view");
			NewHandController.instance.ExceptGameObject(lotteryView.closeBtn.gameObject);
			return true;
		}

		bool OpenViewStartMove(INotification note)
		{
			// Acts only for a move toward the lottery view while that view is not yet available;
			// otherwise it returns false with no change.
			if (note.Body.ToString() != "ui/lottery/lottery_view")
			{
                return false;   
			}

			LotteryView lotteryView = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view");
			if (lotteryView != null)
			{
				return false;
			}

			NewHandController.instance.OpenNewHandView();
			NewHandController.instance.SetMaskAlpha(0.01f);
			return true;
		}
	}
}
