/*
 * One reward chest placed along the ritual progress bar. SetData positions the chest by its
 * threshold and must run first, because ChangeChestStatus reads the game data that SetData stores.
 */
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using UnityEngine;

namespace Zenlavio.Guild.View
{    
	public class GuildRitualChestTemplate : MonoBehaviour
	{
		public UISprite chestSprite;	
		public GameObject canRetrieveFX;

		public UILabel requireProgressLabel;

		private Transform thisT;
		private GameData _gameData;

		public void SetData(int index,int parentWidth)
		{  
			thisT = transform;
			_gameData = GameData.GetGameData();
			// Maps the threshold's share of the full range onto the parent width, centred on zero.
			// For example, width 400, rate 30 and max 100 give 120 - 200 = -80.
			float localPosX = parentWidth * _gameData.guildRitualChestRateArr[index] / _gameData.guildRitualMax - parentWidth / 2;
			thisT.localPosition = new Vector3(localPosX, 0, 0);

			requireProgressLabel.text = _gameData.guildRitualChestRateArr[index].ToString();
		}

		public void ChangeIsOpenedStatus()
		{		
		}

		/// <summary>
		/// Shows the opened sprite once the chest is received. Otherwise it shows the closed
		/// sprite, plus the effect once today's guild progress reaches the chest's threshold.
		/// </summary>
		public void ChangeChestStatus(int index)
		{
			var ritualInfo = GuildProxy.instance.MyRitualInfo;
			canRetrieveFX.SetActive(false);
			if (ritualInfo.hasReceivedProgressReward[index])
			{				
				chestSprite.spriteName = "icon_baoxiang_kai3";
			}
			else
			{
				chestSprite.spriteName = "icon_baoxiang_guan3";
				if (_gameData.guildRitualChestRateArr[index] <= GuildProxy.instance.MyGuildInfo.todayRitualProgress)
				{
					canRetrieveFX.SetActive(true);
				}
			}
			ritualInfo = null;
		}
	}
}
