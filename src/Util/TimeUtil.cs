/*
 * Converts between UTC seconds since 1970, DateTime values and display strings for durations and
 * dates. The CurrentTime overloads turn a DateTime into whole seconds, while FormatTime goes the
 * other way and adds the game's TimeZone hours; both date formatters build on it. The duration
 * formatters split seconds with TimeSpan and drop zero leading fields. Server-time helpers read
 * GameProxy.instance, which must exist first.
 */
using UnityEngine;
using System;
using Zenlavio.Game.Model;

namespace Zenlavio.Util
{
	public class TimeUtil
	{

		public TimeUtil ()
		{
		}
		//从1970年到该时间点的时间差
		public static long CurrentTime (DateTime time)
		{
			// Subtracting the tick count of 1970-01-01 and dividing truncates to whole seconds; a
			// non-UTC kind is first treated as local time.
			return (time.ToUniversalTime ().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
		}
		
		public static long CurrentTimeAbs (DateTime time)
		{
			return (TimeZoneInfo.ConvertTimeToUtc (time).Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
		}

		public static long CurrentTime ()
		{
			DateTime date = DateTime.Now;
			return (date.ToUniversalTime ().Ticks - 621355968000000000L) / TimeSpan.TicksPerSecond;
		}

		public static DateTime FormatTime (int seconds)
		{

			DateTime convertedTime = new DateTime (1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc); // used to convert Time
	
			// The epoch is UTC but TimeZone hours are added, so the fields read as game-local
			// time: 0 seconds with TimeZone 8 gives 1970-01-01 08:00.
			return convertedTime.AddSeconds (seconds + GameProxy.instance.TimeZone * 3600);

		}
		/// <summary>
		/// 时间格式化 ，将秒转换成 dd:hh:mm:ss
		/// </summary>
		/// <param name="seconds">Seconds.</param>
		public static string FormatTimeToDHMS (long seconds)
		{
			string strShow = "";
			TimeSpan formatedSpan = TimeSpan.FromSeconds (seconds);
			// The largest nonzero unit picks the layout, with every field padded to two digits:
			// 90061 gives 01:01:01:01, 3725 gives 01:02:05, 65 gives 01:05.
			if (formatedSpan.Days > 0) {
				strShow = string.Format ("{0:D2}:{1:D2}:{2:D2}:{3:D2}", formatedSpan.Days, formatedSpan.Hours, formatedSpan.Minutes, formatedSpan.Seconds);
			} else if (formatedSpan.Hours > 0) {
				strShow = string.Format ("{0:D2}:{1:D2}:{2:D2}", formatedSpan.Hours, formatedSpan.Minutes, formatedSpan.Seconds);
			} else {
				strShow = string.Format ("{0:D2}:{1:D2}", formatedSpan.Minutes, formatedSpan.Seconds);
			}
			return strShow;
		}
		
		public static string FormatDateToYYYYMMDD (long seconds)
		{
			DateTime dt = FormatTime ((int)seconds);
			return string.Format ("{0:D4}-{1:D2}-{2:D2}", dt.Year, dt.Month, dt.Day);
		}
		
		public static string FormatDateToYYYYMMDDHHMI (long seconds)
		{
			DateTime dt = FormatTime ((int)seconds);
			return string.Format ("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute);
		}
		
		public static string FormatTimeToDHMSCN (long seconds)
		{
			string strShow = "";
			TimeSpan formatedSpan = TimeSpan.FromSeconds (seconds);
			
			// The four looked-up strings follow the day, hour, minute and second fields in that
			// order.
			string strD = GameBase.Language.Language.GetLanguageById (137000051);
			string strH = GameBase.Language.Language.GetLanguageById (137000052);
			string strM = GameBase.Language.Language.GetLanguageById (137000053);
			string strS = GameBase.Language.Language.GetLanguageById (137000054);
			
			if (formatedSpan.Days > 0) {
				strShow = string.Format ("{0:D2}" + strD + "{1:D2}" + strH + "{2:D2}" + strM + "{3:D2}" + strS, formatedSpan.Days, formatedSpan.Hours, formatedSpan.Minutes, formatedSpan.Seconds);
			} else if (formatedSpan.Hours > 0) {
				strShow = string.Format ("{0:D2}" + strH + "{1:D2}" + strM + "{2:D2}" + strS, formatedSpan.Hours, formatedSpan.Minutes, formatedSpan.Seconds);
			} else {
				strShow = string.Format ("{0:D2}" + strM + "{1:D2}" + strS, formatedSpan.Minutes, formatedSpan.Seconds);
			}
			return strShow;
		}

		/// <summary>
		/// 时间格式化 ，将秒转换成 HH:mm:ss 或 mm:ss
		/// </summary>
		/// <param name="seconds">Seconds.</param>
		public static string FormatTimeToHMS (long seconds)
		{
			string strShow = "";
			TimeSpan formatedSpan = TimeSpan.FromSeconds (seconds);
			// Days fold into the hour field: 90061 seconds gives 25:01:01.
			if (formatedSpan.Hours > 0 || formatedSpan.Days > 0) {
				strShow = string.Format ("{0:D2}:{1:D2}:{2:D2}", formatedSpan.Hours, formatedSpan.Minutes, formatedSpan.Seconds);
				if (formatedSpan.Days > 0) {
					strShow = string.Format ("{0:D2}:{1:D2}:{2:D2}", formatedSpan.Hours + formatedSpan.Days * 24, formatedSpan.Minutes, formatedSpan.Seconds);
				}
			} else {
				strShow = string.Format ("{0:D2}:{1:D2}", formatedSpan.Minutes, formatedSpan.Seconds);
			}
			return strShow;
		}
		
		public static string FormatTimeToMS (long seconds)
		{
			string strShow = "";
			TimeSpan formatedSpan = TimeSpan.FromSeconds (seconds);
			strShow = string.Format ("{0:D2}:{1:D2}", formatedSpan.Minutes, formatedSpan.Seconds);
			return strShow;
		}


		//是否当月1日
		internal static bool IsFirstDayInMonth (DateTime dt)
		{
			if (dt.Day == 1) {
				return true;
			}
			return false;
		}
	
		internal static bool ServerTimeIsLaterThan (long timestamp)
		{
			// Equal values count as not later.
			long now = GameProxy.instance.ServerTimeTicksSEC;
			return now > timestamp;
		}
		
		internal static bool ServerTimeIsSameDayAs (DateTime dt)
		{
			DateTime now = GameProxy.instance.ServerTime;
			return now.Year == dt.Year && now.Month == dt.Month && now.Day == dt.Day;
		}
		
		internal static int DateDiff (DateTime dtFrom, DateTime dtTo)
		{
			// Both ends are cut to midnight, so calendar boundaries are counted: 23:59 to 00:01
			// the next day gives 1, and an earlier dtTo gives a negative result.
			SetToZeroHour (ref dtFrom);
			SetToZeroHour (ref dtTo);
			return (dtTo - dtFrom).Days;
		}
		
		public static string ToZeroFormatTimeToHMS ()
		{
			DateTime serverTime = GameProxy.instance.ServerTime;
			long curSec = serverTime.Ticks / TimeSpan.TicksPerSecond;
			// At 23:00:00 remainSec is 82800 and the result is 01:00:00; exactly at midnight it is
			// 86400, shown as 24:00:00.
			var remainSec = curSec % (24 * 60 * 60);
			return FormatTimeToHMS (24 * 60 * 60 - remainSec);
		}
		
		private static void SetToZeroHour (ref DateTime dt)
		{
			// Removes the whole time of day, including any sub-second part.
			long curTicks = dt.Ticks % TimeSpan.TicksPerDay;
			dt = dt.AddTicks (-curTicks);
		}
	}

}
