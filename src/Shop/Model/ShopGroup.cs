/*
 * Gathers the ShopInfo objects behind one function entry and derives a single reminder flag for
 * them. The constructor maps the function type to fixed shop IDs and fetches those shops from
 * ShopProxy, so ShopProxy must already hold them. An ID that has not been added yet is stored as
 * null and skipped later. UpdateReminderStat re-evaluates each shop's goods, writes the per-shop
 * flags and ORs them into the group flag. It then applies an optional extra condition and notifies
 * ShopController's callbacks.
 */
using Zenlavio.Shop.Controller;
using Zenlavio.Game;
using static Zenlavio.Game.DelegatesDefine;
using System.Collections.Generic;

namespace Zenlavio.Shop.Model
{
    public class ShopGroup
    {
        public ShopGroup(FunctionType groupType)
        {
            _groupType = groupType;
            // The list keeps the ShopInfo objects present at this moment, so shops added to or
            // replaced in ShopProxy later are not seen by this group.
            _shops = new List<ShopInfo>();

            switch (groupType)
            {
                case FunctionType.GeneralShop:
                // Any function type without its own case gets the same single shop as GeneralShop.
                default:
                    _shops.Add(ShopProxy.instance.GetShop(1));
                    break;
                case FunctionType.ArenaShop:
                    _shops.Add(ShopProxy.instance.GetShop(4));
                    _shops.Add(ShopProxy.instance.GetShop(8));
                    break;
                case FunctionType.CrusadeShop:
                    _shops.Add(ShopProxy.instance.GetShop(6));
                    _shops.Add(ShopProxy.instance.GetShop(11));
                    _shops.Add(ShopProxy.instance.GetShop(12));
                    _shops.Add(ShopProxy.instance.GetShop(9));
                    break;
                case FunctionType.GuildShop:
                    // Only the guild group gets this second condition, which is ANDed into the
                    // group flag in UpdateReminderStat.
                    additionalReminderChecker += CheckGuildStat;
                    _shops.Add(ShopProxy.instance.GetShop(5));
                    _shops.Add(ShopProxy.instance.GetShop(10));
                    break;
                case FunctionType.CrossServerShop:
                    _shops.Add(ShopProxy.instance.GetShop(13));
                    break;
                case FunctionType.RebelArmyShop:
                    _shops.Add(ShopProxy.instance.GetShop(2));
                    break;
                case FunctionType.ServerTeamWarShop:
                    _shops.Add(ShopProxy.instance.GetShop(14));
                    break;
                case FunctionType.SpanServerShop:
                    _shops.Add(ShopProxy.instance.GetShop(15));
                    break;
                case FunctionType.SearchDragonShop:
                    _shops.Add(ShopProxy.instance.GetShop(16));
                    break;
                case FunctionType.UnchartedShop:
                    _shops.Add(ShopProxy.instance.GetShop(17));
                    break;
           }

           UpdateReminderStat();
        }

        public List<ShopInfo> Shops { get { return _shops; } }

        public bool ShowReminder { get { return _showReminder; } }

        public void UpdateReminderStat()
        {
            _showReminder = false;

            for (int i = 0, max = _shops.Count; i < max; ++i)
            {
                if (null == _shops[i])
                    continue;

                // Each shop's flag is cleared first and set again only if some goods qualify. The
                // inner check only stops repeated SetReminder calls; UpdateRestrict still runs on
                // every goods entry.
                _shops[i].SetReminder(false);
                for (int j = 0, jMax = _shops[i].goodsList.Count; j < jMax; j++)
                {
                    var goods = _shops[i].goodsList[j];
                    goods.UpdateRestrict();
                    if (!goods.sale && goods.ShouldCheckReminder && !_shops[i].ShowReminder)
                    {
                        _shops[i].SetReminder(true);
                    }
                }

                if (ShopController.instance.refreshShopReminder != null)
                {
                    // Fired once per non-null shop with the group's function type, before the
                    // group flag is final.
                    ShopController.instance.refreshShopReminder((uint)_groupType);
                }

                _showReminder |= _shops[i].ShowReminder;
            }

            if (additionalReminderChecker != null)
            {
                // For the guild group this turns a true flag false when the player has no guild.
                // For example, buyable goods in shop 5 with MyGuildInfo null give false.
                _showReminder &= additionalReminderChecker();
            }

            if (ShopController.instance.refreshShopsInFuncReminder != null)
                ShopController.instance.refreshShopsInFuncReminder((uint)_groupType, _showReminder);
        }

        private bool CheckGuildStat()
        {
            return null != Guild.Model.GuildProxy.instance.MyGuildInfo;
        }

        FunctionType _groupType;
        BOOL_VOID_delegate additionalReminderChecker;

        List<ShopInfo> _shops;
        bool _showReminder;
    }
}
