/*
 * Holds the result code and shop id from a buy-goods reply; the controller fills one and hands it
 * to RechargeShopProxy.
 */
namespace Zenlavio.ChargeShop.Model
{
	public class ReChargeShopInfo
	{
		private uint _ret;
		public uint ret {
			get { return _ret; }
			set { _ret = value; }
		}

		private uint _shopId;
		public uint shopId {
			get { return _shopId; }
			set { _shopId = value; }
		}
	}
}
