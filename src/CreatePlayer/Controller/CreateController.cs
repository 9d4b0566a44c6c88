/*
 * Drives character creation against the lobby server. A create-character command packet opens the
 * creation view, the view calls C2SCreateChar with a name and gender, and the create-failed packet
 * finishes or rejects the attempt, since its error field also carries success. The gender sent is
 * kept in a field so the result handler can record it and pick the starting hero. A wait flag
 * blocks a second request while one is pending. Packet handlers are bound to the facade in Start
 * and removed in OnDestroy.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Observers;
using Observers.Interfaces;
using Zenlavio.Game;
using Zenlavio.Arena;
using Zenlavio.UI;
using Zenlavio.CreatePlayer.View;
using Zenlavio.Game.Model;
using Zenlavio.Equip;
using Zenlavio.Platform;
using Zenlavio.Util;
using Zenlavio.Platform.Sdk;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Controller;
using Zenlavio.Crusade.Model;

namespace Zenlavio.CreatePlayer.Controller {
    public class CreateController : MonoBehaviour {
        public static CreateController instance;
        /// <summary>
        /// Only the first CreateController sets the static instance; any later one throws here.
        /// </summary>
        void Awake() {
            if (null != instance) {
                throw new System.Exception("CreateController must be singleton");
            }
            instance = this;
        }

        void Start() {
            RegisterProtocol();
        }

        void OnDestroy() {
            UnregisterProtocol();
        }

        private void RegisterProtocol() {
            // Observers are keyed by the packet id's decimal string, so removal must build the
            // same string.
            Facade.Instance.RegisterObserver(
                ((int)PacketDef.LOBBY2CLIENT_CREATE_CHARACTER_CMD).ToString(), LOBBY2CLIENT_CreateCharCmd_Handler);
            Facade.Instance.RegisterObserver(
                ((int)PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED).ToString(), LOBBY2CLIENT_CreateCharFailed_Handler);
        }

        private void UnregisterProtocol() {
            if (null != Facade.Instance) {
                Facade.Instance.RemoveObserver(
                        ((int)PacketDef.LOBBY2CLIENT_CREATE_CHARACTER_CMD).ToString(), LOBBY2CLIENT_CreateCharCmd_Handler);
                Facade.Instance.RemoveObserver(
                        ((int)PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED).ToString(), LOBBY2CLIENT_CreateCharFailed_Handler);
            }
        }

        /// <summary>
        /// Set when a request starts; only the length check below and the result handler clear it,
        /// so calls made while it is set are ignored.
        /// </summary>
        private bool _waitCreateCharServerResponse = false;
        public void C2SCreateChar(EGender sex, string name) {
            if (_waitCreateCharServerResponse) { return; }
            _waitCreateCharServerResponse = true;

            // Length counts UTF-16 characters: a 7-character name passes, while an 8-character or
            // empty one shows an error and frees the flag.
            if (name.Length > 7 || name.Length <= 0) {
                _waitCreateCharServerResponse = false;
                Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10210006));
                return;
            }

            var dataReq = new CLIENT2LOBBY_CreateCharReq();
            dataReq.gender = (uint)sex;
            // Kept for LOBBY2CLIENT_CreateCharFailed_Handler, which reads it after the server
            // replies.
            gender = sex;
            UTF8Encoding utf8 = new UTF8Encoding();
            dataReq.charName = utf8.GetBytes(name);

            ProtocolProxy.Instance.SendProtocol(dataReq);
        }

        /// <summary>
        /// S2C创建角色回复
        /// </summary>
        /// <param name="note">Note.</param>
        private bool LOBBY2CLIENT_CreateCharCmd_Handler(INotification note) {
            // The server's command only opens the creation view; name and gender are sent later
            // from that view.
            UIMgr.instance.Open(CreateView.PrefabPath);
            return true;
        }

        EGender gender = EGender.Male;
        private bool LOBBY2CLIENT_CreateCharFailed_Handler(INotification note) {
            _waitCreateCharServerResponse = false;

            // The error code doubles as the result: L2C_SUCCESS completes creation, a repeated
            // name shows a short error, and any other code opens a confirm dialog with that code's
            // text. Only success returns true.
            LOBBY2CLIENT_CreateCharFailed e = note.Body as LOBBY2CLIENT_CreateCharFailed;
            switch ((emLobby2ClientErr)e.error) {
            case emLobby2ClientErr.L2C_SUCCESS:
                NewHandController.instance.SyncLeavePoint(700000000);
                PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
                playerInfo.SetBaseRes(EBaseResType.AvatarId, e.photo);

                string name = GameProxy.instance.PlayerInfo.playerName;
                // The view's label must be read before the view is closed a few lines below.
                string defaultName = UIMgr.instance.Get<CreateView>(CreateView.PrefabPath).defPlayerName.text;
                GameProxy.instance.SetPlayerName(name, defaultName);
                UIMgr.instance.Close(CreateView.PrefabPath);

                // The starting hero follows the gender sent in C2SCreateChar: createPlayerId index
                // 0 for male and 1 for female, the same pairing CreateView uses. Any other gender
                // leaves the list empty, and both formations are left untouched.
                List<uint> formatHeroIds = new List<uint>();
                GameProxy.instance.SetBaseRes(EBaseResType.PlayerGender, (uint)gender, 0);
                switch (gender) {
                case EGender.Male:
                    formatHeroIds.Add(GameData.GetGameData().createPlayerId[0]);
                    break;

                case EGender.Female:
                    formatHeroIds.Add(GameData.GetGameData().createPlayerId[1]);
                    break;
                }

                if (formatHeroIds.Count > 0) {
                    GameProxy.instance.SetFormation(formatHeroIds, ESortieHeroType.maze);
                    GameProxy.instance.SetFormation(formatHeroIds, ESortieHeroType.Arena);
                }

                SdkBase.instance.CallSdkByFunctionName("create_role");
                
                // Reports the new role to the SDK as pipe-separated key=value pairs taken from
                // server data, player info and resources.
                SdkBase.instance.CommonUnityCallSdk("Default", "ReportCreateRole", string.Format(
                    "ServerId={0}|ServerName={1}|RoleId={2}|UserName={3}|Coin={4}|RolePropertyName={5}|RoleLv={6}",
                    GameProxy.instance.baseConfigVO.currentServerData.serverId,
                    GameProxy.instance.baseConfigVO.currentServerData.serverName,
                    GameProxy.instance.PlayerInfo.charId,
                    GameProxy.instance.PlayerInfo.playerName,
                    GameProxy.instance.GetBaseRes(EBaseResType.Diamond),
                    /*country=*/ ECountry.WeiLai.ToString(),
                    GameProxy.instance.GetBaseRes(EBaseResType.Level)));

                GameController.instance.LoadHome();

                SdkBase.instance.TraditionalCallSdk("Default","Report9sPlayEvent",string.Format("EventId={0}|Type={1}", "EVENT_NAME_ROLE_CREATE",(int)Zenlavio.Platform.Sdk.SDKEventEnum.CREATE_ROLE_COMPLETED));

                return true;
            case emLobby2ClientErr.L2C_NAME_REPEATED:
                Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(e.error));
                break;
            default:
                Util.Alert.Confirm(string.Empty, GameBase.Language.Language.GetLanguageById(e.error), null);
                break;
            }

            return false;
        }
    }
}
