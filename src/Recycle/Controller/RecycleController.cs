/*
 * Bridges the recycle screen and the server. DoRecycle sends the chosen items as a resolve
 * request. The handler registered in Start for notification 200019 reads the resolve result. On
 * success it passes the granted items on to RecycleProxy, otherwise it shows an error. Only one
 * instance may exist, reachable through the static instance.
 */
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Recycle.Model;
using System.Collections.Generic;
using Observers;
using Observers.Interfaces;
using Zenlavio.Util;
using GameBase.Protocol;
using GameBase;
using GameBase.Language;

namespace Zenlavio.Recycle.Controller
{
    public class RecycleController : MonoBehaviour
    {
        public static RecycleController instance;


        private void Awake()
        {
            if (RecycleController.instance != null)
            {
                // A second instance fails loudly in Awake instead of replacing the first.
                throw new System.Exception("RecycleController must be singleton");
            }
            RecycleController.instance = this;
        }

        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        private void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(200019.ToString(), LOBBY2CLIENT_RESOLVERET_Handler);
        }

        private void UnregisterProtocol()
        {
            // Checked for null since this runs during teardown.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(200019.ToString(), LOBBY2CLIENT_RESOLVERET_Handler);
            }
        }

        private bool LOBBY2CLIENT_RESOLVERET_Handler(INotification note)
        {
            MDebug.LogWarning("收到回收道具");
            LOBBY2CLIENT_ResolveRet ret = note.Body as LOBBY2CLIENT_ResolveRet;
            switch ((emLobby2ClientErr)ret.ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        // RecycleProxy forwards these to its get-item callback, tagged with its
                        // stored recycle type.
                        RecycleProxy.instance.GetRecycleItem(ret.items);
                      
                    }
                    break;
                default:
                    // The error code itself is used as the localized text id, and the mask view is
                    // hidden only on this failure path.
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    Alert.HideMaskView();
                    break;
            }
            return true;
        }

        /// <summary>
        /// 发送进行回收的协议
        /// </summary>
        /// <param name="recycleObject">Recycle object.</param>
        public void DoRecycle(List<ResolveItem> recycleObject)
        {
            CLIENT2LOBBY_ResolveReq req = new CLIENT2LOBBY_ResolveReq();
            req.items.AddRange(recycleObject);
            ProtocolProxy.Instance.SendProtocol(req);
        }
    }

}
