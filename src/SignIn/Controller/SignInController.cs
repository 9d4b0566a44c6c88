/*
 * Client side of daily sign-in. In Start it registers observers with the Facade for three lobby
 * packets (sign-in info notify, sign-in result, VIP reward result) and removes them in OnDestroy.
 * DoSignIn and GetPrevVipReward send requests through ProtocolProxy. The handlers unpack the
 * replies and push the new state into SignInProxy, or show the server's error text. A successful
 * sign-in also hands the parsed rewards to GetAwardController.
 */
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.GetAward.Controller;
using Zenlavio.Protocol;
using Zenlavio.SignIn.Model;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.SignIn.Controller
{
    public class SignInController : MonoBehaviour
    {
        public static SignInController instance;

        private void Awake()
        {
            if (instance != null)
            {
                // Awake throws if a second instance wakes, so there is only ever one controller.
                throw new Exception("SignInController must be singleton");
            }
            instance = this;
        }

        private void Start()
        {
            RegisterProtocol();
        }

        private void OnDestroy()
        {
            UnregisterProtocol();
        }

        private void RegisterProtocol()
        {
            // Observers are keyed by the packet id's integer written as a string.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF).ToString(), LOBBY2CLIENT_SIGNIN_INFO_NT_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SIGNIN_RET).ToString(), LOBBY2CLIENT_SIGNIN_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET).ToString(), LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET_Handler);
        }

        private void UnregisterProtocol()
        {
            // No removal is attempted when Facade.Instance is null.
            if (Facade.Instance != null)
            {

                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SIGNIN_INFO_NTF).ToString(), LOBBY2CLIENT_SIGNIN_INFO_NT_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SIGNIN_RET).ToString(), LOBBY2CLIENT_SIGNIN_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET).ToString(), LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET_Handler);
            }
        }

        public void DoSignIn(EsignInDoType type)
        {
            CLIENT2LOBBY_SignIn_Req req = new CLIENT2LOBBY_SignIn_Req();
            req.signType = (uint)type;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void DoSignIn()
        {
            // Today already signed means the request becomes a supplement for a missed day;
            // otherwise it is the normal sign-in.
            EsignInDoType type = SignInProxy.instance.CurrDayIsSign ? EsignInDoType.Supplement : EsignInDoType.SignIn;
            DoSignIn(type);
        }

        public void GetPrevVipReward(uint num)
        {
            CLIENT2LOBBY_GetVipSignInReward_Req req = new CLIENT2LOBBY_GetVipSignInReward_Req();
            // num is sent as the day whose VIP reward is claimed; on success UpdatePrevSignInfo
            // treats it as a 1-based day.
            req.signDay = num;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        bool LOBBY2CLIENT_GET_VIPSIGNIN_REWARD_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetVipSignInReward_Ret body = (note.Body as LOBBY2CLIENT_GetVipSignInReward_Ret);
            // A body that is not the expected type returns false and changes nothing; any parsed
            // reply returns true.
            if (body == null)
            {
                return false;
            }

            emLobby2ClientErr vRet = (emLobby2ClientErr)body.ret;
            switch (vRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        SignInProxy.instance.UpdatePrevSignInfo(body.signDay);
                    }
                    break;
                default:
                    // The error code itself is used as the language id for the message.
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret));
                    break;
            }
            return true;
        }

        bool LOBBY2CLIENT_SIGNIN_INFO_NT_Handler(INotification note)
        {
            LOBBY2CLIENT_SignInInfo_Ntf body = (note.Body as LOBBY2CLIENT_SignInInfo_Ntf);
            if (body == null)
            {
                return false;
            }

            SignInProxy.instance.UpdateSignInfoByServer(body.signList, body.bSignToday);
            // Signed days in the month are taken as the length of the server's list.
            SignInProxy.instance.UpdateSignInAndSupplementCount((uint)body.signList.Count, body.compensationSignNum, body.oweSignNum);
            return true;
        }

        bool LOBBY2CLIENT_SIGNIN_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_SignIn_Ret body = (note.Body as LOBBY2CLIENT_SignIn_Ret);
            if (body == null)
            {
                return false;
            }

            emLobby2ClientErr vRet = (emLobby2ClientErr)body.ret;
            switch (vRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        EsignInDoType type = (EsignInDoType)body.signType;
                        uint count = SignInProxy.instance.CurrMonthSignInCount;
                        // Marks the day after the current signed count. Example: 5 days signed
                        // updates the entry with SignInID 6 and raises the count to 6.
                        SignInProxy.instance.UpdateSignInfo(count + 1, type);
                        List<GameResData> awards = GameResUtil.ParseGameResDataList(body.sources);
                        GetAwardController.instance.SetAwardList(awards);
                    }
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(body.ret));
                    break;
            }
            // The mask view is hidden on success and on error alike.
            Alert.HideMaskView();
            return true;
        }
    }
}
