/*
 * Static helpers that turn protocol ClientSource entries into GameResData reward records and then
 * answer display questions about a record: icon name, atlas, quality frame, colour, localized name
 * and how many the player currently holds. Nearly every lookup switches on eGameResType. RES
 * records treat subId as an EBaseResType and use fixed icon names or language ids offset from a
 * base number. ITEM, HERO and EQUIP records fetch static config by subId through ItemData,
 * HeroData and EquipNewData. Owned counts come from the GameProxy, ItemProxy, HeroProxy and
 * EquipNewProxy singletons, and the class itself holds no fields.
 */
using System.Collections.Generic;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Hero.Model;
using Zenlavio.Game.Model;
using UnityEngine;
using GameBase.ResMgr;
using Zenlavio.UI.Component;

using GameBase.Language;
using Zenlavio.Game;

namespace Zenlavio.Game 
{
	public static class GameResUtil
	{
		/// <summary>
		/// 将协议中的对象转为界面可用的对象
		/// </summary>
		public static List<GameResData> ParseGameResDataList(List<ClientSource> csList, string critMark = null) 
		{
			// A null input yields an empty list rather than null, so callers can iterate the
			// result without checking it.
			List<GameResData> resDataList = new List<GameResData>();
			if (null == csList)
				return resDataList;

            for (int i = 0, length = csList.Count; i < length; i++)
            {
                ClientSource source = csList[i];
				GameResData data = new GameResData();
				// The enum cast does not validate the number, so a sourceType with no named member
				// still converts and later lands in the default or unmatched branches of the
				// helpers below.
				data.eGameResType = (EGameResType)source.sourceType;
				data.subId = source.sourceId;
				data.count = source.sourceNum;
				// The same critMark is stamped on every entry in the list.
				data.critMark = critMark;
				resDataList.Add(data);
			}
			return resDataList;
		}

		/// <summary>
		/// 将协议转换为可以比较排序的对象
		/// </summary>
		public static List<GameResDataForSorting> ParseGameResDataSortingList(List<ClientSource> csList) 
		{
			List<GameResDataForSorting> resDataList = new List<GameResDataForSorting>();
			if (null == csList)
				return resDataList;
            for (int i = 0, length = csList.Count; i < length; i++)
            {
                ClientSource source = csList[i];
				// Unlike ParseGameResDataList, no critMark is assigned to these entries.
				GameResDataForSorting data = new GameResDataForSorting(source);
				data.eGameResType = (EGameResType)source.sourceType;
				data.subId = source.sourceId;
				data.count = source.sourceNum;
				resDataList.Add(data);
			}
			return resDataList;
		}

		/// <summary>
		/// Comparison for List.Sort. It orders first by type ascending, then by a per-type rank
		/// (RES by subId ascending, ITEM and EQUIP by quality descending, HERO by baseStar
		/// descending), then by count descending, then by subId ascending. Example: two ITEMs of
		/// equal quality with counts 5 and 3 return -1, so the count-5 entry sorts first.
		/// </summary>
		public static int CompareGameResData(GameResData a,GameResData b)
		{
			if(a.eGameResType < b.eGameResType)
				return -1;
			if(a.eGameResType > b.eGameResType)
				return 1;

			switch(a.eGameResType)
			{
			// NULL and SKILL have no per-type rank and go straight to the count and subId
			// tie-breaks.
			case EGameResType.NULL:
				break;
			case EGameResType.RES:
				if(a.subId < b.subId)
					return -1;
				if(a.subId > b.subId)
					return 1;
				break;
			case EGameResType.ITEM:
				ItemData itemDataA = ItemData.GetItemData(a.subId);
				ItemData itemDataB = ItemData.GetItemData(b.subId);
				// If either config row is missing, the pair is reported as equal and the count and
				// subId tie-breaks are skipped; the HERO and EQUIP branches behave the same way.
				if(null == itemDataA ||null ==itemDataB)
					return 0;
				if((int)itemDataA.quality > (int)itemDataB.quality)
					return -1;
				if((int)itemDataA.quality < (int)itemDataB.quality)
					return 1;
				break;
			case EGameResType.HERO:
				HeroData heroDataA = HeroData.GetHeroData(a.subId);
				HeroData heroDataB = HeroData.GetHeroData(b.subId);
				if(null == heroDataA ||null ==heroDataB)
					return 0;
				if(heroDataA.baseStar > heroDataB.baseStar)
					return -1;
				if(heroDataA.baseStar < heroDataB.baseStar)
					return 1;
				break;
			case EGameResType.EQUIP:
				EquipNewData equipDataA = EquipNewData.GetEquipNewData(a.subId);
				EquipNewData equipDataB = EquipNewData.GetEquipNewData(b.subId);
				if(null == equipDataA ||null ==equipDataB)
					return 0;
				if((int)equipDataA.quality > (int)equipDataB.quality)
					return -1;
				if((int)equipDataA.quality < (int)equipDataB.quality)
					return 1;
				break;
			case EGameResType.SKILL:
				break;
			}


			// Count comes before id, so a larger stack of the same rank appears earlier.
			if(a.count > b.count)
				return -1;
			if(a.count < b.count)
				return 1;
			if(a.subId < b.subId)
				return -1;
			if(a.subId > b.subId)
				return 1;
			return 0;
		}

		/// <summary>
		/// 获取基础资源的图标
		/// </summary>
		/// <param name="baseResId">EBaseResType</param>
		/// <param name="isBig">true:图标名后带_1</param>
		public static string GetBaseResIcon(uint baseResId, bool isBig = true)
		{
			// Forwards to the EBaseResType overload, which adds the "_1" suffix when isBig is
			// true.
			return GetBaseResIcon((EBaseResType)baseResId, isBig);
		}
		
		/// <summary>
		/// 获取游戏资源数量
		/// </summary>
		public static uint GetGameResCount(GameResData gameResData, bool isShowHeroSoul = true)
		{
			// Types not matched below, including SKILL and NULL, report 0.
			uint gameResCount = 0;
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					// For RES the subId is read as an EBaseResType key.
					gameResCount = GameProxy.instance.GetBaseRes((EBaseResType)gameResData.subId);
					break;
				case EGameResType.ITEM:
					ItemInfo item = ItemProxy.instance.GetItemInfo(gameResData.subId);
					gameResCount = item != null ? item.m_uiCount : 0;
					break;
				case EGameResType.HERO:
					HeroInfo hero = HeroProxy.instance.GetHero(gameResData.subId);
					// A hero the player does not own counts as 0, whatever isShowHeroSoul is.
					if(hero == null)
					{
						gameResCount = 0;
						break;
					}
					// When isShowHeroSoul is true, the result is the stack size of the item whose
					// id is hero.data.heroOrters, not a hero count. When it is false, an owned
					// hero counts as exactly 1.
					if (isShowHeroSoul)
					{						
						ItemInfo soul = ItemProxy.instance.GetItemInfo(hero.data.heroOrters);
						gameResCount = soul != null ? soul.m_uiCount : 0;
					}
					else
					{
						gameResCount = 1;
					}
					break;
				case EGameResType.EQUIP:
					gameResCount = EquipNewProxy.instance.GetEquipCountByType(gameResData.subId);
					break;
				default:
					break;
			}
			return gameResCount;
		}

		/// <summary>
		/// 获取基础资源的图标
		/// </summary>
		public static string GetBaseResIcon(EBaseResType baseResType, bool isBig = true)
		{
			// Exploits, TaskScore, GuildExp, ServerScore and any unlisted type leave the name
			// empty. Courage reuses the CoinJingJi icon.
			string strIcon = string.Empty;
			switch (baseResType)
			{
				case EBaseResType.TiLi:
					strIcon = "currency_tili";
					break;
				case EBaseResType.Gold:
					strIcon = "currency_jinbi";
					break;
				case EBaseResType.Diamond:
					strIcon = "currency_zuanshi";
					break;
				case EBaseResType.CoinYuanZheng:
					strIcon = "currency_conquer";
					break;
				case EBaseResType.CoinJingJi:
					strIcon = "currency_sports";
					break;
				case EBaseResType.Exp:
					strIcon = "icon_exp";
					break;
				case EBaseResType.CoinGuild:
						strIcon = "currency_guild";
					break;
				case EBaseResType.JingLi:
						strIcon = "currency_jingli";
					break;
				case EBaseResType.VipExp:
						strIcon = "currency_vipexp";
					break;
				case EBaseResType.HeroSoul:
						strIcon = "icon_jianghun";
					break;
				case EBaseResType.Recharge:
						strIcon = "currency_rmb";
					break;
				case EBaseResType.Exploits:
					strIcon = string.Empty;
					break;
                case EBaseResType.BattleValue:
                    strIcon = "panjun_zhentaoling";
                    break;
                case EBaseResType.Courage:
                    strIcon = "currency_sports";
                    break;
                case EBaseResType.RaidTeamCount:
                    strIcon = "currency_taofa";
                    break;
                case EBaseResType.TaskScore:
                    break;
                case EBaseResType.GuildExp:
                    break;
                case EBaseResType.GuildTechnologyExp:
                    strIcon = "currency_banggong";
                    break;
                case EBaseResType.Crystal:
                    strIcon = "currency_zijing";
                    break;
                case EBaseResType.ServerHonor:
                    strIcon = "currency_kuafuzhan";
                    break;
                case EBaseResType.ServerScore:
                    break;
                case EBaseResType.ServerTeamScore:
                    strIcon = "currency_server_team_point";
                    break;
                case EBaseResType.ServerTeamHonor:
                    strIcon = "currency_server_team_honour";
                    break;
                case EBaseResType.Uncharted_Coin:
                    strIcon = "currency_uncharted";
                    break;
                default:
					strIcon = string.Empty;
					break;
			}
			// The suffix is only added to a non-empty name, so unmapped types return "" rather
			// than "_1". Example: Gold with isBig true gives "currency_jinbi_1"; with isBig false
			// it gives "currency_jinbi".
			if(isBig && !string.IsNullOrEmpty(strIcon))
			{
				strIcon += "_1";
			}
			return strIcon;
		}

		/// <summary>
		/// 根据类型获取名字
		/// </summary>
		public static string GetBaseResName(uint baseResId)
		{
			// Name text ids are 10010000 plus the resource id, so id 2 reads language entry
			// 10010002.
			return Language.GetLanguageById(10010000u + baseResId);
		}

		/// <summary>
		/// 获取资源描述
		/// </summary>
		public static string GetBaseResDesc(uint baseResId)
		{
			// Description ids use base 10180000 in the same way, so id 2 reads 10180002.
			return Language.GetLanguageById(10180000u + baseResId);
		}

		/// <summary>
		/// 获取资源名称
		/// </summary>
		public static string GetBaseResName(EBaseResType baseResType)
		{
			return GetBaseResName((uint)baseResType);
		}

		/// <summary>
		/// RES always resolves to a fixed atlas chosen by isBig. ITEM, HERO and EQUIP read the
		/// atlas name from their config. SKILL and unmatched types pass an empty name to GetAtlas.
		/// </summary>
		public static UIAtlas GetGameResAtlas(GameResData gameResData, bool isBig = true)
		{
			string strAtlas = string.Empty;
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					if (isBig)
					{
						strAtlas = "item_6";
					}
					else
					{
						strAtlas = "main";
					}
					break;
				case EGameResType.ITEM:
					strAtlas =ItemData.GetItemData(gameResData.subId).iconAtlas;
					break;
				case EGameResType.HERO:
					strAtlas = HeroData.GetHeroData(gameResData.subId).iconAtlas100;
					break;
				case EGameResType.SKILL:
					strAtlas = string.Empty;
					break;
				case EGameResType.EQUIP:
					strAtlas = EquipNewData.GetEquipNewData(gameResData.subId).atlas;
					break;
			}
			return UIMgr.instance.GetAtlas(strAtlas);
		}
		
		public static UIAtlas GetGameResDebrisAtlas(GameResData gameResData)
		{
			string strAtlas = string.Empty;
			// Reads the item config's iconlDrawings field whatever eGameResType is, so subId is
			// always treated as an item id here.
			strAtlas = ItemData.GetItemData(gameResData.subId).iconlDrawings;
			return UIMgr.instance.GetAtlas(strAtlas);
		}

		/// <summary>
		/// 获得物体品质边框
		/// </summary>
		public static string GetGameResFrameIcon(GameResData gameResData)
		{
			// Resolves the quality first and then maps it to a frame sprite name through
			// GetFrameByQuality.
			EQuality Quality = GetGameResQuality(gameResData);
			return GetFrameByQuality(Quality);
		}

		/// <summary>
		/// 获得物品品质
		/// </summary>
		public static EQuality GetGameResQuality(GameResData gameResData)
		{
			// RES is always Orange. An owned HERO uses its current StarLevel cast to EQuality;
			// otherwise the config baseStar is used. A hero with no config row stays
			// EQuality.Null.
			EQuality Quality = EQuality.Null;
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					Quality = EQuality.Orange;
					break;
				case EGameResType.ITEM:
					Quality = ItemData.GetItemData(gameResData.subId).quality;
					break;
				case EGameResType.HERO:
					HeroInfo hero = HeroProxy.instance.GetHero(gameResData.subId);
					if (hero != null)
					{
						Quality = (EQuality)hero.StarLevel;
					}
					else
					{
						HeroData heroData = HeroData.GetHeroData(gameResData.subId);
						if (heroData != null)
						{
							Quality = (EQuality)heroData.baseStar;
						}
					}
					break;
				case EGameResType.EQUIP:
					Quality = EquipNewData.GetEquipNewData(gameResData.subId).quality;
					break;
			}

			return Quality;
		}

		public static string GetIconBgByQuality(EQuality quality)
		{
			switch (quality)
			{
				// Enum values 0 and 2 both map to "resbg_1". Every other value maps to value minus
				// one, so 1 gives "resbg_0" and 4 gives "resbg_3".
				case 0:
					return "resbg_1";
				default:
					break;
			}
			return string.Format("resbg_{0}",(int)quality - 1);
		}

		public static string GetFrameByQuality(EQuality quality)
		{
			string frame = string.Empty;
			switch (quality)
			{
				// Same offset rule as GetIconBgByQuality. Value 0 gives "frame_1", and value 5
				// gives "frame_4".
				case 0:
					frame = "frame_1";
					break;
				default:
					frame = "frame_" + ((int)quality - 1);
					break;
			}
			return frame;
		}

		/// <summary>
		/// 获取游戏资源图标
		/// </summary>
		public static string GetGameResIcon(GameResData gameResData, bool isBig = true)
		{
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					return GetBaseResIcon(gameResData.subId, isBig);
				case EGameResType.ITEM:
					// ITEM and EQUIP icons ignore isBig; only RES icons have a size variant.
					return ItemData.GetItemData(gameResData.subId).itemIcon;
				case EGameResType.HERO:
					// Only the main hero has star-specific icons. When it is owned and above 4
					// stars, the name gets a star suffix, so 5 stars gives "<iconName>_5". A main
					// hero that is not owned, or is at 4 stars or fewer, uses the plain config
					// iconName.
					if (gameResData.subId == GameUtil.GetMainHeroId())
					{
						HeroInfo info = HeroProxy.instance.GetHero(gameResData.subId);
						if (info == null || info.StarLevel <= 4)
						{
							return HeroData.GetHeroData(gameResData.subId).iconName;
						}
						return string.Format("{0}_{1}",HeroData.GetHeroData(gameResData.subId).iconName , info.StarLevel);
					}
					return HeroData.GetHeroData(gameResData.subId).iconName;
				case EGameResType.EQUIP:
					return EquipNewData.GetEquipNewData(gameResData.subId).icon;
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// 获取游戏资源名称
		/// </summary>
		public static string GetGameResName(GameResData gameResData)
		{
			// RES names come from the base-resource language range. The other types translate the
			// word id stored in their config. Unmatched types return an empty string.
			string strName = null;
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					strName = GetBaseResName(gameResData.subId);
					break;
				case EGameResType.ITEM:
					strName = Language.GetLanguageById(ItemData.GetItemData(gameResData.subId).nameUiWordsId);
					break;
				case EGameResType.HERO:
					strName = Language.GetLanguageById(HeroData.GetHeroData(gameResData.subId).heroNameWordsId);
					break;
				case EGameResType.EQUIP:
					strName = Language.GetLanguageById(EquipNewData.GetEquipNewData(gameResData.subId).equipName);
					break;
				default:
					return string.Empty;
			}
			return strName;
		}

		/// <summary>
		/// 获取游戏资源颜色
		/// </summary>
		public static Color GetGameResColor(GameResData gameResData)
		{
			switch (gameResData.eGameResType)
			{
				case EGameResType.RES:
					// RES and unmatched types are always white. HERO colour comes from the config
					// baseStar, not the owned star level that GetGameResQuality uses.
					return GameUtil.GetColorByQuality(EQuality.White);
				case EGameResType.ITEM:
					return GameUtil.GetColorByQuality(ItemData.GetItemData(gameResData.subId).quality);
				case EGameResType.HERO:
					return GameUtil.GetColorByHeroStar((ushort)HeroData.GetHeroData(gameResData.subId).baseStar);
				case EGameResType.EQUIP:
					return GameUtil.GetColorByQuality(EquipNewData.GetEquipNewData(gameResData.subId).quality);
				default:
					return GameUtil.GetColorByQuality(EQuality.White);
			}
		}
		/// <summary>
		/// 通过GameResData得到原始data
		/// </summary>
		public static object GetParseResData(GameResData res)
		{
			// RES has no config object, so it returns null, as do unmatched types. Callers must
			// cast the result according to eGameResType.
			object rdata=null;
			switch (res.eGameResType)
			{
				case EGameResType.RES:
					break;
				case EGameResType.ITEM:
					rdata= ItemData.GetItemData(res.subId);
					break;
				case EGameResType.HERO:
					rdata= HeroData.GetHeroData(res.subId);
					break;
				case EGameResType.EQUIP:
					rdata= EquipNewData.GetEquipNewData(res.subId);
					break;
			}
			return rdata;
		}

        /// <summary>
        /// 提取出奖励物品
        /// </summary>
        public static List<GameResData> GetRewardGoodsFrom(List<GameResData> gameResDataList)
		{
			// Keeps RES entries with subId 104 and every ITEM and EQUIP entry, in input order.
			// HERO entries and other RES entries are dropped. The three conditions cannot overlap,
			// so each entry is added at most once.
			List<GameResData> rewardGameResData = new List<GameResData>();
			for (int i = 0, length =gameResDataList.Count; i < length; i++)
			{
				GameResData gameRes = gameResDataList[i];
				if (gameRes.eGameResType == EGameResType.RES && gameRes.subId==104u)
				{
					rewardGameResData.Add(gameRes);
				}
				if (gameRes.eGameResType==EGameResType.ITEM)
				{
					rewardGameResData.Add(gameRes);
				}
				if (gameRes.eGameResType==EGameResType.EQUIP)
				{
					rewardGameResData.Add(gameRes);
				}
			}
			return rewardGameResData;
		}

        /// <summary>
        /// 返回标准小资源图标
        /// </summary>
        public static GameResSmallView GetGameResSmallView()
        {
            // Every call loads the prefab and instantiates a fresh copy. Nothing is pooled here,
            // and the new object has no parent until the caller sets one.
            GameObject asset = ResMgr.instance.Load<GameObject>(GameResSmallView.PrefabPath);
            GameObject gameObject = Object.Instantiate(asset) as GameObject;
            return gameObject.GetComponent<GameResSmallView>();
        }

		/// <summary>
		/// 返回标准大资源图标
		/// </summary>
		public static GameResBigView GetGameResBigView()
		{
			GameObject asset = ResMgr.instance.Load<GameObject>(GameResBigView.PrefabPath);
			GameObject gameObject = Object.Instantiate(asset) as GameObject;
			return gameObject.GetComponent<GameResBigView>();
		}

		/// <summary>
		/// 获取 "基础资源图标_大" 的view
		/// </summary>
		/// <param name="isClear">是否要清除其他子节点</param>
		public static GameResBigView GetBaseResBigView(this Transform root, bool isClear = true)
		{
			// When isClear is true, existing children of root are removed before the new view is
			// attached.
			if (isClear) 
			{
				TransformUtil.ClearChildren(root,true);
			}
			
			GameResBigView view = GetGameResBigView();
			// Setting Transform.parent keeps the world position, so the local position, rotation
			// and scale are reset afterwards to place the view at root's origin at unit scale.
			view.transform.parent = root;
			view.transform.localPosition = Vector3.zero;
			view.transform.localRotation = Quaternion.identity;
			view.transform.localScale = Vector3.one;

			return view;
		}
        /// <summary>
        /// VIP资源图标(number:0~9)
        /// </summary>
        public static string GetBaseVipResIcon(uint number)
        {
            // Maps a single digit only. Values of 10 or more return an empty string, so
            // multi-digit VIP levels must be split by the caller.
            switch (number)
            {
                case 0:
                    return "vip_0";					
                case 1:
                    return "vip_1";					
                case 2:
                    return "vip_2";					
                case 3:
                    return "vip_3";					
                case 4:
                    return "vip_4";					
                case 5:
                    return "vip_5";					
                case 6:
                    return "vip_6";					
                case 7:
                    return "vip_7";					
                case 8:
                    return "vip_8";					
                case 9:
                    return "vip_9";
				default : 
					return string.Empty;
            }
        }

		public static uint GetGameResDescWordsId(GameResData res)
		{
			// Keys on subId alone, ignoring eGameResType. Unlisted ids fall back to 10180101. Ids
			// 120 and 115 map to 10180107 and 10180108, so this is not the plain 10180000 + id
			// rule that GetBaseResDesc uses, where 120 would give 10180120.
			uint wordsId = 10180101u;
			switch (res.subId)
			{
				case 101:
					wordsId = 10180101u;
					break;
				case 102:
					wordsId = 10180102u;
					break;
				case 103:
					wordsId = 10180103u;
					break;
				case 104:
					wordsId = 10180104u;
					break;
				case 105:
					wordsId = 10180105u;
					break;
				case 106:
					wordsId = 10180106u;
					break;
                case 120:
                    wordsId = 10180107u;
                    break;
                case 115:
                    wordsId = 10180108u;
                    break;
            }
			return wordsId;
		}

		/// <summary>
		/// 将ClientSource转化为GameResData
		/// 限：内部标准使用，协议中的ClientSouce不在本次优化范围内
		/// </summary>
        internal static GameResData ConvertGameResDataFromClientSource(ClientSource source, string critMark = null)
        {
            // Single-entry form of the list conversion below. It sets the same four fields as
            // ParseGameResDataList does per entry.
            GameResData data = new GameResData();
            data.count = source.sourceNum;
            data.eGameResType = (EGameResType)source.sourceType;
            data.subId = source.sourceId;
            data.critMark = critMark;
            return data;
        }

        /// <summary>
        /// 将多个ClientSource转化为GameResData
        /// 限：内部标准使用，协议中的ClientSouce不在本次优化范围内
        /// </summary>
        internal static GameResData[] ConvertGameResDataFromClientSource(List<ClientSource> source, string critMark = null)
        {
            // source must be non-null. Unlike ParseGameResDataList, a null list has no empty
            // fallback and throws when Count is read. The array length matches the input, and
            // order is preserved.
            GameResData[] gameResDatas = new GameResData[source.Count];
            for (int i = 0, length = source.Count; i < length; i++)
            {
                ClientSource cs = source[i];
                GameResData gameResData = new GameResData();
                gameResData.count = cs.sourceNum;
                gameResData.eGameResType = (EGameResType)cs.sourceType;
                gameResData.subId = cs.sourceId;
                gameResData.critMark = critMark;
                gameResDatas[i] = gameResData;
            }
            return gameResDatas;
        }
	}
}
