/*
 * Keeps the guild technology level and guild skill state in step with server messages. The tech
 * notice writes level and exp into GuildProxy's MyGuildInfo, and the tech view refreshes only when
 * one of them changed. Unlock and level-up replies update GuildProxy, show a fly text, call the
 * controller's callback with the skill id and close their confirm view. On failure they show only
 * the error and return false.
 */
using System.Collections.Generic;

using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Guild.Model;
using MDebug;
using UnityEngine;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Guild.Controller
{	
	public class GuildTech
	{
		public GuildTech()
		{
		}
		
		public void RegisterProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RegisterObserver(210169.ToString(), LOBBY2CLIENT_GUILDTECHNOLOGY_NTF_Handler);
				Facade.Instance.RegisterObserver(210151.ToString(), LOBBY2CLIENT_UNLOCKGUILDSKILL_RET_Handler);
				Facade.Instance.RegisterObserver(210153.ToString(), LOBBY2CLIENT_UPGUILDSKILL_RET_Handler);
			}
		}	

		public void RemoveProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(210169.ToString(), LOBBY2CLIENT_GUILDTECHNOLOGY_NTF_Handler);
				Facade.Instance.RemoveObserver(210151.ToString(), LOBBY2CLIENT_UNLOCKGUILDSKILL_RET_Handler);
				Facade.Instance.RemoveObserver(210153.ToString(), LOBBY2CLIENT_UPGUILDSKILL_RET_Handler);
			}
		}
		
		private bool LOBBY2CLIENT_GUILDTECHNOLOGY_NTF_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GuildTechnology_Ntf;

			UpdateGuildTechLvExp(body.data.technology_level, 
			                     body.data.technology_exp, 
			                     body.data.unlocked_skill);

			return true;
		}
		
        private void UpdateGuildTechLvExp(uint techLevel, uint techExp, List<uint> unlockedSkill)
        {
			// With no guild info loaded, nothing is stored and no refresh fires.
			var info = GuildProxy.instance.MyGuildInfo;
			var should = false;
			
			if (info != null)
			{
				// Values are compared before they are overwritten, so a repeated notice with the
				// same level and exp causes no redraw.
				if (info.techLevel != techLevel || info.techExp != techExp)
				{
					should = true;
				}
			
	            info.techLevel = techLevel;
	            info.techExp = techExp;
			}
            
            if (should)
            {
	            CallRefreshDelegate(GuildController.instance.refreshGuildTechHandler);
	        }
        }
        
        private bool LOBBY2CLIENT_UNLOCKGUILDSKILL_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_UnlockGuildSkill_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS: 
					// The fly text comes from a fixed language id and is shown before the proxy
					// records the unlock.
					Alert.FlyWordsProperty(GameBase.Language.Language.GetLanguageById(14438007));
	        		GuildProxy.instance.UnlockGuildSkill(body.skillid);
	        		
		        	if (GuildController.instance.guildSkillUnlockedHandler != null)
		        	{
						GuildController.instance.guildSkillUnlockedHandler(body.skillid);
					}
					break;
				default: 
					Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); 
					// Returning here skips the Close below, so the confirm view stays open after a
					// failed unlock.
					return false;
			}
			
			UIMgr.instance.Close("ui/guild/guild_unlock_skill_confirm_view");
			return true;
		}
		
		private bool LOBBY2CLIENT_UPGUILDSKILL_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_UpGuildSkill_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS: 
					// Skill data is indexed from 0, so reply level n reads index n-1, and the
					// previous level is index n-2.
					var gsd = GuildSkillData.GetSkillDataByIDAndLevel((byte)body.skillid, 
					                                                  (int)(body.skilllevel - 1));
					GuildSkillData preGsd = null;
					
					// Level 1 has no previous level, so preGsd stays null and the full first-level
					// values are shown.
					if (body.skilllevel > 1)
					{
						preGsd = GuildSkillData.GetSkillDataByIDAndLevel((byte)body.skillid, 
					                                                     (int)(body.skilllevel - 2));
					}
					
					if (preGsd != null)
					{
						// Shows only the gain for this level. For example, base values of 30 at
						// the new level and 20 at the previous one show 10, and percents are
						// handled the same way.
						Alert.FlyWordsProperty(UIUtil.GetPropertyDataDescribe(gsd.pdBaseValue - preGsd.pdBaseValue, 
						                                                      gsd.pdBasePercent - preGsd.pdBasePercent, 
						                                                      true, 
						                                                      false));
						
					}
					else
					{
						Alert.FlyWordsProperty(UIUtil.GetPropertyDataDescribe(gsd.pdBaseValue, 
						                                                      gsd.pdBasePercent, 
						                                                      true, 
						                                                      false));
	                }
	                
	        		// The proxy level is updated after the text is built, then the callback gets
	        		// the skill id.
	        		GuildProxy.instance.RefreshMyGuildSkillLevel(body.skillid, body.skilllevel);
	        		
		        	if (GuildController.instance.guildSkillLevelUpHandler != null)
		        	{
						GuildController.instance.guildSkillLevelUpHandler(body.skillid);
					}
					break;
				default: 
					Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); 
					// As with unlocks, a failed level-up keeps its confirm view open.
					return false;
			}
			
			UIMgr.instance.Close("ui/guild/guild_lvup_skill_confirm_view");
			return true;
		}
		
		private void CallRefreshDelegate(Game.DelegatesDefine.VOID_VOID_delegate dlg)
		{
			if (dlg != null)
			{
				dlg();
			}
		}
	}
}
