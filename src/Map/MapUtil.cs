using System;
using System.Collections.Generic;

using GameBase.ResMgr;

using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Util;

using UnityEngine;

namespace Zenlavio.Map{
    /// <summary>
    /// Map utilities 
    /// </summary>
	public static class MapUtil {
		#region some parsing method

		/// <summary>
		/// Parses "type,ratio" entries split first by SYMBOL_FIRST, then by SYMBOL_SECOND. Each
		/// entry needs at least two fields, or indexing throws; non-numeric fields make Parse
		/// throw. An empty value yields an empty array.
		/// </summary>
		public static MysteryShop[] ParseMysteryShop(string value) {
			string[] mysteryShopStrArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
			int len = mysteryShopStrArr.Length;
			MysteryShop[] result = new MysteryShop[len];
			for (int i = 0; i < len; i++) {
				string[] msStr = mysteryShopStrArr[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
				MysteryShop ms = new MysteryShop();
				// The integer is cast straight to EShopType, so an undefined number still produces
				// an enum value without error.
				ms.shopType = (EShopType)int.Parse(msStr[0]);
				ms.ratio = uint.Parse(msStr[1]);
				result[i] = ms;
			}
			return result;
		}

		#endregion

        #region other methods

        /// <summary>
        /// Comparison for List.Sort giving newest first: higher chapterID comes first, then higher
        /// mapID within a chapter. A null item sorts after a non-null one.
        /// </summary>
        public static int CompareMapInfo(MapInfo a, MapInfo b) {
            int flag = 0;
            if (a == null && b == null) {
                return 0;
            } else if (a != null && b == null) {
                return 1;
            } else if (a == null && b != null) {
                return -1;
            }

            // sort by descend. put the newest map in the first place
            if (a.data.chapterID < b.data.chapterID) {
                flag = 1;
            } else if (a.data.chapterID > b.data.chapterID) {
                flag = -1;
            } else if (a.data.mapID < b.data.mapID) {
                flag = 1;
            } else if (a.data.mapID > b.data.mapID) {
                flag = -1;
            }

            return flag;
        }

        /// <summary>
        /// Comparison for List.Sort giving ascending chapterID. Chapters with equal IDs return 0,
        /// and a null item sorts after a non-null one.
        /// </summary>
        public static int CompareChapterInfo(ChapterInfo a, ChapterInfo b) {
            int flag = 0;
            if (a == null && b == null) {
                return 0;
            } else if (a != null && b == null) {
                return 1;
            } else if (a == null && b != null) {
                return -1;
            }

            // sort by ascend order
            if (a.data.chapterID > b.data.chapterID) {
                flag = 1;
            } else if (a.data.chapterID < b.data.chapterID) {
                flag = -1;
            }

            return flag;
        }

        #endregion

        #region parse
        private static Texture LoadTexture(string folderName, string name)
        {
            // The resource path is "folder/name".
            return ResMgr.instance.Load<Texture>(string.Format("{0}/{1}", folderName, name));
        }
        #endregion

        #region others
        /// <summary>
        /// Get the star count of specified chapter which is achieved by user.
        /// </summary>
        public static uint GetUserAcquiredChapterStarCount(ChapterInfo chapterInfo, EMapSubType mapSubType) {
            uint totalStarCount = 0;
            List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(chapterInfo.data.chapterID, mapSubType);
            int len = mapInfoList.Count;
            for (int i = 0; i < len; i++) {
                totalStarCount += mapInfoList[i].m_uiStar;
            }
            return totalStarCount;
        }

        /// <summary>
        /// A map is unlocked only when its chapter's lock flag for that sub type is clear and the
        /// map just before it in the proxy's list has at least one star; the first map needs only
        /// the chapter flag. Any other sub type returns false.
        /// </summary>
        public static bool IsMapUnclocked(MapInfo mapInfo) {
            bool result = false;

            switch (mapInfo.data.mapSubType) {
                case EMapSubType.Normal: {
                    // GetChapterInfo must return non-null here, or the flag read throws.
                    ChapterInfo chapterInfo1 = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
                    if (chapterInfo1.m_bNormalLock == false) {
                        List<MapInfo> result_0_list = MapProxy.instance.GetMapInfoList(mapInfo.data.chapterID, EMapSubType.Normal);

                        int len = result_0_list.Count;
                        // preIndex stays at -1 when the match is the first entry, so the first map
                        // reads as unlocked whenever the chapter lock is clear. If
                        // mapID is not in the list, preIndex ends at the last index.
                        int preIndex = -1;
                        for (int i = 0; i < len; i++) {
                            if (result_0_list[i].data.mapID == mapInfo.data.mapID) {
                                break;
                            }
                            preIndex = i;
                        }

                        // An empty list leaves preIndex at -1, so no index is read.
                        result = preIndex < 0 || result_0_list[preIndex].m_uiStar != 0;
                    }
                    else {
                        result = false;
                    }
                    break;
                }
                case EMapSubType.Hard: {
                    ChapterInfo chapterInfo2 = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
                    if (chapterInfo2.m_bHardLock == false) {
                        List<MapInfo> result_1_list = MapProxy.instance.GetMapInfoList(mapInfo.data.chapterID, EMapSubType.Hard);

                        int len = result_1_list.Count;
                        // This uses the same predecessor lookup as the Normal case, including the
                        // first-map and not-found behaviour.
                        int preIndex = -1;
                        for (int i = 0; i < len; i++) {
                            if (result_1_list[i].data.mapID == mapInfo.data.mapID) {
                                break;
                            }
                            preIndex = i;
                        }

                        result = preIndex < 0 || result_1_list[preIndex].m_uiStar != 0;
                    }
                    else {
                        result = false;
                    }
                    break;
                }
                case EMapSubType.Epic: {
                    ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
                    if (chapterInfo.m_bEpicLock == false) {
                        List<MapInfo> result_2_list = MapProxy.instance.GetMapInfoList(mapInfo.data.chapterID, EMapSubType.Epic);

                        int len = result_2_list.Count;
                        // This uses the same predecessor lookup as the Normal case, including the
                        // first-map and not-found behaviour.
                        int preIndex = -1;
                        for (int i = 0; i < len; i++) {
                            if (result_2_list[i].data.mapID == mapInfo.data.mapID) {
                                break;
                            }
                            preIndex = i;
                        }

                        result = preIndex < 0 || result_2_list[preIndex].m_uiStar != 0;
                    }
                    else {
                        result = false;
                    }
                    break;
                }
                default:
                    break;
            }

            return result;
        }
        #endregion
    }
}
