/*
 * Handles guild ritual messages: the ritual state notice, the ritual request reply and the two
 * ritual reward replies. The ritual notice replaces GuildProxy's ritual info and guild level, exp
 * and rate before firing the controller refreshes. The request reply relies on RitualIndex being
 * set before the request, then clears it.
 */
using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Guild.Model;
using Observers;
using Observers.Interfaces;

namespace Zenlavio.Guild.Controller
{	
	public class GuildRitual
	{
		/// <summary>
		/// The ritual choice remembered between sending a ritual request and its reply. It is 0
		/// when no request is pending.
		/// </summary>
		private uint _ritualIndex;

		public GuildRitual()
		{
		}
	
		public uint RitualIndex
		{
			get { return _ritualIndex; }
			set { _ritualIndex = value; }
		}

		public void RegisterProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RegisterObserver(210068.ToString(), LOBBY2CLIENT_GUILDRITUAL_NTF_Handler);
				Facade.Instance.RegisterObserver(210063.ToString(), LOBBY2CLIENT_GUILDRITUAL_RET_Handler);
				Facade.Instance.RegisterObserver(210065.ToString(), LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET_Handler);
				Facade.Instance.RegisterObserver(210067.ToString(), LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET_Handler);
			}
		}	

		public void RemoveProtocol()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver(210068.ToString(), LOBBY2CLIENT_GUILDRITUAL_NTF_Handler);
				Facade.Instance.RemoveObserver(210063.ToString(), LOBBY2CLIENT_GUILDRITUAL_RET_Handler);
				Facade.Instance.RemoveObserver(210065.ToString(), LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET_Handler);
				Facade.Instance.RemoveObserver(210067.ToString(), LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET_Handler);
			}
		}
		
		private bool LOBBY2CLIENT_GUILDRITUAL_NTF_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GuildRitual_Ntf;

			// A new GuildRitualInfo replaces the old one, and level, exp and rate are updated
			// before any refresh, so every view reads the same state.
			GuildProxy.instance.MyRitualInfo = new GuildRitualInfo(body.data);

			GuildProxy.instance.UpdateGuildLvExp(body.data.guildlevel,
			                                     body.data.guildexp,
			                                     body.data.rate);
			GuildController.instance.RefreshGuildLevelExp();
			
			GuildController.instance.RefreshGuildRitualProgress();
			GuildController.instance.RefreshMyRitualProgress();
			GuildController.instance.RefreshMainReminderStat();

			return true;
        }
        
        private bool LOBBY2CLIENT_GUILDRITUAL_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GuildRitual_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				// The stored index is passed to the success callback, because the reply body is
				// not used to identify the ritual.
				case emLobby2ClientErr.L2C_SUCCESS: OnRitualSuccess(_ritualIndex); break;
				default: Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); break;
			}

			// The index is cleared on success and on error alike, so a later reply can't reuse a
			// stale choice.
			_ritualIndex = 0;
			return true;
		}
		
		private bool LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GetGuildRitualRateReward_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS: 
					// The success delegate fires before the rewards in body.sources go to
					// CommonGotAwardProcess.
					OnGetGuildRitualRewardSuccess();
					GuildController.instance.CommonGotAwardProcess(body.sources, false);
					break;
				default: Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); break;
			}

			return true;
		}
		
		private bool LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET_Handler(INotification note)
		{
			var body = note.Body as LOBBY2CLIENT_GetGuildRitual7DayReward_Ret;
			var ret = (emLobby2ClientErr)body.ret;

			switch (ret)
			{
				// Success needs no client action here. Only errors show text.
				case emLobby2ClientErr.L2C_SUCCESS: break;
				default: Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret)); break;
			}

			return true;
		}
		
		private void OnRitualSuccess(uint index)
		{
			if (GuildController.instance.ritualSuccessHandler != null)
			{
				GuildController.instance.ritualSuccessHandler(index);
			}
		}
		
		private void OnGetGuildRitualRewardSuccess()
		{
			CallRefreshDelegate(GuildController.instance.getGuildRitualRewardSuccessHandler);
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
