/*
 * Fills one row of the player info panel from GameProxy's PlayerInfo, chosen by row index 0 to 8.
 * The rows form three groups of three, for TiLi, JingLi and PunitiveFreeTime. Each group has
 * current over max, then a countdown to the type's RecoverTime timer, then a countdown to its
 * RecoverTimeMax timer. The countdown rows show fixed text 13390031 whenever the current value is
 * not below max.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.PlayerInfoMsg.View
{
	public class PlayerInfoTemplate : MonoBehaviour{

		//内容label
		public UILabel m_contentLabel;

		//根据行号设置显示内容
		public void SetData(uint index){
			Zenlavio.Game.Model.PlayerInfo info = GameProxy.instance.PlayerInfo;
			string content = string.Empty;
			if (index == 0) {
				// Both values go through ParseResCount and are joined as "cur/max", which is
				// passed to the language entry.
				content = Language.GetLanguageById(13390007, UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.TiLi)) + "/" + UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.TiLiMax)));
			} else if (index == 1) {
				uint cur = info.GetBaseRes(EBaseResType.TiLi);
				uint max = info.GetBaseRes(EBaseResType.TiLiMax);
				// A countdown is shown only when cur is below max.
				content = Language.GetLanguageById(13390008, cur < max ? CalcTime(EBaseResRecoveTimerType.TiLiRecoverTime) : Language.GetLanguageById(13390031));
			} else if (index == 2) {
				uint cur = info.GetBaseRes(EBaseResType.TiLi);
				uint max = info.GetBaseRes(EBaseResType.TiLiMax);
				content = Language.GetLanguageById(13390009, cur < max ? CalcTime(EBaseResRecoveTimerType.TiLiRecoverTimeMax) : Language.GetLanguageById(13390031));
			} else if (index == 3) {
				content = Language.GetLanguageById(133900010, UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.JingLi)) + "/" + UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.JingLiMax)));
			} else if (index == 4) {
				uint cur = info.GetBaseRes(EBaseResType.JingLi);
				uint max = info.GetBaseRes(EBaseResType.JingLiMax);
				content = Language.GetLanguageById(133900011, cur < max ? CalcTime(EBaseResRecoveTimerType.JingLiRecoverTime) : Language.GetLanguageById(13390031));
			} else if (index == 5) {
				uint cur = info.GetBaseRes(EBaseResType.JingLi);
				uint max = info.GetBaseRes(EBaseResType.JingLiMax);
				content = Language.GetLanguageById(133900012, cur < max ? CalcTime(EBaseResRecoveTimerType.JingLiRecoverTimeMax) : Language.GetLanguageById(13390031));
			} else if (index == 6) {
				content = Language.GetLanguageById(13390028, UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.PunitiveFreeTime)) + "/" + UIUtil.ParseResCount(info.GetBaseRes(EBaseResType.PunitiveFreeTimeMax)));
			} else if (index == 7) {
				uint cur = info.GetBaseRes(EBaseResType.PunitiveFreeTime);
				uint max = info.GetBaseRes(EBaseResType.PunitiveFreeTimeMax);
				content = Language.GetLanguageById(13390029, cur < max ? CalcTime(EBaseResRecoveTimerType.PunitiveRecoverTime) : Language.GetLanguageById(13390031));
			} else if (index == 8) {
				uint cur = info.GetBaseRes(EBaseResType.PunitiveFreeTime);
				uint max = info.GetBaseRes(EBaseResType.PunitiveFreeTimeMax);
				content = Language.GetLanguageById(13390030, cur < max ? CalcTime(EBaseResRecoveTimerType.PunitiveRecoverTimeMax) : Language.GetLanguageById(13390031));
			} else {
				// Any index above 8 logs an error and leaves the label empty.
				GameBase.MDebug.LogError("index is nor process,index=" + index);
			}
			m_contentLabel.text = content;
		}

		//计算剩余恢复时间
		private string CalcTime(EBaseResRecoveTimerType type){
			Zenlavio.Game.Model.PlayerInfo info = GameProxy.instance.PlayerInfo;
			// Both times are in seconds. For example, recoverTime 1000 and now 940 give 60 seconds
			// left, while a time already passed gives a negative value that is clamped to 0 before
			// formatting.
			long now = GameProxy.instance.ServerTimeTicksSEC;
			uint recoverTime = info.GetBaseResRecoverTime(type);
			int leftSec = (int)(recoverTime - now);
			leftSec = leftSec <= 0 ? 0 : leftSec;
			return TimeUtil.FormatTimeToHMS(leftSec);
		}

	}
}
