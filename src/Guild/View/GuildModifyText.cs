/*
 * A popup for editing one of two guild texts. SetType picks the title from the type, fills the
 * label and input with the current text, and shows the popup. ClickSubmit sends the type together
 * with contentLabel's text. The popup hides on close or when the controller reports a successful
 * edit, and it listens for that only while enabled.
 */
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using UnityEngine;

using GameBase.Language;

namespace Zenlavio.Guild.View
{    
	public class GuildModifyText : MonoBehaviour
	{
		public UILabel titleLabel;
		public UILabel contentLabel;
		public UIInput input;
        public UILabel lbConfirmBtn;

		private uint _type;

		public void OnEnable()
		{
			RegisterDelegates();
		}

		public void OnDisable()
		{
			UnregisterDelegates();
		}

		private void RegisterDelegates()
		{
			GuildController.instance.modifiedGuildTextSuccessHandler += HideWhenModified;
			KeyboardMover.Do(gameObject);
		}

		private void UnregisterDelegates()
		{
			GuildController.instance.modifiedGuildTextSuccessHandler -= HideWhenModified;
		}

		public void SetType(uint type,string value)
		{
            lbConfirmBtn.text = Language.GetLanguageById(14409929);
			_type = type;
			// Type 1 selects one title; any other value selects the second.
			if (_type == 1)
			{
				titleLabel.text = Language.GetLanguageById(14401110);
			}
			else
			{
				titleLabel.text = Language.GetLanguageById(14401111);
			}
			contentLabel.text = value;
			input.value = value;
			// Activating the object runs OnEnable if it was inactive, and OnEnable registers
			// HideWhenModified.
			gameObject.SetActive(true);
		}

		public void ClickSubmit()
		{
			GuildController.instance.SendUpdateMessageRequest(_type, contentLabel.text);
		}

		public void ClickClose()
		{
			gameObject.SetActive(false);
		}

		private void HideWhenModified()
		{
			gameObject.SetActive(false);
		}
	}
}
