using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using ZXing;

namespace Game.Tests
{
	// The misc jobs (help dialog, share window, how to obtain), from the program's start against the stand-in server.
	public class MiscJobTests
	{
		[Fact]
		public void The_rules_button_of_the_sign_in_window_opens_the_help_dialog_with_its_text()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("helper"), "tap MainUIView ClickSignIn", "wait SignInView", "wait 10",
				"tap SignInView ClickExplainHandler", "wait HelpView", "wait 10", "show"));
			Assert.Contains("labelTitle: Help", o);
			Assert.Contains("labelContent: Sign in once a day to collect the day's reward.", o);
		}

		// A reward icon of the recharge shop (the first recharge's diamonds, after its open tab's goods) opens the ways to get diamonds;
		// the sign-in way's button opens the sign-in window.
		[Fact]
		public void The_ways_to_get_a_resource_are_listed_and_a_way_s_button_opens_its_window()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("seeker"), "tap MainUIView ClickRechargeShop", "wait RechargeShopView", "wait 10",
				"tap GameResBigView#2 ClickHandler", "wait AccessWayView", "wait 20", "show", "tap AccessWayItem#2 ClickGotoBtn", "wait SignInView", "wait 5", "show"));
			Assert.Contains("m_titleLabel: How to Get", o);
			Assert.Contains("m_itemDesLabel: Diamonds buy rare goods.", o);
			Assert.Contains("m_itemNameLabel: Recharge\n  m_itemContentLabel: Top up to get diamonds.", o);
			Assert.Contains("m_itemNameLabel: Daily Sign-in", o);
			Assert.Contains("signinBtnLabel: Sign in", o);
		}

		[Fact]
		public void The_share_window_shows_the_players_own_link_and_copies_it()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("sharer"), "tap MainUIView ClickNewShare", "wait NewShareView", "wait 10",
				"show", "tap NewShareView ClickCopyClipboard", "wait 5", "show", "tap NewShareView ClickCopyToGallery", "wait 1"));
			Assert.Contains("lbTitle: Share the Game", o);
			Assert.Matches(@"lbUrl: http://share\.example/Share/index\.html\?uid=\d+", o);
			Assert.Contains("Link copied.", o);
			// "Save QR Code" leaves a PNG in the device's pictures whose code reads as the link shown
			byte[] png = File.ReadAllBytes(Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "PersistentData"), "*.png").Single());
			Assert.Equal(Regex.Match(o, @"lbUrl: (\S+)").Groups[1].Value, QrText(png));
		}

		// The text of the QR code in a PNG of 8-bit RGBA rows, each unfiltered (filter 0), as the engine's stand-in writes it.
		static string QrText(byte[] png)
		{
			Func<int, int> be = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
			int w = be(16), h = be(20);
			var idat = new MemoryStream();
			for (int i = 8; i < png.Length; i += 12 + be(i))
				if (Encoding.ASCII.GetString(png, i + 4, 4) == "IDAT") idat.Write(png, i + 8, be(i));
			idat.Position = 0;
			var raw = new MemoryStream();
			new ZLibStream(idat, CompressionMode.Decompress).CopyTo(raw);
			byte[] rows = raw.ToArray(), rgba = new byte[w * h * 4];
			for (int y = 0; y < h; y++)
			{
				Assert.Equal(0, rows[y * (w * 4 + 1)]);
				Array.Copy(rows, y * (w * 4 + 1) + 1, rgba, y * w * 4, w * 4);
			}
			return new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(rgba, w, h, RGBLuminanceSource.BitmapFormat.RGBA32))?.Text;
		}
	}
}
