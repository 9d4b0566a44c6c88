/*
 * Base for small hero info rows that own a describe label. SetInfo does nothing here; subclasses
 * override it to fill the label from an id and a hero.
 */
using UnityEngine;
using Zenlavio.Hero.Model;

namespace Zenlavio.Hero.View
{
	public class TemplateView : MonoBehaviour
	{
		public UILabel describe;

		public virtual void SetInfo(uint id, HeroInfo hero)
		{
			
		}
	}
}
