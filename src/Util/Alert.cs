/*
 * Gives the game static entry points for floating messages and for dialog, waiting, mask and help
 * views. Floating messages go through one Alert component, opened on demand on the FlyWord layer
 * and cached until destroyed. Effects A, B and D first clear any unfinished effect of their own
 * kind, then take an object from their pool. Effect C is queued, so its messages play one after
 * another. Each effect stores its object and pool in its end dispatcher. When the effect ends,
 * ClearEff returns the object to the pool and restarts a timer that closes the view after 20 idle
 * seconds.
 */
using GameBase.ObjectPool;
using Zenlavio.Game.CommonComponents;
using Zenlavio.Game.Model;
using Zenlavio.Home.View;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Util
{
	public class Alert : MonoBehaviour
	{
		public const string PrefabPath = "ui/alert/alert_view";
		private const int DEFAULT_PROP_FONT_SIZE = 26;
		private static Alert _instance;
		private static Color DEFAULT_PROP_COLOR = new Color(0.6392157f, 0.99215686f, 0.03137255f);
		private static Color DEFAULT_PROP_COLOR_EFF = new Color(0.105882354f, 0.1882353f, 0.2627451f);
		/// <summary>
		/// Opens the prefab through UIMgr and caches the Alert only when none is cached. OnDestroy
		/// clears the cache, so the next call opens the view again.
		/// </summary>
		private static Alert Instance
		{
			get
			{
				if (_instance != null) return _instance;
				_instance = UIMgr.instance.Open<Alert>(PrefabPath, EUILayer.FlyWord);
				return _instance;
			}
		}

		/// <summary>
		/// Placed in an effect's FxEventDispatcher.data so ClearEff knows which pool takes the
		/// object back.
		/// </summary>
		private class PooledEffect
		{
			public GameObjectPool pool;
			public GameObject go;
		}

		/// <summary>
		/// Each of effects A to D takes its objects from its own pool.
		/// </summary>
		public GameObjectPool poolEffA;
		public GameObjectPool poolEffB;
		public GameObjectPool poolEffC;
		public GameObjectPool poolEffD;


		/// <summary>
		/// Called by the timer that ClearEff restarts, to close the alert view.
		/// </summary>
		private void TimeDispose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		private void OnDestroy()
		{
			_instance = null;
		}

		/// <summary>
		/// 错误提示
		/// </summary>
		public static void FlyWordErr(string msg)
		{
			// Top and bottom colours are both white, so the averaged text colour is also white.
			Instance.PlayEffA(msg, Color.white, Color.white, DEFAULT_PROP_FONT_SIZE);
			SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIErr);
		}
		
		public static void ConfirmFunctionNotAvailable(string msg)
		{
			// Opens a separate error view instead of a floating word.
			AlertErrorView alert = UIMgr.instance.Open<AlertErrorView>("ui/alert/alert_error_view");
			alert.InitUI(msg);
		}

		/// <summary>
		/// 数值增加提示
		/// </summary>
		public static void FlyWordsProperty(string msg)
		{
			Instance.PlayEffC(msg, DEFAULT_PROP_COLOR, DEFAULT_PROP_COLOR_EFF, DEFAULT_PROP_FONT_SIZE, Vector3.zero);
		}
		public static void FlyWordsProperty(string msg, Vector3 pos)
		{
			Instance.PlayEffC(msg, DEFAULT_PROP_COLOR, DEFAULT_PROP_COLOR_EFF, DEFAULT_PROP_FONT_SIZE, pos);
		}
		public static void FlyWordsProperty(string msg, Vector3 pos, int fontSize)
		{
			Instance.PlayEffC(msg, DEFAULT_PROP_COLOR, DEFAULT_PROP_COLOR_EFF, fontSize, pos);
		}		
		public static void FlyWordsProperty(string msg, Vector3 pos, int fontSize, Color fontColor, Color effectColor)
		{
			Instance.PlayEffC(msg, fontColor, effectColor, fontSize, pos);
		}

		#region 动画效果(飞入1.3秒)
		/// <summary>
		/// 红绿蓝渐变(600w)（黑字）
		/// </summary>
		private void PlayEffA(string msg, Color topColor, Color bottomColor, int fontSize)
		{
			//清理这次还没结束的特效
			var fxes = poolEffA.GetComponentsInChildren<FxEventDispatcher>();
			// Every dispatcher found under the pool is cleared first, so a new A effect replaces
			// one that has not finished rather than stacking with it.
			foreach (var fx in fxes)
			{
				ClearEff(fx);
			}

			var go = poolEffA.ExitPool();
			var uiWithSprite = go.GetComponentInChildren<UILabelWithUISprite>();
			var fxend = go.GetComponentInChildren<FxEventDispatcher>();
			// The dispatcher carries the object and its pool, so ClearEff, called when the effect
			// ends, can return the object.
			fxend.data = new PooledEffect
			{
				go = go,
				pool = poolEffA
			};
			fxend.onFxEndAction += ClearEff;
			// The text colour is the average of the two colours. For example, red and blue give
			// (0.5, 0, 0.5).
			uiWithSprite.text = UIUtil.FormatBBCodeString((topColor + bottomColor) * 0.5f, msg);
			uiWithSprite.label.applyGradient = true;
			uiWithSprite.label.fontSize = fontSize;
		}

		/// <summary>
		/// 白色渐变(600w)(黑字)
		/// </summary>
		private void PlayEffB(string msg, Color topColor, Color bottomColor, int fontSize)
		{
			//清理这次还没结束的特效
			var fxes = poolEffB.GetComponentsInChildren<FxEventDispatcher>();
			foreach (var fx in fxes)
			{
				ClearEff(fx);
			}

			var go = poolEffB.ExitPool();
			var lbl = go.GetComponentInChildren<UILabel>();
			var fxend = go.GetComponentInChildren<FxEventDispatcher>();
			fxend.data = new PooledEffect
			{
				go = go,
				pool = poolEffB
			};
			fxend.onFxEndAction += ClearEff;
			lbl.text = UIUtil.FormatBBCodeString((topColor + bottomColor) * 0.5f, msg);
			lbl.applyGradient = true;
			lbl.fontSize = fontSize;
		}
		#endregion

		#region 动画效果(飞上1.2秒)

		/// <summary>
		/// Holds pending C effects. The head entry is the one playing, so effects play in the order
		/// they were requested.
		/// </summary>
		private Queue<IEnumerator> _effCQueue = new Queue<IEnumerator>();
		/// <summary>
		/// 属性提示（上浮效果）
		/// </summary>
		private void PlayEffC(string msg, Color fontColor, Color effectColor, int fontSize, Vector3 pos)
		{
			_effCQueue.Enqueue(PlayEffCCoroutine(msg, fontColor, effectColor, fontSize, pos));

			// Starts a coroutine only when the queue was empty before this call. Otherwise the
			// running chain reaches this entry later.
			if (_effCQueue.Count == 1)
			{
				StartCoroutine(_effCQueue.Peek());
			}
		}

		private IEnumerator PlayEffCCoroutine(string msg, Color fontColor, Color effectColor, int fontSize, Vector3 pos)
		{
			var go = poolEffC.ExitPool();
			go.transform.localPosition = pos;

			var label = go.GetComponentInChildren<UILabel>();
			var fxend = go.GetComponentInChildren<FxEventDispatcher>();
			fxend.data = new PooledEffect
			{
				go = go,
				pool = poolEffC
			};
			fxend.onFxEndAction += ClearEff;

			label.text = UIUtil.FormatBBCodeString(fontColor, msg);
			// An effect colour with zero alpha turns the outline off instead of drawing an
			// invisible one.
			if (effectColor.a > 0)
			{
				label.effectDistance = Vector2.one;
				label.effectColor = effectColor;
				label.effectStyle = UILabel.Effect.Outline;
			}
			else
			{
				label.effectStyle = UILabel.Effect.None;
			}
			label.applyGradient = true;
			label.fontSize = fontSize;

			// label.height is an integer, so height / 25 is truncated before scaling. A height of
			// 50 waits 0.6 s, a height of 40 waits 0.3 s, and a height below 25 does not wait at
			// all.
			yield return new WaitForSeconds(label.height / 25 * 0.3f);
			// Removes this coroutine's own entry at the head, then starts the next entry and waits
			// for it, so the chain runs until the queue is empty.
			_effCQueue.Dequeue();
			if (_effCQueue.Count > 0)
			{
				yield return StartCoroutine(_effCQueue.Peek());
			}
		}
		#endregion

		#region 动画效果(自定义效果)
		/// <summary>
		/// 升级特效
		/// </summary>
		private void PlayEffD(string msg, Color topColor, Color bottomColor, int fontSize)
		{
			//清理这次还没结束的特效
			var fxes = poolEffD.GetComponentsInChildren<FxEventDispatcher>();
			foreach (var fx in fxes)
			{
				ClearEff(fx);
			}

			var go = poolEffD.ExitPool();
			var lbl = go.GetComponentInChildren<UILabel>();
			var fxend = go.GetComponentInChildren<FxEventDispatcher>();
			fxend.data = new PooledEffect
			{
				go = go,
				pool = poolEffD
			};
			fxend.onFxEndAction += ClearEff;
			lbl.text = UIUtil.FormatBBCodeString((topColor + bottomColor) * 0.5f, msg);
			lbl.applyGradient = true;
			lbl.fontSize = fontSize;
		}
		#endregion

		/// <summary>
		/// Detaches itself from the dispatcher and returns the object to the pool recorded in data.
		/// It then restarts a 20-second timer, so the alert view closes 20 seconds after the most
		/// recent effect ends.
		/// </summary>
		private void ClearEff(FxEventDispatcher target)
		{
			target.onFxEndAction -= ClearEff;
			var data = target.data as PooledEffect;
			data.pool.EnterPool(data.go);
			CancelInvoke("TimeDispose");
			Invoke("TimeDispose", 20);
		}
		#region 提示框
		/// <summary>
		/// 确认回调提示并显示关闭按钮
		/// </summary>
		public static SelectView ConfirmWithClose(string title, string content, Action confirm = null, Action close = null)
		{
			// Shows confirm and close buttons only. Close runs closeAction, and no cancel action
			// is kept.
			var go = UIMgr.instance.Open<SelectView>("ui/alert/select_view", EUILayer.Select);
			go.Title = title;
			go.Content = content;
			go.confirmAction = confirm;
			go.cancelAction = null;
			go.closeAction = close;
			go.ShowCancelBtn = false;
			go.ShowCloseBtn = true;
			return go;
		}
		/// <summary>
		/// 确认回调提示
		/// </summary>
		public static SelectView Confirm(string title, string content, Action confirm)
		{
			var go = UIMgr.instance.Open<SelectView>("ui/alert/select_view", EUILayer.Select);
			go.ResetAnim();
			go.Title = title;
			go.Content = content;
			go.confirmAction = confirm;
			go.cancelAction = null;
			go.closeAction = null;
			go.ShowCancelBtn = false;
			go.ShowCloseBtn = false;
			return go;
		}

		/// <summary>
		/// 确认、取消回调提示
		/// </summary>
		public static SelectView Confirm(string title, string content, string confirmText, string cancelText, Action confirm, Action cancel = null)
		{
			// Shows both confirm and cancel buttons with custom labels. Cancel may be left null.
			SelectView go = UIMgr.instance.Open<SelectView>("ui/alert/select_view", EUILayer.Select);
			go.ResetAnim();
			go.Title = title;
			go.Content = content;

			go.confirmAction = confirm;
			go.cancelAction = cancel;
			go.confirmText = confirmText;
			go.cancelText = cancelText;

			go.closeAction = null;
			go.ShowCancelBtn = true;
			go.ShowCloseBtn = false;
			return go;
		}

		public static SelectView Confirm(string title, string content, string confirmText, Action confirm)
		{
			// Sets one custom confirm label and shows a close button instead of a cancel button.
			var go = UIMgr.instance.Open<SelectView>("ui/alert/select_view", EUILayer.Select);
			go.ResetAnim();
			go.Title = title;
			go.Content = content;

			go.confirmAction = confirm;
			go.confirmText = confirmText;

			go.closeAction = null;
			go.ShowCancelBtn = false;
			go.ShowCloseBtn = true;
			return go;
		}
		
		/// <summary>
		/// 确认、取消回调提示,支持消耗描述
		/// </summary>
		public static ConfimView Confirm(string title, string content, GameResData res, Action confirm)
		{
			// Uses a separate confirm view that also shows the given resource.
			ConfimView go = UIMgr.instance.Open(ConfimView.PrefabPath, EUILayer.Select).GetComponent<ConfimView>();
			go.SetInfo(title, content,res,confirm);
			return go;
		}

		/// <summary>
		/// 等待视图
		/// </summary>
		public static WaitingView ShowWaitingView()
		{
			// Same as the described version, with a null description.
			return ShowWaitingView(null);
		}

		/// <summary>
		/// 带描述等待视图
		/// </summary>
		public static WaitingView ShowWaitingView(string msg)
		{
			// Waiting and mask views go on the Loading layer. They are hidden by closing the same
			// prefab path they were opened with.
			var view = UIMgr.instance.Open<WaitingView>("ui/loading/waiting_view", EUILayer.Loading);
			view.SetDesc(msg);
			return view;
		}
		/// <summary>
		/// 隐藏等待视图
		/// </summary>
		public static void HideWaitingView()
		{
			UIMgr.instance.Close("ui/loading/waiting_view");
		}

		/// <summary>
		/// 显示Mask视图
		/// </summary>
		public static MaskView ShowMaskView()
		{
			return ShowMaskView(-1);
		}

		/// <summary>
		/// 显示Mask视图
		/// </summary>
		/// <param name="showSecond">显示时间，若小于0，则为永久显示</param>
		public static MaskView ShowMaskView(float showSecond)
		{
			var view = UIMgr.instance.Open<MaskView>("ui/mask/mask_view", EUILayer.Loading);
			view.ShowSecond = showSecond;
			return view;
		}
		/// <summary>
		/// 隐藏Mask视图
		/// </summary>
		public static void HideMaskView()
		{
			UIMgr.instance.Close("ui/mask/mask_view");
		}

		//自动寻路界面 
		public static void ShowAutoFindPathView(bool show)
		{
			// True opens the view on the FlyWord layer, and false closes it by its path.
			if (show)
			{
				var view = UIMgr.instance.Open<AutoFindPathView>("ui/home/auto_findpath_view", EUILayer.FlyWord);
			}
			else
			{
				UIMgr.instance.Close("ui/home/auto_findpath_view");
			}
		}


        public static void Help(uint wordId)
        {
	        // Opens the help view and fills it from the given word id.
	        var alert = UIMgr.instance.Open<HelpView>("ui/help_view");
            alert.SetContent(wordId);
        }
		#endregion
	}
}
