/*
 * One shop entry built from a server goods record: what it sells, what it costs, its position in
 * the shop and how many more times it can be bought. The constructor turns the server's maxNum
 * into a sell type, and that sell type then drives the remaining-count arithmetic, the reminder
 * check and whether a quantity can be chosen. An optional first restriction is checked against the
 * player's current state by UpdateRestrict, which stores IsRestricted and the message to show.
 * After a successful purchase the controller calls ReduceRemainNum and ReduceGlobalNum and then
 * sets sale itself.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Home.Controller;
using Zenlavio.Protocol;
using Zenlavio.Arena.Model;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Crusade.Model;

namespace Zenlavio.Shop.Model
{
    public class GoodsInfo
    {
		public enum enmGoodsSellType
		{
			NO_LIMIT,
			LIMIT_PER_DAY,
			ONCE_PER_REFRESH,
            ONCE_FOREVER,
		}

        /// <summary>
        /// The controller reads only the first entry, both for the affordability check and for
        /// purchase reporting.
        /// </summary>
        public System.Collections.Generic.List<GameResDataForSorting> priceTypes;
        public bool sale;
        public uint shopType;
        public uint goodIndex;
        public float discount;
        public uint globalNum;
        /// <summary>
        /// Both are set only by UpdateRestrict; restrictWordString keeps its last message even
        /// after the restriction stops applying.
        /// </summary>
        bool isRestricted;
        string restrictWordString;

        public System.Collections.Generic.List<GameResDataForSorting> resDatas;
        

		/// <summary>
		/// 可购买次数
		/// </summary>
		public uint remainCanBuyNum;

        public enmGoodsSellType goodsSellType;

        ItemUseRestrict restrict;


        /// <summary>
        /// index becomes goodIndex, the value sent back to the server when buying.
        /// </summary>
        public GoodsInfo(uint shopType, int index, ClientGoodsInfo cgoodsinfo)
        {
            resDatas = new System.Collections.Generic.List<GameResDataForSorting>();
            foreach (ClientSource clientSource in cgoodsinfo.sell)
            {
                resDatas.Add(new GameResDataForSorting(clientSource.sourceType, clientSource.sourceId,
                    clientSource.sourceNum));
            }
            priceTypes = new System.Collections.Generic.List<GameResDataForSorting>();
            foreach (ClientSource clientSource in cgoodsinfo.cost)
            {
                priceTypes.Add(new GameResDataForSorting(clientSource.sourceType, clientSource.sourceId,
                    clientSource.sourceNum));
            }
            sale = cgoodsinfo.bSale;
            this.shopType = shopType;
            goodIndex = (uint)index;
            discount = cgoodsinfo.discount;
            globalNum = cgoodsinfo.globalNum;

			//顯示整處理成枚舉
			if(cgoodsinfo.maxNum == 0)
            {
                goodsSellType = enmGoodsSellType.ONCE_PER_REFRESH;
            }
            else if(cgoodsinfo.maxNum == 254u)
            {
                goodsSellType = enmGoodsSellType.ONCE_FOREVER;
            }
            else if(cgoodsinfo.maxNum == 255u)
            {
                goodsSellType = enmGoodsSellType.NO_LIMIT;
            }
            else
            {
                goodsSellType = enmGoodsSellType.LIMIT_PER_DAY;
            }
            
            switch (goodsSellType)
            {
                case enmGoodsSellType.ONCE_PER_REFRESH:
                case enmGoodsSellType.ONCE_FOREVER:
                    // Single-purchase types allow one buy: buyedNum 0 leaves 1 purchase and
                    // buyedNum 1 leaves 0.
                    remainCanBuyNum = 1 - cgoodsinfo.buyedNum;
                    break;
                case enmGoodsSellType.NO_LIMIT:
                    remainCanBuyNum = uint.MaxValue;
                    break;
                case enmGoodsSellType.LIMIT_PER_DAY:
                default:
                    // With maxNum 5 and buyedNum 2, 3 purchases remain.
                    remainCanBuyNum = cgoodsinfo.maxNum - cgoodsinfo.buyedNum;
                    break;
            }

            // Only the first restriction is kept and evaluated; with none, the goods are never
            // restricted.
            if (cgoodsinfo.restrict.Count > 0)
            {
                restrict = cgoodsinfo.restrict[0];
                UpdateRestrict();
            }
            else
            {
                isRestricted = false;
            }
        }

        public bool IsRestricted
        {
            get { return isRestricted; }
        }

        public string RestrictWord
        {
            get { return restrictWordString; }
        }

        public void ReduceGlobalNum(uint buyNum)
        {
            // Overwrites the count with the value passed, which the controller takes from the
            // reply's globalNum.
            globalNum = buyNum;
        }

        public void ReduceRemainNum(uint buyNum)
        {
            switch (goodsSellType)
            {
                case enmGoodsSellType.ONCE_PER_REFRESH:
                case enmGoodsSellType.ONCE_FOREVER:
                    // A single-purchase item is used up after any successful buy, whatever buyNum
                    // was.
                    remainCanBuyNum = 0;
                    break;
                case enmGoodsSellType.NO_LIMIT:
                    remainCanBuyNum = uint.MaxValue;
                    break;
                case enmGoodsSellType.LIMIT_PER_DAY:
                default:
                    // Clamps at zero: 5 remaining with a buy of 2 leaves 3, and 3 remaining with a
                    // buy of 5 leaves 0.
                    if (remainCanBuyNum > buyNum)
                    {
                        remainCanBuyNum -= buyNum;
                    }
                    else
                    {
                        remainCanBuyNum = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// 红点
        /// </summary>
        public bool ShouldCheckReminder
        {
            get
            {
                //只有永久次数无限制的商品检查提示
                return goodsSellType == enmGoodsSellType.ONCE_FOREVER && !IsRestricted;
            }
        }

        /// <summary>
        /// 是否能选择购买个数
        /// </summary>
        public bool CanChooseBuyNum
        {
            get
            {
                // Single-purchase types return false; NO_LIMIT and LIMIT_PER_DAY allow choosing a
                // quantity.
                switch (goodsSellType)
                {
                    case enmGoodsSellType.ONCE_PER_REFRESH:
                        return false;
				    case enmGoodsSellType.ONCE_FOREVER:
                        return false;
                    default:
                        return true;
                }
            }
        }

        public void UpdateRestrict()
        {
            // Results are computed from player state at call time and stored, so this must be
            // called again when that state changes; with no restriction it leaves everything as it
            // is.
            if(restrict == null)
                return;

            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            uint playerLevel = playerInfo.GetBaseRes(EBaseResType.Level);
            float playerCapacity = 0;
            uint playerVipLevel = playerInfo.GetBaseRes(EBaseResType.VipLevel);
            uint playerSex = playerInfo.GetBaseRes(EBaseResType.PlayerGender);
			switch ((EItemUseRestrict)restrict.type)
            {
                case EItemUseRestrict.Level:
                    // Restricted while the player's level is below the required value.
                    isRestricted = playerLevel < restrict.value;
                    if (playerLevel < restrict.value)
                        restrictWordString = Language.GetLanguageById(10151020, restrict.value.ToString());
                    break;
                case EItemUseRestrict.FightingCapacity:
                    isRestricted = playerCapacity < restrict.value;
                    if (playerCapacity < restrict.value)
                        restrictWordString = Language.GetLanguageById(10151021, restrict.value.ToString());
                    break;
                case EItemUseRestrict.VIP:
                    isRestricted = playerVipLevel < restrict.value;
                    if (playerVipLevel < restrict.value)
                        restrictWordString = Language.GetLanguageById(10151022, restrict.value.ToString());
                    break;
                case EItemUseRestrict.Genders:
                    // Gender must equal the value exactly; the message shown depends on whether
                    // the player's gender value is 1.
                    isRestricted = playerSex != restrict.value;
                    if (playerSex != restrict.value)
                    {
                        if (playerSex == 1)
                        {
                            restrictWordString = Language.GetLanguageById(10151023, Language.GetLanguageById(10151022));
                        }
                        else
                        {
                            restrictWordString = Language.GetLanguageById(10151023, Language.GetLanguageById(10140060));
                        }
                    }
                    break;
                case EItemUseRestrict.GuildLevel:
                    //玩家之前未加入公会
                    uint guildLevel = 0;
                    // A player without a guild counts as guild level 0, so any positive
                    // requirement restricts.
                    if (GuildProxy.instance.MyGuildInfo != null)
                        guildLevel = GuildProxy.instance.MyGuildInfo.level;

                    isRestricted = guildLevel < restrict.value;
                    if (guildLevel < restrict.value)
                        restrictWordString = Language.GetLanguageById(10151024, restrict.value);
                    break;
                case EItemUseRestrict.ArenaRanking:
                    uint rank = 0;
                    ArenaInfo arenaInfo = ArenaProxy.instance.GetArenaInfo();
                    // If either rank is 0, the larger one (the nonzero one) is used, otherwise the
                    // better, smaller one: bestRank 0 and rank 40 give 40, while bestRank 12 and
                    // rank 40 give 12.
                    if (arenaInfo.bestRank == 0 || ArenaProxy.instance.GetArenaInfo().rank == 0)
                        rank = (uint)Mathf.Max(ArenaProxy.instance.GetArenaInfo().bestRank, ArenaProxy.instance.GetArenaInfo().rank);
                    else
                        rank = (uint)Mathf.Min(ArenaProxy.instance.GetArenaInfo().bestRank, ArenaProxy.instance.GetArenaInfo().rank);

                    // A rank worse than the required value, or 0 when never ranked, restricts:
                    // with a required value of 50, rank 12 passes.
                    if (rank > restrict.value || rank == 0)
                    {
                        isRestricted = true;
                        restrictWordString = Language.GetLanguageById(10151026, restrict.value);
                    }
                    else
                    {
                        isRestricted = false;
                    }
                    break;
				case EItemUseRestrict.CrusadeMax:
					uint maxLevel = CrusadeProxy.instance.CrusadeMaxLevel;
		            // Restricted while the highest crusade level reached is below the required
		            // value.
		            if(maxLevel<restrict.value)
					{
						isRestricted = true;
						restrictWordString = Language.GetLanguageById(10151027, restrict.value);
					}
		            else
		            {
						isRestricted = false;
		            }
                    break;
                case EItemUseRestrict.UnchartedHole:
                    // UnchartedHole leaves isRestricted and the message as they were; unknown
                    // types are logged and likewise change nothing.
                    break;
                default:
                    GameBase.MDebug.LogError("type not exist,type=" + restrict.type);
                    break;
            }
        }
    }
}
