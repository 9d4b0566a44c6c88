/*
 * Works out, from the server clock and weekday/hour pairs in GameData, which phase of the weekly
 * cross-server war is current and how long a running phase has left. CalServerWarTime turns each
 * configured weekday and hour into its next occurrence at or after now. The ServerWarStatus
 * property builds four such times (jifen start and end, zhengba start and end), sorts them and
 * returns the earliest. The entry returned is labelled with the phase that lasts until that time.
 * The two LeftSecond methods read that status and return -1 unless the matching phase is running.
 * Nothing is cached, so every call re-reads server time.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;

namespace Zenlavio.ServerWar
{
    public static class ServerWarUtil
    {
        /// <summary>
        /// Numbers the week Monday 1 through Saturday 6 and Sunday 7, because DayOfWeek puts Sunday
        /// at 0; the weekday values in GameData are compared against this numbering.
        /// </summary>
        private static int GetDayOfWeekChinese(DayOfWeek dow)
        {
            return dow == DayOfWeek.Sunday ? 7 : (int)dow;
        }

        public static ServerWarStatus ServerWarStatus
        {
            get
            {
                List<ServerWarStatus> lsServerWarStatus = new List<ServerWarStatus>();
                var jifenDtStart = CalServerWarTime(GameData.GetGameData().jifenDayOfWeekStart,
                                                    GameData.GetGameData().jifenHourStart);
                var jifenDtEnd = CalServerWarTime(GameData.GetGameData().jifenDayOfWeekEnd,
                                                  GameData.GetGameData().jifenHourEnd);
                var zhengbaDtStart = CalServerWarTime(GameData.GetGameData().zhengbaDayOfWeekStart,
                                                      GameData.GetGameData().zhengbaHourStart);
                var zhengbaDtEnd = CalServerWarTime(GameData.GetGameData().zhengbaDayOfWeekEnd,
                                                    GameData.GetGameData().zhengbaHourEnd);
                // Each time is tagged with the phase that lasts until it, so a start time means
                // "waiting" and an end time means "running".
                lsServerWarStatus.Add(new ServerWarStatus(EServerWarStatus.JifenWaiting, jifenDtStart));
                lsServerWarStatus.Add(new ServerWarStatus(EServerWarStatus.JifenRunning, jifenDtEnd));
                lsServerWarStatus.Add(new ServerWarStatus(EServerWarStatus.ZhengbaWaiting, zhengbaDtStart));
                lsServerWarStatus.Add(new ServerWarStatus(EServerWarStatus.ZhengbaRunning, zhengbaDtEnd));
                // Sorts ascending by time. Equal times compare as 0, and List.Sort is not stable,
                // so which of two tied entries comes first is not fixed.
                lsServerWarStatus.Sort((x, y) =>
                    {
                        if (x.dateTime < y.dateTime)
                        {
                            return -1;
                        }
                        else if (x.dateTime > y.dateTime)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    });
                return lsServerWarStatus[0];
            }
        }

        public static int JifenWarLeftSecond()
        {
            int leftSeconds = -1;
            var serverWarStatus = ServerWarStatus;
            if (serverWarStatus.eServerWarStatus == EServerWarStatus.JifenRunning)
            {
                // The long division cuts the span to whole seconds before CeilToInt sees it, so
                // 90.6 seconds left gives 90.
                leftSeconds =
                    UnityEngine.Mathf.CeilToInt(
                        ((serverWarStatus.dateTime - GameProxy.instance.ServerTime).Ticks / 10000000L));
            }
            return leftSeconds;
        }

        public static int ZhengbaWarLeftSecond()
        {
            int leftSeconds = -1;
            var serverWarStatus = ServerWarStatus;
            if (serverWarStatus.eServerWarStatus == EServerWarStatus.ZhengbaRunning)
            {
                leftSeconds =
                    UnityEngine.Mathf.CeilToInt(
                        ((serverWarStatus.dateTime - GameProxy.instance.ServerTime).Ticks / 10000000L));
            }
            return leftSeconds;
        }

        /// <summary>
        /// Example: now is Wednesday (3) 10:00. A target of Monday (1) at 20:00 takes the first
        /// branch and adds 7-3+1 = 5 days, giving next Monday. A target of Friday (5) adds 2 days.
        /// hourStart must be 0 to 23, or the DateTime constructor throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime CalServerWarTime(int dayOfWeekStart, int hourStart)
        {
            var now = GameProxy.instance.ServerTime;
            DateTime resTime = new DateTime(now.Year, now.Month, now.Day, hourStart, 0, 0);
            var dawChinese = GetDayOfWeekChinese(resTime.DayOfWeek);
            if (dawChinese > dayOfWeekStart)
            {
                resTime = resTime.AddDays(7 - dawChinese + dayOfWeekStart);
            }
            else if (dawChinese < dayOfWeekStart)
            {
                resTime = resTime.AddDays(dayOfWeekStart - dawChinese);
            }
            else if (now > resTime)
            {
                // Same weekday but the hour has already passed, so the next occurrence is a week
                // later. When now equals the hour exactly, today is kept.
                resTime = resTime.AddDays(7);
            }
            return resTime;
        }
    }
}
