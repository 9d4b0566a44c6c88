/*
 * Sends hero awakening requests to the lobby server and handles the reply. Awake keeps a single
 * instance, and Start registers the reply handler with the observer facade under the packet id
 * converted to a string. OnDestroy removes the handler if the facade still exists. On success the
 * template id from the reply is recorded in HeroAwakeProxy, which notifies its listeners; any
 * other result code is shown as a floating error message.
 */
using Zenlavio.HeroAwake.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using GameBase.Language;
using UnityEngine;

namespace Zenlavio.HeroAwake.Controller
{
	public class HeroAwakeController : MonoBehaviour 
	{
		public static HeroAwakeController instance;
		
        void Awake()
		{
			// A second controller throws instead of replacing the first.
			if (instance != null)
			{
				throw new System.Exception("HeroAwakeController must be singleton");
			}
			instance = this;
		}

		void Start()
		{
			RegisterProtocol ();
		}
		
		void RegisterProtocol()
		{
			Observers.Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET).ToString(), LOBBY2CLIENT_HERO_AWAKE_RET_Handler);
		}

        void OnDestroy()
        {
            UnregisterProtocol();
		}
		
		void UnregisterProtocol()
		{
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET).ToString(), LOBBY2CLIENT_HERO_AWAKE_RET_Handler);
            }
        }

		bool LOBBY2CLIENT_HERO_AWAKE_RET_Handler(Observers.Interfaces.INotification note)
		{
			// The body must be a LOBBY2CLIENT_HeroAwake_Ret. On failure its result code doubles as
			// the language id for the error text.
			var evt = note.Body as LOBBY2CLIENT_HeroAwake_Ret;
			emLobby2ClientErr ret = (emLobby2ClientErr)evt.ret;
			switch (ret)
			{
				case emLobby2ClientErr.L2C_SUCCESS:

					HeroAwakeProxy.instance.SetHeroAwarkInfo((uint)evt.templateId);
					break;
				default:
					Util.Alert.FlyWordErr(Language.GetLanguageById(evt.ret));
					break;
			}

			// Returns true for both success and error.
			return true;
		}

        #region 指令
        /// <summary>
        /// Nothing changes locally here; awakening state is updated only when the reply reaches the
        /// handler above.
        /// </summary>
        public void DoHeroAwake(uint templateId)
		{
			var p = new CLIENT2LOBBY_HeroAwake_Req();
			p.templateId = templateId;
			GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(p);
        }
        #endregion
    }
}
