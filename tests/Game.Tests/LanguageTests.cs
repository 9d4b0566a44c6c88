/*
 * Checks text lookup after a language load. Ids give their table text with {0}, {1} filled from
 * the arguments in order, id 0 gives an empty string and an unknown id gives a message naming it.
 * A hide-VIP flag set through GameProxy.instance cuts the VIP word from results. Server texts take
 * the current language's entry from JSON for both the JSON and cypher kinds.
 */
using GameBase.Language;
using Xunit;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace Game.Tests
{
	// The texts that every view shows: the words tables by id, and the server's texts given per language.
	public class LanguageTests
	{
		// The start's flag for one language, English: its tables are read again for each test.
		public LanguageTests()
		{
			InProcess.Ready();
			Language.instance.InitPreCompileLanguage("3_3");
		}

		[Fact]
		public void ById_ReadsBothTablesFillsArgumentsAndAnswersIdZeroAndUnknownIds()
		{
			Assert.Equal("OK", Language.GetLanguageById(10010001));
			Assert.Equal("Unlocks Arena at level 12", Language.GetLanguageById(10021003, 12, "Arena"));
			// With no arguments the placeholders stay as written; with 12 and "Arena", {0} becomes
			// 12 and {1} becomes Arena.
			Assert.Equal("Unlocks {1} at level {0}", Language.GetLanguageById(10021003));
			Assert.Equal("", Language.GetLanguageById(0));
			Assert.Equal("can not find id:1 from language dic", Language.GetLanguageById(1));
		}

		[Fact]
		public void HiddenVip_IsCutFromTexts()
		{
			GameProxy.instance.ParseOnlineArguments("hidevip");
			try { Assert.Equal("Power 3", Language.GetLanguageById(10020101, "VIP3")); }
			finally { GameProxy.instance.ParseOnlineArguments(""); }
			Assert.Equal("Power VIP3", Language.GetLanguageById(10020101, "VIP3"));
		}

		[Fact]
		public void ServerText_PicksTheCurrentLanguageFromJsonAndKeepsPlainText()
		{
			const string json = "{\"zh_cn\":\"ni hao\",\"en_us\":\"hello\"}";
			Assert.Equal("hello", Language.GetLanguageFromI18N(new LString { type = (uint)ELStringType.E_JSON, str = json }));
			Assert.Equal("hello", Language.GetLanguageFromI18N(new LString { type = (uint)ELStringType.E_CYPHER, str = json }));
			// A cypher-kind string that is not JSON comes back unchanged.
			Assert.Equal("plain", Language.GetLanguageFromI18N(new LString { type = (uint)ELStringType.E_CYPHER, str = "plain" }));
			Assert.Equal(json, Language.GetLanguageFromI18N(new LString { type = (uint)ELStringType.E_NONE, str = json }));
		}
	}
}
