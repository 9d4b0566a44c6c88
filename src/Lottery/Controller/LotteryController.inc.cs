/*
 * Declares eLotteryState with two members, One as 0 and Ten as 1, so default(eLotteryState) is
 * One.
 */
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Lottery.View;
using Zenlavio.Protocol;
using UnityEngine;
namespace Zenlavio.Lottery.Controller
{
	public enum eLotteryState
	{
		One,
		Ten
	}
}
