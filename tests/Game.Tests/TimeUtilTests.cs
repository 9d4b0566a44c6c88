/*
 * Checks two countdown formats: both always show minutes and seconds and add hours only when
 * needed. The DHMS format adds days as a separate unit, and the HMS format folds days into hours.
 * Also checks a date format shifted by GameProxy.instance.TimeZone hours.
 */
using Xunit;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Game.Tests
{
	// The countdowns and dates that the timed jobs show (cooldowns, mail dates, reset times).
	public class TimeUtilTests
	{
		[Fact]
		public void DHMS_ShowsOnlyTheUnitsThatAreUsed()
		{
			Assert.Equal("00:59", TimeUtil.FormatTimeToDHMS(59));
			Assert.Equal("01:01:01", TimeUtil.FormatTimeToDHMS(3661));
			Assert.Equal("01:01:01:01", TimeUtil.FormatTimeToDHMS(90061));
		}

		[Fact]
		public void HMS_FoldsDaysIntoHours()
		{
			Assert.Equal("01:01", TimeUtil.FormatTimeToHMS(61));
			Assert.Equal("01:00:00", TimeUtil.FormatTimeToHMS(3600));
			// 90005 s is 1 day, 0 hours and 5 seconds, shown as 25:00:05.
			Assert.Equal("25:00:05", TimeUtil.FormatTimeToHMS(90005));
		}

		[Fact]
		public void Dates_AreShiftedByTheServersTimeZone()
		{
			InProcess.Ready();
			int zone = GameProxy.instance.TimeZone;
			GameProxy.instance.TimeZone = 8;
			// 86340 s after the epoch is 23:59 UTC on the first day, and adding 8 hours gives
			// 07:59 the next day.
			try { Assert.Equal("1970-01-02 07:59", TimeUtil.FormatDateToYYYYMMDDHHMI(86340)); }
			finally { GameProxy.instance.TimeZone = zone; }
		}
	}
}
