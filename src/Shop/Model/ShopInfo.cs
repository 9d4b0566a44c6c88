/*
 * Runtime state of one shop: its config row plus the server-sent goods list, countdown and refresh
 * data. SetData rebuilds all of it from a ClientShopInfo message and computes a first reminder
 * flag, which ShopGroup later overwrites through SetReminder.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using System.Collections.Generic;

namespace Zenlavio.Shop.Model
{
    public class ShopInfo
    {
        public ShopInfo(uint id)
        {
            data = ShopData.GetShopData(id);
        }

        public uint refreshTime
        {
            set
            {
                _refreshTime = value;
                // Stamps the server time of each assignment, so lastSTTS tells how old the current
                // refreshTime value is.
                _lastSTTS = GameProxy.instance.ServerTimeTicksSEC;
            }
            get
            {
                return _refreshTime;
            }
        }

        public long lastSTTS { get { return _lastSTTS; } }

        public void SetData(ClientShopInfo csi)
        {
            _shouldShowReminder = false;
            type = (EShopType)csi.shopType;
            countDown = csi.countdown;
            today = csi.bToday;
            goodsBatch = csi.goodsIndex;
            refreshTime = csi.refresh;
            // A new list on every call, so anyone still holding the previous goodsList keeps the
            // old entries.
            goodsList = new List<GoodsInfo>();
            for (int i = csi.goodsList.Count, j = 0; j < i; ++j)
            {
                GoodsInfo gi = new GoodsInfo(csi.shopType, j, csi.goodsList[j]);
                goodsList.Add(gi);
                // The flag turns on when ShopProxy checks this shop type and at least one goods
                // entry has purchases left and is not restricted.
                if (ShopProxy.ShouldCheckReminder(type) &&
                    0 < gi.remainCanBuyNum &&
                    !_shouldShowReminder && !gi.IsRestricted)
                {
                    _shouldShowReminder = true;
                }
            }
        }

        public bool ShowReminder { get { return _shouldShowReminder; } }

        public void SetReminder(bool canBuyGoods)
        {
            _shouldShowReminder = canBuyGoods;
        }

        public ShopData data;
        public List<GoodsInfo> goodsList;
        public uint countDown;
        public bool today;
        public uint goodsBatch;

        uint _refreshTime;
        bool _shouldShowReminder;

        EShopType type;
        long _lastSTTS;
    }
}
