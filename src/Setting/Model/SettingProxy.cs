/*
 * Singleton that schedules local notifications through PlatformController according to on/off
 * switches stored in PlayerPrefs. Init defaults every SettingView.SettingKey switch to 1, clears
 * pending notes, and schedules the daily 12, 18 and 21 o'clock notes; the 21 o'clock note is
 * scheduled only when game data enables it. SetNotification routes resource types to a one-shot
 * note for when that resource recovers. It routes clock types to a note that repeats daily at a
 * fixed hour. A switched-off or inapplicable case saves the note with delay -1. Each
 * NotificationType value serves as both the note tag and, in SetBaseResPushDelay, the SettingKey
 * index.
 */
using System;
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Setting.View;
using Zenlavio.Platform;

namespace Zenlavio.Setting.Model
{
	public class SettingProxy : MonoBehaviour
	{
		public static SettingProxy instance;
		
		void Awake()
		{
			// A second instance throws, so only the first SettingProxy registers as instance.
			if (instance != null) {
				throw new Exception("GameProxy must be singleton");
			}
			instance = this;
		}

		public void Init()
		{
			// Only missing keys get the default 1, so choices the player has already stored are
			// kept.
			for (int i = 0; i < SettingView.SettingKey.Length; ++i) {
				if (!PlayerPrefs.HasKey (SettingView.SettingKey [i])) {
					PlayerPrefs.SetInt (SettingView.SettingKey [i], 1);
				}
			}
			ClearNodification();
			SetNotification(NotificationType.EatChiken12);
			SetNotification(NotificationType.EatChiken18);
            SetNotification(NotificationType.EatChiken21);
        }

		void OnApplicationPause(bool paused)
		{
			MDebug.Log ("OnApplicationPause");
		}
		
		void ClearNodification()
		{
			MDebug.Log("ClearNodification");
			PlatformController.instance.ClearAllNote();
		}

		void SetBaseResPushDelay(NotificationType type, EBaseResRecoveTimerType resType, string content, string title)
		{
            // The type's numeric value is used as a SettingKey index below, so values past the
            // array end are rejected.
            if (type >= (NotificationType)SettingView.SettingKey.Length)
			{
				MDebug.LogError("out of range");
				return;
			}
			int tag = (int)type;
			long delay;
			PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
			uint value = 0;
			uint max = 0;
			switch (resType) {
			case EBaseResRecoveTimerType.JingLiRecoverTimeMax:
				value = playerInfo.GetBaseRes (EBaseResType.JingLi);
				max = playerInfo.GetBaseRes (EBaseResType.JingLiMax);
				break;
			case EBaseResRecoveTimerType.TiLiRecoverTimeMax:
				value = playerInfo.GetBaseRes (EBaseResType.TiLi);
				max = playerInfo.GetBaseRes (EBaseResType.TiLiMax);
				break;
			case EBaseResRecoveTimerType.PunitiveRecoverTimeMax:
				value = playerInfo.GetBaseRes (EBaseResType.PunitiveFreeTime);
				max = playerInfo.GetBaseRes (EBaseResType.PunitiveFreeTimeMax);
				break;
			}
			// Seconds from now until recovery: for example, a recover time of 1000 against a
			// server time of 700 gives a delay of 300.
			delay = playerInfo.GetBaseResRecoverTime(resType) - GameProxy.instance.ServerTimeTicksSEC;
			// The note is scheduled only when its switch is on, recovery is still in the future,
			// and the resource is below its max. Otherwise the same tag is saved with delay -1.
			if (PlayerPrefs.GetInt(SettingView.SettingKey[(int)type], 1) == 1 && delay > 0 && value < max) {
				PlatformController.instance.SaveNote(tag, (int)delay, 0, title, content);
			} else {
				PlatformController.instance.SaveNote(tag, -1, 0, String.Empty, String.Empty);
			}
		}
		
		void SetBaseResPushAtClock(uint clock, NotificationType type, string content, string title)
		{
			// 86400 seconds is one day, used as the repeat interval for clock notifications.
			int rep = 86400;
			DateTime now = DateTime.Now;
			// Once the current hour has reached the target hour, the note moves to tomorrow. At
			// 18:30 with clock 18 it targets 18:00 next day; at 11:10 with clock 12 it targets
			// 12:00 today, a delay of 3000 seconds.
			if ((uint)now.Hour >= clock) {
				now = now.AddDays (1);
			}
			DateTime dateTime = new DateTime (now.Year, now.Month, now.Day, (int)clock, 0, 0);
			int delay = (int)((dateTime.Ticks - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
			// Every clock notification reads the same switch, SettingKey index 4, whatever its
			// type. No default is passed here, so a missing key reads as 0.
			int state = PlayerPrefs.GetInt(SettingView.SettingKey[4]);
			if (state == 1) {
				PlatformController.instance.SaveNote((int)type, delay, rep, title, content);
			} else {
				PlatformController.instance.SaveNote((int)type, -1, -1, string.Empty, String.Empty);
			}
		}

		public void SetNotification(NotificationType type)
		{
			if (type == NotificationType.ResumeEnergy) {
				SetBaseResPushDelay(type, EBaseResRecoveTimerType.TiLiRecoverTimeMax, Language.GetLanguageById(13_8000_020), Language.GetLanguageById(13_8000_030));
			} else if (type == NotificationType.ResumeSuperEnergy) {
				SetBaseResPushDelay(type, EBaseResRecoveTimerType.JingLiRecoverTimeMax, Language.GetLanguageById(13_8000_021), Language.GetLanguageById(13_8000_031));
			} else if (type == NotificationType.ResumePunitive) {
				SetBaseResPushDelay(type, EBaseResRecoveTimerType.PunitiveRecoverTimeMax, Language.GetLanguageById(13_8000_022), Language.GetLanguageById(13_8000_032));
			} else if (type == NotificationType.EatChiken12) {
				SetBaseResPushAtClock(12, type, Language.GetLanguageById(13_8000_023), Language.GetLanguageById(13_8000_033));
			} else if (type == NotificationType.EatChiken18) {
				SetBaseResPushAtClock(18, type, Language.GetLanguageById(13_8000_024), Language.GetLanguageById(13_8000_034));
			} else if (type == NotificationType.EatChiken21 && GameData.GetGameData().enableEatChiken21) {
                SetBaseResPushAtClock(21, type, Language.GetLanguageById(13_8000_024), Language.GetLanguageById(13_8000_034));
			}
		}
	}
}
