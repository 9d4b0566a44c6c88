/*
 * Each test calls CSVUtil directly and checks the values it returns. It covers list cells split
 * into numbers or key-value pairs, game-resource cells read as type, sub id and count, and whole
 * tables read into rows, one object, or a dictionary keyed by a column. It also covers the VIP
 * lookup, which clamps to its top row. Tests that name config/global, config/sdk_channel or the
 * VIP table read those files, so their expected numbers are that data.
 */
using System.Collections.Generic;
using Xunit;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform;
using Zenlavio.Util;
using Zenlavio.Vip.Model;

namespace Game.Tests
{
	// The data tables (config/*.csv) and their cell lists, read through CSVUtil by the start and by every area.
	public class CSVUtilTests
	{
		[Fact]
		public void Lists_SplitOnTheirSeparatorAndSkipEmptyItems()
		{
			// The two bars in "1|2||3" leave an empty item between them, and it is dropped, so
			// three values come back rather than four.
			Assert.Equal(new uint[] { 1, 2, 3 }, CSVUtil.GetArrayByString("1|2||3"));
			// Passing SYMBOL_SECOND makes the same reader split "4;5" into 4 and 5.
			Assert.Equal(new uint[] { 4, 5 }, CSVUtil.GetArrayByString("4;5", CSVUtil.SYMBOL_SECOND));
			Assert.Empty(CSVUtil.GetArrayByString(""));
			Assert.Equal(new[] { -1, 7 }, CSVUtil.GetIntArrayByString("-1|7"));
			// Items are split on the bar and each item on the semicolon, so "1;a" becomes key 1
			// and value "a".
			var pairs = CSVUtil.GetArrayByString<uint, string>("1;a|2;b");
			Assert.Equal(new[] { new KeyValuePair<uint, string>(1, "a"), new KeyValuePair<uint, string>(2, "b") }, pairs);
		}

		[Fact]
		public void GameRes_ReadsTypeSubIdCountAndZeroesMissingParts()
		{
			// Parts are type;subId;count. "1;3" has no third part, so its count reads as 0.
			GameResData[] res = CSVUtil.ParseGameResData("2;100;5|1;3");
			Assert.Equal((EGameResType.ITEM, 100u, 5u), (res[0].eGameResType, res[0].subId, res[0].count));
			Assert.Equal((EGameResType.RES, 3u, 0u), (res[1].eGameResType, res[1].subId, res[1].count));
			// An empty cell gives null here, whereas GetArrayByString gives an empty array for
			// one.
			Assert.Null(CSVUtil.ParseGameResData(""));
		}

		[Fact]
		public void MissingTable_GivesNoRows()
		{
			// A table file that does not exist gives an empty row list from Parse but null from
			// ParseClass, so callers of ParseClass must check for null.
			Assert.Empty(CSVUtil.Parse<VipData>("config/no_such_table"));
			Assert.Null(CSVUtil.ParseClass<GameData>("config/no_such_table"));
		}

		[Fact]
		public void GlobalTable_FillsCellsSettersAndDefaultsOfAbsentColumns()
		{
			GameData data = CSVUtil.ParseClass<GameData>("config/global");
			Assert.Equal(5u, data.resetTime);
			Assert.Equal(new uint[] { 1, 2 }, data.createPlayerId);
			Assert.Equal(30f, data.heartBeatErrorInterval);
			Assert.Empty(data.showXinDongIDs);
			Assert.Equal(15, data.showGuideFingerWaitTime);
		}

		[Fact]
		public void KeyedTable_IndexesRowsByTheirKeyColumn()
		{
			// Each row is stored under its ChannelID cell, which is why the row is looked up as
			// "1_0_android".
			var channels = CSVUtil.Parse<string, SdkChannelData>("config/sdk_channel", "ChannelID");
			SdkChannelData c = channels["1_0_android"];
			Assert.Equal((1, 0, "android", "127.0.0.1", 9100, ""), (c.channelId, c.channelIdSub, c.platformSign, c.loginServerHost, c.loginServerPort, c.umengAppKey));
		}

		[Fact]
		public void Vip_LevelAboveTheTableGetsTheTopRow()
		{
			uint top = VipData.GetVipMaxLV();
			Assert.True(top > 0);
			Assert.Equal(top - 1, VipData.GetVipData(top - 1).vipLevel);
			// Both levels above the table return the very same top-row object, not a copy or a
			// null.
			Assert.Same(VipData.GetVipData(top), VipData.GetVipData(top + 50));
		}
	}
}
