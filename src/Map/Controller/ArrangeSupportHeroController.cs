/*
 * Keeps the temporary support lineups in the same way the sortie controller keeps sortie lineups:
 * a scene singleton holding one list of hero IDs per formation type, seeded once and then edited
 * in place. Seats are list indices with 0 for empty, and lists are padded to six entries before
 * indexed writes. The support FunctionData rows unlock the seats, the same rows that
 * ArrangeHeroUtil.HasEmptySupportSlot uses.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using UnityEngine;

namespace Zenlavio.Map.Controller
{
    public class ArrangeSupportHeroController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. A second Awake while instance is already set throws.
        /// </summary>
        public static ArrangeSupportHeroController instance;
        /// <summary>
        /// GetTempSupportHeroIDList returns these lists themselves, so edits go straight into the
        /// stored lineup.
        /// </summary>
        private List<uint> _mazeSupportHeroIDList = new List<uint>();
        private List<uint> _arenaSupportHeroIDList = new List<uint>();
        private List<uint> _guardSupportHeroIDList = new List<uint>();
        private List<uint> _expeditionSupportHeroIDList = new List<uint>();
		void Awake()
		{
            if (instance != null)
            {
                throw new Exception("ArrangeSupportHeroController must be singleton");
            }
            instance = this;
		}

        public void SetTempSupportHeroIDList(List<uint> heroIDList, ESortieHeroType sortieHeroType)
        {
            List<uint> tempHeroIDList = GetTempSupportHeroIDList(sortieHeroType);
            // Seeds the list only while it is empty, so later calls keep the edited lineup.
            // sortieHeroType must be one of the four types with a list.
            if (tempHeroIDList.Count == 0)
            {
                tempHeroIDList.AddRange(heroIDList);
            }
        }

        public List<uint> GetTempSupportHeroIDList(ESortieHeroType supportHeroType)
        {
            if (supportHeroType == ESortieHeroType.maze)
            {
                return _mazeSupportHeroIDList;
            }
            else if (supportHeroType == ESortieHeroType.Arena)
            {
                return _arenaSupportHeroIDList;
            }
            else if (supportHeroType == ESortieHeroType.Guard)
            {
                return _guardSupportHeroIDList;
            }
            else if (supportHeroType == ESortieHeroType.Expedition)
            {
                return _expeditionSupportHeroIDList;
            }
            // Types without a list give null, which the count, selection, swap and remove methods
            // check for.
            return null;
        }

        public int GetTempSupportHeroCount(ESortieHeroType type)
        {
            List<uint> supportHeroIDList = GetTempSupportHeroIDList(type);
            if (supportHeroIDList == null)
            {
                return 0;
            }

            int count = 0;
            // Counts only non-zero IDs, so padding and cleared seats are not counted.
            for (int i = 0, iMax = supportHeroIDList.Count; i < iMax; ++i)
            {
                if (supportHeroIDList[i] == 0)
                {
                    continue;
                }
                ++count;
            }
            return count;
        }
        /// <summary>
        /// 武将是否在临时助战列表中
        /// </summary>
        /// <returns></returns>
        public bool IsSelected(uint heroID, ESortieHeroType sortieHeroType)
        {
            List<uint> supportHeroIDList = GetTempSupportHeroIDList(sortieHeroType);
            return (supportHeroIDList != null && supportHeroIDList.Contains(heroID));
        }

        /// <summary>
        /// 把武将放入第一个已解锁的空助战位，返回位置，失败返回-1
        /// </summary>
        public int AddTempSupportHero(uint newHeroID, ESortieHeroType type)
        {
            List<uint> supportHeroIDList = GetTempSupportHeroIDList(type);
            // Returns -1 if the hero is already in the support lineup.
            if (supportHeroIDList.Contains(newHeroID))
            {
                return -1;
            }

            // Padding to six lets seat i be written directly, in step with the six unlock rows.
            while (supportHeroIDList.Count < 6)
            {
                supportHeroIDList.Add(0);
            }

            FunctionData[] unlockInfoArray = new FunctionData[]{
                FunctionData.GetFunctionData(49u) 
				, FunctionData.GetFunctionData(50u)
				, FunctionData.GetFunctionData(51u)
				, FunctionData.GetFunctionData(52u)
				, FunctionData.GetFunctionData(53u)
				,FunctionData.GetFunctionData(75u)};
            FunctionData unlockInfo;
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            // Locked or occupied seats are skipped, and the hero takes the first seat that is
            // unlocked and empty. Example: with seats 0-1 unlocked and [4,7,0,0,0,0], no seat
            // qualifies and -1 is returned.
            for (int i = 0, iMax = unlockInfoArray.Length; i < iMax; ++i)
            {
                unlockInfo = unlockInfoArray[i];
                if (unlockInfo.playerLevel > playerLevel)
                {
                    continue;
                }
                if (supportHeroIDList[i] > 0)
                {
                    continue;
                }
                supportHeroIDList[i] = newHeroID;
                return i;
            }
            return -1;
        }

        // 此方法只删除临时ID，最终确认是否删除由GameLogic来删除
        public int RemoveTempSupportHero(uint removeHeroID, ESortieHeroType sortieHeroType)
        {
            List<uint> supportHeroIDList = GetTempSupportHeroIDList(sortieHeroType);
            int removeIndex = -1;
            // Clearing to 0 keeps the other heroes' seats unchanged. -1 means the hero was not
            // found.
            if (supportHeroIDList != null && supportHeroIDList.Contains(removeHeroID))
            {
                int iMax = supportHeroIDList.Count;
                for (removeIndex = 0; removeIndex < iMax; ++removeIndex)
                {
                    if (supportHeroIDList[removeIndex] == removeHeroID)
                    {
                        supportHeroIDList[removeIndex] = 0;
                        break;
                    }
                }
            }


            // The cached model is removed even when the hero was not in the list.
            CacheProxy.instance.RemoveHeroModel(removeHeroID);

            return removeIndex;
        }

        public void ChangeSeatTempSortieHero(int seatA, int seatB, ESortieHeroType type)
        {
            // This swap works on the support lists. Any seat outside 0-5, or a type without a
            // list, makes it a no-op.
            if (seatA < 0 || seatA >= 6
                    || seatB < 0 || seatB >= 6)
            {
                return;
            }

            List<uint> supportHeroIDList = GetTempSupportHeroIDList(type);
            if (supportHeroIDList == null)
            {
                return;
            }
            while (supportHeroIDList.Count < 6)
            {
                supportHeroIDList.Add(0);
            }

            uint tempHeroID = supportHeroIDList[seatA];
            supportHeroIDList[seatA] = supportHeroIDList[seatB];
            supportHeroIDList[seatB] = tempHeroID;
        }
    }
}
