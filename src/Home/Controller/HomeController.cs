/*
 * Keeps a static reference to the single HomeController: Awake throws if one is already
 * registered, and OnDestroy clears it so a later instance can register.
 */
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Home.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using System;
using UnityEngine;
namespace Zenlavio.Home.Controller
{
	public class HomeController : MonoBehaviour
	{
		public static HomeController instance;
		private void Awake()
		{
			if (HomeController.instance != null)
			{
				throw new Exception("HomeController must be singleton");
			}
			HomeController.instance = this;
		}
		private void OnDestroy()
		{
			HomeController.instance = null;
		}
	}
}
