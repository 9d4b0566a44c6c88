/*
 * Shows a challenge activity. Start loads the background and two character materials, and SetData
 * fills in the dates, title and description. ClickConfim later opens a game function window. The
 * description can begin with a jump target: ShowSplitDesc parses it into two fields that the click
 * reads, and hides the access button when no target is present.
 */
using System;

using GameBase.Language;

using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.Util;


using UnityEngine;

namespace Zenlavio.Activity.View
{
	public class ActivityChallangeView : ActivityBaseView
	{
		public const string m_strPrefabPath = "ui/activity/challange_view";

		private const string TEXTURE_BG = "huodongbeijing";
		
		public UILabel m_labelGoToTip;
		public UILabel m_labelTitle;
		public UILabel m_labelTime;
		public UILabel m_labelContent;

		public UITexture texture_bg;
		public UITexture texture_character;
		public UITexture texture_left;

		public GameObject accessBtn;

		private FunctionType _accessKey;
		private uint _accessValue;

		private void Start()
		{
			texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/"+TEXTURE_BG);

			texture_character.material = HeroUtil.LoadHeroBodyMat("body_sunce");
			texture_left.material = HeroUtil.LoadHeroBodyMat("body_lvlingqi");
            m_labelGoToTip.text = Language.GetLanguageById(137000010u);
		}

		public override void SetData(ClientActivity data)
		{
			base.SetData(data);

			// A nonzero activetime shows both the begin and end dates; zero shows only the begin
			// date.
			if (data.activetime != 0)
				m_labelTime.text = Language.GetLanguageById(137000074u, Util.TimeUtil.FormatDateToYYYYMMDD(data.beginTime), Util.TimeUtil.FormatDateToYYYYMMDD(data.endTime));
			else
				m_labelTime.text = Language.GetLanguageById(137000075u, Util.TimeUtil.FormatDateToYYYYMMDD(data.beginTime));
			
			m_labelTitle.text = Language.GetLanguageFromI18N(data.name_l);
			ShowSplitDesc(Language.GetLanguageFromI18N(data.desc_l));
		}

		/// <summary>
		/// The text is read as key, SYMBOL_SECOND, value, then SYMBOL_FOURTH, then body. With two
		/// or more parts, the first is the jump target, the second is the body, and any further
		/// parts are ignored. With one part, that part is the whole body. At least one non-empty
		/// part is required, because splitDesc[0] is read on both paths.
		/// </summary>
		private void ShowSplitDesc(string desc)
		{
			var splitDesc = desc.Split(CSVUtil.SYMBOL_FOURTH, StringSplitOptions.RemoveEmptyEntries);
			if (splitDesc.Length > 1)
			{
				var splitAccessKeyValue = splitDesc[0].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
				// The target needs exactly two numeric entries, since int.Parse and uint.Parse
				// throw on anything else. Any other entry count hides the button.
				if (splitAccessKeyValue.Length == 2)
				{
					_accessKey = (FunctionType)int.Parse(splitAccessKeyValue[0]);
					_accessValue = uint.Parse(splitAccessKeyValue[1]);

					accessBtn.SetActive(true);
				}
				else
				{
					accessBtn.SetActive(false);
					// Only the key is reset here; _accessValue keeps whatever it held before.
					_accessKey = FunctionType.Null;
				}

				// An '@' in the body becomes a line break.
				m_labelContent.text = splitDesc[1].Replace('@', '\n');
			}
			else
			{
				accessBtn.SetActive(false);
				_accessKey = FunctionType.Null;

				m_labelContent.text = splitDesc[0].Replace('@', '\n');
			}
		}

		/// <summary>
		/// Passes on the key and value stored by the last ShowSplitDesc; this is FunctionType.Null
		/// when no target was parsed.
		/// </summary>
		public void ClickConfim()
		{
			GameProxy.instance.OpenFunctionWindow(_accessKey, _accessValue);
		}
	}
}
