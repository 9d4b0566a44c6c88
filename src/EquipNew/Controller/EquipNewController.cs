/*
 * Sends equipment requests to the lobby server and applies its replies. Each Do* method fills a
 * request message and sends it through ProtocolProxy. Replies arrive as Facade notifications keyed
 * by message id strings, registered in Start and removed in OnDestroy. Each handler casts the
 * body, passes the result to EquipNewProxy on L2C_SUCCESS, and otherwise shows the localized text
 * whose id is the return code. Refining is the only request that shows a mask view before sending;
 * its failure reply hides it.
 */
namespace Zenlavio.EquipNew.Controller {
using Zenlavio.EquipNew.Model;
using Zenlavio.Equip.Controller;
using Zenlavio.Protocol;
using GameBase;
using GameBase.Language;
using GameBase.Protocol;
using Zenlavio.Equip;
using Zenlavio.Equip.Model;
using Zenlavio.Item;
using Zenlavio.Item.Model;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using UnityEngine;

/// <summary>
/// 装备新系统控制器
/// </summary>
public class EquipNewController : MonoBehaviour {

    /// <summary>
    /// Set in Awake; a second instance throws, so only one may exist at a time.
    /// </summary>
    public static EquipNewController instance;

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake() {
        if (instance != null) {
            throw new System.Exception("EquipNewController must be singleton");
        }

        instance = this;
    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start() {
        //注册协议监听
        RegisterProtocol();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    private void OnDestroy() {
        //反注册协议监听
        UnregisterProtocol();
    }

    /// <summary>
    /// 监听注册
    /// </summary>
    private void RegisterProtocol() {
        //装备
        Facade.Instance.RegisterObserver(200631.ToString(), LOBBY2CLIENT_EQUIP_RET_Handler);
        //脱装备
        Facade.Instance.RegisterObserver(200632.ToString(), LOBBY2CLIENT_UNEQUIP_RET_Handler);
        //升级
        Facade.Instance.RegisterObserver(200633.ToString(), LOBBY2CLIENT_STRENG_EQUIP_RET_Handler);
        //重铸
        Facade.Instance.RegisterObserver(200634.ToString(), LOBBY2CLIENT_RefineEquip_Ret_Handler);
        //卖出
        Facade.Instance.RegisterObserver(200635.ToString(), LOBBY2CLIENT_SALE_EQUIP_RET_Handler);
        //进化
        Facade.Instance.RegisterObserver(100681.ToString(), LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler);
        //觉醒
        Facade.Instance.RegisterObserver(100683.ToString(), LOBBY2CLIENT_AWAKEEQUIP_RET_Handler);
    }

    /// <summary>
    /// 监听反注册
    /// </summary>
    private void UnregisterProtocol() {
        // Lets teardown go on when no facade instance exists.
        if (Observers.Facade.Instance != null) {
            //装备
            Facade.Instance.RemoveObserver(200631.ToString(), LOBBY2CLIENT_EQUIP_RET_Handler);
            //脱装备
            Facade.Instance.RemoveObserver(200632.ToString(), LOBBY2CLIENT_UNEQUIP_RET_Handler);
            //升级
            Facade.Instance.RemoveObserver(200633.ToString(), LOBBY2CLIENT_STRENG_EQUIP_RET_Handler);
            //重铸
            Facade.Instance.RemoveObserver(200634.ToString(), LOBBY2CLIENT_RefineEquip_Ret_Handler);
            //卖出
            Facade.Instance.RemoveObserver(200635.ToString(), LOBBY2CLIENT_SALE_EQUIP_RET_Handler);
            //进化
            Facade.Instance.RemoveObserver(100681.ToString(), LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler);
            //觉醒
            Facade.Instance.RemoveObserver(100683.ToString(), LOBBY2CLIENT_AWAKEEQUIP_RET_Handler);
        }
    }

    /// <summary>
    /// 装备协议返回
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_EQUIP_RET_Handler(INotification note) {
        // The body is cast with as, so a body of another type gives null.
        LOBBY2CLIENT_Equip_Ret ret = note.Body as LOBBY2CLIENT_Equip_Ret;

        // This reply carries no result code; the hero–equipment link is recorded directly.
        EquipNewProxy.instance.AddHeroEquipDic(ret.heroId, ret.equipId);
        return true;
    }

    /// <summary>
    /// 脱装备协议返回
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_UNEQUIP_RET_Handler(INotification note) {
        LOBBY2CLIENT_UnEquip_Ret ret = note.Body as LOBBY2CLIENT_UnEquip_Ret;

        EquipNewProxy.instance.RemoveHeroEquip(ret.heroId, ret.equipId);
        return true;
    }

    /// <summary>
    /// 强化协议返回
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_STRENG_EQUIP_RET_Handler(INotification note) {
        LOBBY2CLIENT_StrengEquip_Ret ret = note.Body as LOBBY2CLIENT_StrengEquip_Ret;
        // The raw code is cast to the error enum; for failures, the same number is used as the
        // text id of the message.
        Zenlavio.Protocol.emLobby2ClientErr result = (Zenlavio.Protocol.emLobby2ClientErr)ret.ret;
        switch (result) {
            case Zenlavio.Protocol.emLobby2ClientErr.L2C_SUCCESS:
                // Success passes the new level, the strengthen count and the crit count to the
                // proxy.
                EquipNewProxy.instance.SetEquipStrengLevel(ret.equipId, ret.strengLevel, ret.strengTimes, ret.critTimes);
                break;
            default:
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                // On failure the proxy is asked to close its mask after the message.
                EquipNewProxy.instance.CloseMask();
                break;
        }

        return true;
    }

    /// <summary>
    /// 重铸返回协议
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_RefineEquip_Ret_Handler(INotification note) {
        LOBBY2CLIENT_RefineEquip_Ret ret = note.Body as LOBBY2CLIENT_RefineEquip_Ret;
        Zenlavio.Protocol.emLobby2ClientErr result = (Zenlavio.Protocol.emLobby2ClientErr)ret.ret;
        switch (result) {
            case Zenlavio.Protocol.emLobby2ClientErr.L2C_SUCCESS:
                // Only the new refine level is passed on success.
                EquipNewProxy.instance.SetEquipRefineLevel(ret.equipId, ret.refineLevel);
                break;
            default:
                // Hides the mask that DoRefineEquip showed before sending.
                Alert.HideMaskView();
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                break;
        }

        return true;
    }

    /// <summary>
    /// 卖出道具协议
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_SALE_EQUIP_RET_Handler(INotification note) {
        LOBBY2CLIENT_SaleEquip_Ret ret = note.Body as LOBBY2CLIENT_SaleEquip_Ret;
        Zenlavio.Protocol.emLobby2ClientErr result = (Zenlavio.Protocol.emLobby2ClientErr)ret.ret;
        switch (result) {
            case Zenlavio.Protocol.emLobby2ClientErr.L2C_SUCCESS:
                // Success removes or updates the sold item through the proxy.
                EquipNewProxy.instance.SaleEquip(ret.equipId);
                break;
            default:
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                break;
        }

        return true;
    }

    /// <summary>
    /// 进化
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler(INotification note) {
        LOBBY2CLIENT_EvolveEquip_Ret ret = note.Body as LOBBY2CLIENT_EvolveEquip_Ret;
        Zenlavio.Protocol.emLobby2ClientErr result = (Zenlavio.Protocol.emLobby2ClientErr)ret.ret;
        switch (result) {
            case Zenlavio.Protocol.emLobby2ClientErr.L2C_SUCCESS:
                // Evolving replaces the item's template id with the one the server returns.
                EquipNewProxy.instance.SetEvolve(ret.equipId, ret.newTemplateId);
                break;
            default:
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                break;
        }

        return true;
    }

    /// <summary>
    /// 觉醒
    /// </summary>
    /// <returns>bool</returns>
    /// <param name="note">Note.</param>
    private bool LOBBY2CLIENT_AWAKEEQUIP_RET_Handler(INotification note) {
        LOBBY2CLIENT_AwakeEquip_Ret ret = note.Body as LOBBY2CLIENT_AwakeEquip_Ret;
        Zenlavio.Protocol.emLobby2ClientErr result = (Zenlavio.Protocol.emLobby2ClientErr)ret.ret;
        switch (result) {
            case Zenlavio.Protocol.emLobby2ClientErr.L2C_SUCCESS:
                // Success stores the new awake level.
                EquipNewProxy.instance.SetAwake(ret.equipId, ret.awakeLevel);
                break;
            default:
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                break;
        }

        return true;
    }

    /// <summary>
    /// 穿戴装备
    /// </summary>
    /// <param name="heroID">装备英雄</param>
    /// <param name="equipID">装备ID</param>
    public void DoOutfitEquip(uint heroID, ulong equipID) {
        // No mask is shown; the reply handler updates the proxy.
        CLIENT2LOBBY_Equip_Req req = new CLIENT2LOBBY_Equip_Req();
        req.heroId = heroID;
        req.equipId = equipID;
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 脱装备
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="equipGuid"></param>
    public void DoUnEquip(uint heroID, ulong equipGuid) {
        CLIENT2LOBBY_UnEquip_Req req = new CLIENT2LOBBY_UnEquip_Req();
        req.heroId = heroID;
        req.equipId = equipGuid;
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 强化装备
    /// </summary>
    /// <param name="equipID">装备唯一guid</param>
    /// <param name="strengTimes">强化次数</param> 
    public void DoStrengEquip(ulong equipID, uint strengTimes) {
        CLIENT2LOBBY_StrengEquip_Req req = new CLIENT2LOBBY_StrengEquip_Req();
        req.equipId = equipID;
        // strengTimes is the number of strengthen attempts requested in one message.
        req.strengTimes = strengTimes;
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 重铸装备
    /// </summary>
    /// <param name="equipID">装备唯一guid</param>
    public void DoRefineEquip(ulong equipID) {
        // Shown before sending; the failure branch of the refine handler hides it.
        Alert.ShowMaskView();
        CLIENT2LOBBY_RefineEquip_Req req = new CLIENT2LOBBY_RefineEquip_Req();
        req.equipId = equipID;
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 卖出道具
    /// </summary>
    /// <param name="equipID"></param>
    public void DoSaleEquip(ulong equipID) {
        CLIENT2LOBBY_SaleEquip_Req req = new CLIENT2LOBBY_SaleEquip_Req();
        req.equipId = equipID;
        // The item id is the only field of the request.
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 进化
    /// </summary>
    /// <param name="equipID">装备ID</param>
    public void DoEvolveEqiup(ulong equipID) {
        CLIENT2LOBBY_EvolveEquip_Req req = new CLIENT2LOBBY_EvolveEquip_Req();
        req.equipId = equipID;
        // The server picks the new template id and returns it in the reply.
        ProtocolProxy.Instance.SendProtocol(req);
    }

    /// <summary>
    /// 觉醒
    /// </summary>
    /// <param name="equipID"></param>
    public void DoAwakeEquip(ulong equipID) {
        CLIENT2LOBBY_AwakeEquip_Req req = new CLIENT2LOBBY_AwakeEquip_Req();
        req.equipId = equipID;
        // The resulting awake level comes back in the reply.
        ProtocolProxy.Instance.SendProtocol(req);
    }
}
}
