using System;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.UI.Component
{
	/// <summary>
	/// Confirm dialog opened by Alert.Confirm: a title, a text and up to three buttons, each closing
	/// the dialog and then calling its action.
	/// </summary>
	public class SelectView : MonoBehaviour
	{
		public const string PrefabPath = "ui/alert/select_view";

		public GameObject core;
		public UILabel titleLabel;
		public UILabel contentLabel;
		public UILabel confirmLabel;
		public UILabel cancelLabel;
		public GameObject cancelBtn;
		public GameObject closeBtn;

		public Action confirmAction;
		public Action cancelAction;
		public Action closeAction;

		private Action _actionAfterClose;

		public string Title
		{
			set { titleLabel.text = value; }
		}

		public string Content
		{
			set { contentLabel.text = value; }
		}

		public string confirmText
		{
			set { confirmLabel.text = string.IsNullOrEmpty(value) ? Language.GetLanguageById(10010001) : value; }
		}

		public string cancelText
		{
			set { cancelLabel.text = string.IsNullOrEmpty(value) ? Language.GetLanguageById(10010002) : value; }
		}

		public bool ShowCancelBtn
		{
			set { cancelBtn.SetActive(value); }
		}

		public bool ShowCloseBtn
		{
			set { closeBtn.SetActive(value); }
		}

		void Start()
		{
			if (string.IsNullOrEmpty(confirmLabel.text))
				confirmText = null;
			if (string.IsNullOrEmpty(cancelLabel.text))
				cancelText = null;
		}

		public void ResetAnim()
		{
			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
		}

		public void ClickConfirm()
		{
			ReadyClose(confirmAction);
		}

		public void ClickCancel()
		{
			ReadyClose(cancelAction);
		}

		public void ClickClose()
		{
			ReadyClose(closeAction);
		}

		private void ReadyClose(Action action)
		{
			// The action runs after the dialog is gone, so it may open a new one.
			_actionAfterClose = action;
			UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		private void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
			if (_actionAfterClose != null)
				_actionAfterClose();
		}
	}
}
