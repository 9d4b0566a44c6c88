/*
 * Holds one recharge shop item's client-side state, filled by SetServerConf from a server config
 * record whose byte fields are decoded as UTF-8 text. The limit field is split into per-index
 * purchase caps that GetTimesLimitByIndex reads. DisplayPrice formats the base price count as a
 * value in hundredths.
 */
using System;
using System.Text;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.ChargeShop.Model
{
	public class RechargeShopGoodsInfo
	{
		public uint shopId;
		public RechargeShopType shopType;
		public uint already = 0;	//已经购买的次数
		public uint price;			//只有原始价格
		public uint goodGift; //是否有赠送
		public uint priceAdd;
		public bool isDouble = false;
		public GameResData basePrice;
		public GameResData[] goods;
		public string currency;
		public string productStringID;
		public uint goodsNameWordsId;
		public string goodsIconAtlas;
		public string goodsIcon;
		public string descLanguageId;
		public string[] timesLimit;
		public long startTime;
		public long endTime;
		public uint platformtype;
		public uint status;

		public void SetServerConf(ClientChargeShopConf conf)
		{
			// Any nonzero flag counts as doubled.
			isDouble = conf.isDouble == 0 ? false : true;

			if (conf.goodsid == 8) {
				GameBase.MDebug.Log("err");
			}
			goods = GameResUtil.ConvertGameResDataFromClientSource(conf.buy, null);
			basePrice = GameResUtil.ConvertGameResDataFromClientSource(conf.cost, null);

			// The caps stay as strings and are parsed again on each GetTimesLimitByIndex call.
			string[] str = Encoding.UTF8.GetString(conf.limitNumber).Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.None);
			timesLimit = str;
			this.priceAdd = conf.prizeFloat;

			this.shopType = (RechargeShopType)conf.shopType;
			this.goodsIcon = Encoding.UTF8.GetString(conf.itemIcon);
			this.descLanguageId = Encoding.UTF8.GetString(conf.strDescription);
			// uint.Parse throws a FormatException when the name field is empty or not a decimal
			// number, so the server must send a numeric word id here.
			this.goodsNameWordsId = uint.Parse(Encoding.UTF8.GetString(conf.strName));
			this.productStringID = Encoding.UTF8.GetString(conf.AndroidGoodId);
			this.goodsIconAtlas = Encoding.UTF8.GetString(conf.collectionIcon);
			this.currency = Encoding.UTF8.GetString(conf.currency);
			
			this.goodGift = conf.goodGift;
			
			this.startTime = conf.startTime;
			this.endTime = conf.endTime;
			this.platformtype = conf.platformtype;
			this.status = conf.status;
		}

		/// <summary>
		///  获取该index限购数量
		/// </summary>
		/// <returns>The times limit by index.</returns>
		/// <param name="Index">Index.</param>
		public int GetTimesLimitByIndex(uint Index)
		{
			if(Index < 0)
			{
				return 0;
			}
			// A single "0" entry means no cap, reported as int.MaxValue.
			if (timesLimit.Length == 1 && timesLimit[0] == "0") 
			{
				return int.MaxValue;
			}
			// An index past the end reuses the last entry: with entries "1", "2", "5", index 7
			// returns 5.
			if(Index >= timesLimit.Length)
			{
				return int.Parse (timesLimit [timesLimit.Length - 1]);
			}
			return int.Parse(timesLimit[Index]);
		}

		public string DisplayPrice {
			get {
				// A count of 600 shows as "6". A count of 650 goes through 6.5f and the N2 format
				// and shows as "6.50"; the group and decimal separators follow the current
				// culture.
				if (basePrice.count % 100 == 0) {
					return string.Format ("{0}", (int)(basePrice.count / 100));
				} else {
					return string.Format ("{0:N2}", Convert.ToDecimal (basePrice.count * 0.01f));
				}
			}
		}
	}
}
