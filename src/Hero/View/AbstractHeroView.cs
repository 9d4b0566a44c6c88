using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Hero.Model;
using Zenlavio.Util;

namespace Zenlavio.Hero.View
{
	/// <summary>
	/// Base for views that expose the hero they show.
	/// </summary>
	public abstract class AbstractHeroView	: MonoBehaviour, IHeroView
	{
		/// <summary>
		/// 将关心的序列化属性公开出来
		/// </summary>
		/// <value>The hero info.</value>
		public abstract HeroInfo HeroInfo { get; set; }
	}
}
