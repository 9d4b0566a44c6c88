/*
 * Bridges the lobby server's equipment force protocol to the equipment model. DoUpgradeEquip
 * builds and sends a request, and the reply comes back through a facade observer that is
 * registered in Start and removed in OnDestroy. A successful reply with the Strengthen op type is
 * passed to EquipProxy.instance.SetEquipStrengthen. Any error code is shown to the player as a
 * localized fly-word message. Awake keeps a single instance in the static field.
 */
using System;
using GameBase;
using GameBase.Language;
using GameBase.Protocol;
using Observers;
using Observers.Interfaces;
using Zenlavio.Equip.Model;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Equip.Controller
{
    /// <summary>
    /// 装备系统控制器
    /// </summary>
    public class EquipController : MonoBehaviour
    {
        ///<summary>
        ///装备系统控制器
        ///</summary>
        ///<value>EquipController</value>
        public static EquipController instance;

        void Awake()
        {
            // A second EquipController component throws here, and the first one stays in instance.
            if (instance != null)
            {
                throw new Exception("EquipController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            // Subscribes the reply handler. UnregisterProtocol in OnDestroy removes it using the
            // same string key, so the two keys must stay identical.
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        //接收装备强化，升星，熔炼
        private bool LOBBY2CLIENT_EQUIP_FORCE_RET_Handler(INotification note)
        {
            MDebug.LogWarning("接收装备强化，升星，熔炼");

            LOBBY2CLIENT_EquipForce_Ret packet = note.Body as LOBBY2CLIENT_EquipForce_Ret;

            // Only L2C_SUCCESS changes any state. Every other value goes to the default branch.
            emLobby2ClientErr ret = (emLobby2ClientErr)packet.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:

                    // On the reply, templateId carries the same value DoUpgradeEquip put there,
                    // which is the hero id, and it is passed on as heroID.
                    ulong templateId = packet.templateId;
                    uint equipIndex = packet.equipIndex;

                    EquipMessageType opType = (EquipMessageType)packet.opType;
                    HeroEquipInfo heroEquipInfo = packet.newEquipInfo;

                    // Only Strengthen updates the model. Any other opType value is received and
                    // logged but leaves all state unchanged.
                    switch (opType)
                    {
                        case EquipMessageType.Strengthen:
                            EquipProxy.instance.SetEquipStrengthen(templateId, equipIndex, heroEquipInfo);

                            break;
                    }

                    break;
                default:

                    // The error code itself is used as the language-table id for the message text.
                    Alert.FlyWordErr(Language.GetLanguageById(packet.ret));

                    break;
            }

            // Returns true on both success and error.
            return true;
        }

        //发送装备强化，升星，熔炼
        public void DoUpgradeEquip(ulong heroID, uint equipIndex, EquipMessageType type)
        {
            MDebug.LogWarning("发送装备强化，升星，熔炼");

            CLIENT2LOBBY_EquipForce_Req packet = new CLIENT2LOBBY_EquipForce_Req();
            // The hero id is sent in the templateId field, cast from ulong to uint.
            packet.templateId = (uint)heroID;
            packet.equipIndex = equipIndex;
            packet.opType = (uint)type;
            ProtocolProxy.Instance.SendProtocol(packet);
        }

        private void RegisterProtocol()
        {
            //装备强化,升星,熔炼

            Facade.Instance.RegisterObserver(200103.ToString(), LOBBY2CLIENT_EQUIP_FORCE_RET_Handler);
        }

        private void UnregisterProtocol()
        {
            // If Facade.Instance is already null at teardown, removal is skipped.
            if (Facade.Instance != null)
            {
                //装备强化,升星,熔炼
                Facade.Instance.RemoveObserver(200103.ToString(), LOBBY2CLIENT_EQUIP_FORCE_RET_Handler);
            }
        }
    }
}
