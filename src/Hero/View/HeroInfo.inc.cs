/*
 * Defines a view contract exposing one read-write hero model.
 */
using Zenlavio.Game;
namespace Zenlavio.Hero.View
{
	public interface IHeroView
	{
		Zenlavio.Hero.Model.HeroInfo HeroInfo
		{
			get;
			set;
		}
	}
}
