/*
 * Bridges the seven-day event between the network layer and SevendaysAwardProxy. A single scene
 * instance subscribes four handlers to the observer facade on Start, keyed by the packet id turned
 * into a string, and removes them on OnDestroy. Each handler casts the notification body to its
 * packet type and, on L2C_SUCCESS, hands the payload to the proxy; any other result code is shown
 * as a floating error. The public request methods build a packet and send it through
 * ProtocolProxy, while UpdateHalfSaleList converts half-price sale data into model objects for the
 * proxy.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Notice;
using Zenlavio.Protocol;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.SevendaysAward.Controller
{
    public class SevendaysAwardController : MonoBehaviour
    {
        public static SevendaysAwardController instance;

        /// <summary>
        /// A second instance throws instead of replacing the first, so only one of these may exist
        /// at a time.
        /// </summary>
        void Awake()
        {
            if (null != instance)
                throw new System.Exception("SevendaysAwardController must be singleton.");
            instance = this;
        }

        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        #region 协议监听 注册事件

        /// <summary>
        /// Keys must be built the same way here and in UnregisterProtocol, since removal uses the
        /// same string key and handler method.
        /// </summary>
        void RegisterProtocol()
        {
            Observers.Facade.Instance.RegisterObserver((int)PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET + "", LOBBY2CLIENT_GET_SEVEN_REWARD_RET_Handler);
            Observers.Facade.Instance.RegisterObserver((int)PacketDef.LOBBY2CLIENT_SEVEN_NTF + "", LOBBY2CLIENT_SEVEN_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver((int)PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET + "", LOBBY2CLIENT_SEVEN_HALF_BUY_RET_Handler);
            Observers.Facade.Instance.RegisterObserver((int)PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET + "", LOBBY2CLIENT_GETSEVENDAYRANK_RET_Handler);
        }

        void UnregisterProtocol()
        {
            // The null check lets teardown run without touching a facade that no longer exists.
            if (null != Observers.Facade.Instance)
            {
                Observers.Facade.Instance.RemoveObserver((int)PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET + "", LOBBY2CLIENT_GET_SEVEN_REWARD_RET_Handler);
                Observers.Facade.Instance.RemoveObserver((int)PacketDef.LOBBY2CLIENT_SEVEN_NTF + "", LOBBY2CLIENT_SEVEN_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver((int)PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET + "", LOBBY2CLIENT_SEVEN_HALF_BUY_RET_Handler);
                Observers.Facade.Instance.RemoveObserver((int)PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET + "", LOBBY2CLIENT_GETSEVENDAYRANK_RET_Handler);
            }
        }

        #endregion

        #region 处理消息  以循环事件形式
        /// <summary>
        /// 返回领取奖励结果
        /// </summary>
        private bool LOBBY2CLIENT_GET_SEVEN_REWARD_RET_Handler(Observers.Interfaces.INotification note)
        {
            // If the body is of another type, as yields null and reading ret throws.
            LOBBY2CLIENTGetSevenRewardRet retData = note.Body as LOBBY2CLIENTGetSevenRewardRet;
            uint result = retData.ret;
            emLobby2ClientErr error = (emLobby2ClientErr)result;
            switch (error)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    List<ClientSource> sources = retData.sources;
                    SevendaysAwardProxy.instance.SetRewardData(result, sources);
                    break;
                default:
                    // The failure code itself is used as the language id for the message, so each
                    // error code needs a matching text entry.
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(result));
                    break;
            }
            // Every handler returns true whatever the result.
            return true;
        }

        /// <summary>
        /// 刷新七日活动数据 
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        private bool LOBBY2CLIENT_SEVEN_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENTSevenNtf retData = note.Body as LOBBY2CLIENTSevenNtf;
            ClientSevenDayElement seven = retData.seven;
            SevendaysAwardProxy.instance.SetSevendaysData(seven);
            return true;
        }

        /// <summary>
        /// 限时礼包协议
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        private bool LOBBY2CLIENT_SEVEN_HALF_BUY_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENTSevenHalfBuyRet retData = note.Body as LOBBY2CLIENTSevenHalfBuyRet;
            uint result = retData.ret;
            emLobby2ClientErr error = (emLobby2ClientErr)result;
            switch (error)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    List<GameResData> list = GameResUtil.ParseGameResDataList(retData.sources,null);
                    // Resources are parsed only on success; the proxy receives the result, the
                    // purchased slot index and the parsed list.
                    SevendaysAwardProxy.instance.SetHaleBuyData(result, retData.index, list);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(result));
                    break;
            }
            return true;
        }


        /// <summary>
        /// 获得七天开服活动排行榜数据
        /// </summary>
        /// <returns></returns>
        private bool LOBBY2CLIENT_GETSEVENDAYRANK_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetSevenDayRank_Ret retData = note.Body as LOBBY2CLIENT_GetSevenDayRank_Ret;
            uint result = retData.ret;
            emLobby2ClientErr error = (emLobby2ClientErr)result;
            switch (error)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // Only the item list is passed on; the result code is not forwarded.
                    SevendaysAwardProxy.instance.SetSevenDaysRankData(retData.item);
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(result));
                    break;
            }
            return true;
        }
        #endregion

        #region 发送消息

        /// <summary>
        /// 领取奖励请求
        /// </summary>
        /// <param name="rewardId"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetReward(uint rewardId, uint index)
        {
            // The field mapping crosses names: rewardId is sent as index, and index is sent as
            // choose.
            CLIENT2LOBBYGetSevenRewardReq reqData = new CLIENT2LOBBYGetSevenRewardReq();
            reqData.index = rewardId;
            reqData.choose = index;
            // Returns true once the packet is handed to ProtocolProxy; the reply arrives later
            // through LOBBY2CLIENT_GET_SEVEN_REWARD_RET_Handler.
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(reqData);
            return true;
        }


        /// <summary>
        /// 获得七天开服排行榜数据
        /// </summary>
        /// <returns></returns>
        public bool GetSevenDayRank()
        {
            // The request carries no fields; the ranking comes back through
            // LOBBY2CLIENT_GETSEVENDAYRANK_RET_Handler and is stored by SetSevenDaysRankData.
            CLIENT2LOBBY_GetSevenDayRank_Req req = new CLIENT2LOBBY_GetSevenDayRank_Req();
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
            return true;
        }

        /// <summary>
        /// 限时礼包协议
        /// </summary>
        /// <returns></returns>
        public bool HalfPriceBuy(uint id)
        {
            // The reply is handled by LOBBY2CLIENT_SEVEN_HALF_BUY_RET_Handler, which passes the
            // slot index on to the proxy.
            CLIENT2LOBBYSevenHalfBuyReq halfBuyReq = new CLIENT2LOBBYSevenHalfBuyReq();
            halfBuyReq.index = id;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(halfBuyReq);
            return true;
        }

        /// <summary>
        /// 刷新下七日活动 半价出售
        /// </summary>
        /// <returns></returns>
        public void UpdateHalfSaleList(HalfBuy halfBuy, List<GoodsExchange> goodsList , uint openServerTime)
        {
            
            // Copies each purchase entry's index and number in the order received; an empty
            // halfBuyEle gives an empty list.
            List<HalfSale> halfList = new List<HalfSale>();
            for (int i = 0 , j = halfBuy.halfBuyEle.Count ; i < j ; i++)
            {
                HalfBuyElement halfEle = halfBuy.halfBuyEle[i];
                HalfSale halfS = new HalfSale();
                halfS.index = halfEle.index;
                halfS.number = halfEle.number;
                halfList.Add(halfS);
            }

            List<HalfSaleElement> goodsInfoList = new List<HalfSaleElement>();
            for (int i = 0, j = goodsList.Count; i < j; i++)
            {
                GoodsExchange goodsEle = goodsList[i];
                HalfSaleElement halfSaleEle = new HalfSaleElement();
                halfSaleEle.index = goodsEle.index;
                GameResData getRes = new GameResData();
                // Only the first entry of get and cost is read. A goods entry with an empty get or
                // cost list throws here, and any further entries are ignored.
                getRes.subId = goodsEle.get[0].sourceId;
                getRes.eGameResType = (EGameResType)goodsEle.get[0].sourceType;
                getRes.count = goodsEle.get[0].sourceNum;
                halfSaleEle.get = getRes;
                GameResData costRes = new GameResData();
                costRes.subId = goodsEle.cost[0].sourceId;
                costRes.eGameResType = (EGameResType)goodsEle.cost[0].sourceType;
                costRes.count = goodsEle.cost[0].sourceNum;
                halfSaleEle.cost = costRes;

                goodsInfoList.Add(halfSaleEle);
            }
            // The open-server time is passed before the sale lists, and both lists reach the proxy
            // together in one call.
            SevendaysAwardProxy.instance.OpenServerTime(openServerTime);
            SevendaysAwardProxy.instance.SetHalfSaleData(goodsInfoList, halfList);
        }

        #endregion

    }
}
