using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Data;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.Util;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Data;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Item.View.Equip;
using Zenlavio.Lib;
using Zenlavio.Load;
using Zenlavio.Lottery.Data;
using Zenlavio.Lottery.Util;
using Zenlavio.Lottery.View;
using Zenlavio.Network;
using Zenlavio.Protocol;
using UnityEngine;
namespace Zenlavio.Lottery.Controller
{
	/// <summary>
	/// One is 0, which makes it the default value.
	/// </summary>
	public enum eLotteryState
	{
		One,
		Ten
	}
}
