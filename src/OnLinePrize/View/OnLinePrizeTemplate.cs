/*
 * Shows one online reward: its required time in minutes, up to resList.Count prize icons, and
 * either a claim button, a got label or a countdown. The Info setter recomputes that state, and
 * the parent view triggers it every second.
 */
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.OnLinePrize.View
{
	public class OnLinePrizeTemplate : MonoBehaviour
	{
		public UILabel btnLabel;

		public UIButton getBtn;

		public UILabel stateLabel;

		public UILabel timeLabel;

		public UIGrid grid;

		public List<PrizeResView> resList;

		#region Data

		OnlineRewardInfo _info;

		public OnlineRewardInfo Info {
			get {
				return _info;
			}
			set {
				_info = value;
				UpdateGetState ();
			}
		}

		#endregion

		public void SetInfo (OnlineRewardInfo info)
		{
			Init ();
			// Writes the field, not the property, so the state is first drawn on the next Info
			// assignment.
			_info = info;
			// Minutes from seconds by integer division, so 630 gives 10.
			timeLabel.text = Language.GetLanguageById (10910007u, info.Data.onlineTime / 60);
			// Each prize takes the slot with the same index, so resList must have at least as many
			// slots as there are prizes.
			for (int i = 0, n = info.Data.prizeArray.Length; i < n; i++) {
				resList [i].SetInfo (info.Data.prizeArray [i]);
				resList [i].gameObject.SetActive (true);
			}
		}

		void UpdateGetState ()
		{
			if (_info.IsCanGet) {
				getBtn.gameObject.SetActive (true);
				stateLabel.text = string.Empty;
			} else {
				getBtn.gameObject.SetActive (false);
				if (_info.IsGot) {
					stateLabel.text = Language.GetLanguageById (10910004u);
				} else {
					// Remaining seconds: 600 required with 450 online leaves 150.
					stateLabel.text = TimeUtil.FormatTimeToHMS (_info.Data.onlineTime - GameProxy.instance.OnlineTime);
				}
			}
		}

		void Init ()
		{
			stateLabel.text = string.Empty;
			getBtn.gameObject.SetActive (false);
			btnLabel.text = Language.GetLanguageById (10910003u);
			for (int i = 0, n = resList.Count; i < n; i++) {
				resList [i].gameObject.SetActive (false);
			}
		}

	}
}
