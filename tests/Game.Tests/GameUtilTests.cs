using Xunit;
using Zenlavio.Game;

namespace Game.Tests
{
	// The game-wide rules that the hero and equipment jobs read: quality bands by level, the main hero by gender.
	public class GameUtilTests
	{
		static (EQuality, ushort) Quality(ushort level)
		{
			GameUtil.GetQualityByLevel(level, out EQuality q, out ushort over);
			return (q, over);
		}

		[Fact]
		public void QualityBands_StartAt2_4_7_11()
		{
			Assert.Equal((EQuality.White, (ushort)0), Quality(1));
			Assert.Equal((EQuality.Green, (ushort)0), Quality(2));
			Assert.Equal((EQuality.Blue, (ushort)2), Quality(6));
			Assert.Equal((EQuality.Purple, (ushort)3), Quality(10));
			Assert.Equal((EQuality.Orange, (ushort)1), Quality(12));
		}

		[Fact]
		public void MainHero_ComesFromTheGlobalTableByGender()
		{
			Assert.Equal(1u, GameUtil.GetMainHeroId(EGender.Male));
			Assert.Equal(2u, GameUtil.GetMainHeroId(EGender.Female));
			Assert.Equal(0u, GameUtil.GetMainHeroId(EGender.All));
			Assert.True(GameUtil.IsMainHeroId(2));
			Assert.False(GameUtil.IsMainHeroId(3));
		}
	}
}
