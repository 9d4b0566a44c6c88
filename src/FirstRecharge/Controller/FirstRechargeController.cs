/*
 * Handles the server messages for the continue-charge feature and sends the player's choice. It is
 * a scene singleton: Awake rejects a second instance, and Start registers two handlers on Facade,
 * each keyed by its packet id as a string. OnDestroy removes those handlers if Facade still
 * exists. A choice goes out through RequestChoose, and its result arrives later in the CHOOSE_RET
 * handler.
 */
using Zenlavio.UI;
using Zenlavio.ResSystemTips;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.RechargeShop.View;
using Zenlavio.FirstRecharge.Model;
using UnityEngine;
using Observers.Interfaces;
using Zenlavio.Protocol;
using Observers;
using GameBase.Language;



namespace Zenlavio.FirstRecharge.Controller
{
    public class FirstRechargeController : MonoBehaviour
    {
        /// <summary>
        /// 单例对象
        /// </summary>
        public static FirstRechargeController instance;

        /// <summary>
        /// 初始化
        /// </summary>
        void Awake()
        {
            // A second instance throws here, before it can overwrite instance.
            if(instance != null)
            {
                throw new System.Exception("FirstRechargeController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnRegisterProtocol();
        }

        private void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF).ToString(), LOBBY2CLIENT_CONTINUE_CHARGE_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET).ToString(), LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET_Handler);
        }

        private bool LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET_Handler(INotification note)
        {
            LOBBY2CLIENTContinueChargeChooseRet body = note.Body as LOBBY2CLIENTContinueChargeChooseRet;
            // A non-zero ret is used as a language id for the error text, and the shop does not
            // open. Only a zero ret opens RechargeShopView.
            if (body.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(body.ret));
                return false;
            }
            RechargeShopView view = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
            return true;
        }

        private bool LOBBY2CLIENT_CONTINUE_CHARGE_NTF_Handler(INotification note)
        {
            LOBBY2CLIENTContinueChargeNtf body = note.Body as LOBBY2CLIENTContinueChargeNtf;
            // The state is kept in FirstRechargeProxy; this handler only passes the message body
            // on.
            FirstRechargeProxy.instance.SetFirstChargeInfo(body);
            return true;
        }

        private void UnRegisterProtocol()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF).ToString(), LOBBY2CLIENT_CONTINUE_CHARGE_NTF_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET).ToString(), LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET_Handler);
            }
        }

        public bool RequestChoose(uint index)
        {
            CLIENT2LOBBYContinueChargeChooseReq req = new CLIENT2LOBBYContinueChargeChooseReq();
            req.choose = index;
            // The method returns true as soon as the request is sent. Success or failure is
            // reported only through the CHOOSE_RET handler.
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
            return true;
        }
    }
}
