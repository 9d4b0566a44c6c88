/*
 * Declares EStoryPos with explicit values 1 and 2, leaving zero unnamed.
 */
namespace Zenlavio.Map.Model
{
	public enum EStoryPos
	{
		BeforeFight = 1,
		AfterFight = 2
	}
}
