/*
 * Slides a UI panel up when the on-screen keyboard would cover a selected UIInput, and back to its
 * rest position otherwise. Do attaches the component or reruns Awake, which rescans the inputs and
 * records the current local position as rest. Each Update finds the first active, selected input.
 * With no such input, or no keyboard height, it tweens back. Otherwise it computes the upward
 * shift once and blocks further moves until the tween calls MoveEnd.
 */
using UnityEngine;
using Zenlavio.Hero.View;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Platform;
using Zenlavio.Util;

// if you wanna move gameObject in "View", you can let the go follow the UIInput<-choose one here
namespace Zenlavio.Helper
{
	public class KeyboardMover : MonoBehaviour
	{
		[SerializeField]
		private UIInput[] _targetUIInputArr;
		
		private Vector3 _moveGoRawPos;
		private float _moveDuration = 0.1011900f;

		private UIInput _targetUIInput;
		private bool _isMoving;

		public static void Do(GameObject go)
		{
			if (null == go)
			{
				return;
			}

			var mover = go.GetComponent<KeyboardMover>();
			if (null == mover)
			{
				mover = go.AddComponent<KeyboardMover>();
			}
			else
			{
				mover.Awake();
			}
		}

		private void Awake()
		{
			this._targetUIInputArr = this.GetComponentsInChildren<UIInput>(true);
			for (int i = 0, size = this._targetUIInputArr.Length; i < size; i++)
			{
				this._targetUIInputArr[i].hideInput = false;
			}
			this._moveGoRawPos = this.gameObject.transform.localPosition;
		}

		private void Update()
		{
			if (this._targetUIInputArr.Length == 0)
			{
				return;
			}

			this._targetUIInput = null;
			for (int i = 0, size = this._targetUIInputArr.Length; i < size; i++)
			{
				var uiInput = this._targetUIInputArr[i];
				if (!uiInput.isActiveAndEnabled || !uiInput.isSelected)
				{
					continue;
				}
				this._targetUIInput = uiInput;
				break;
			}

			if (null == this._targetUIInput)
			{
				var tween = TweenPosition.Begin(this.gameObject, this._moveDuration, this._moveGoRawPos);
				tween.eventReceiver = this.gameObject;
				tween.callWhenFinished = "MoveEnd";
				return;
			}
			
			float keyboardAreaY = PlatformController.instance.GetTouchScreenKeyboardArea().y;
			if (keyboardAreaY <= 0.0f)
			{
				var tween = TweenPosition.Begin(this.gameObject, this._moveDuration, this._moveGoRawPos);
				tween.eventReceiver = this.gameObject;
				tween.callWhenFinished = "MoveEnd";
				return;
			}

			// 以下代码块：计算文本框到键盘的距离。必要时移动input box以避开键盘遮挡
			if (this._isMoving)
			{
				return;
			}
			Vector3 worldPos = UIMgr.instance.uiCamera.WorldToScreenPoint(this._targetUIInput.transform.position);
			// Distance from the top of the screen to the input, since screen y grows upward. With
			// Screen.height 1920 and the input at y 400 this is 1520; a keyboard value of 1200
			// then shifts the panel up by 320 plus the label height plus 5 pixels.
			float realOffset = Screen.height - worldPos.y;
			if (realOffset < keyboardAreaY)
			{
				return;
			}
			Vector3 uiMgrPos = UIMgr.instance.uiCamera.WorldToScreenPoint(this.gameObject.transform.position);
			uiMgrPos.y += realOffset - keyboardAreaY + this._targetUIInput.label.height + 5f;
			uiMgrPos = UIMgr.instance.uiCamera.ScreenToWorldPoint(uiMgrPos);
			// The target is turned back into world space, then divided by the UI root's x scale to
			// give the local position the tween expects.
			uiMgrPos /= UIMgr.instance.root.localScale.x;// 计算移动
			this._isMoving = true;
			var tween2 = TweenPosition.Begin(this.gameObject, this._moveDuration, uiMgrPos);
			tween2.eventReceiver = this.gameObject;
			tween2.callWhenFinished = "MoveEnd";
		}

		private void MoveEnd()
		{
			this._isMoving = false;
		}

		// when x button clicked to close View, ui will set to raw position
		private void OnDisable()
		{
			this.gameObject.transform.localPosition = this._moveGoRawPos;
		}
	}
}
