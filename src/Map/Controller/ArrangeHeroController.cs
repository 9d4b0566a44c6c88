/*
 * Holds the temporary sortie lineups being edited, one list of hero IDs per formation type, in a
 * scene singleton reached through instance. SetTempSortieHeroList seeds each list once, and the
 * add, remove and seat-swap methods then change it in place. Each index is a seat and 0 marks an
 * empty one, so lists are padded to six entries before indexed writes. Seat unlocking uses the
 * same FunctionData rows and player level as ArrangeHeroUtil.HasEmptySoriteSlot.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Helper;
using UnityEngine;
using Zenlavio.Game;

namespace Zenlavio.Map.Controller
{
    public class ArrangeHeroController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. A second Awake while instance is already set throws.
        /// </summary>
        public static ArrangeHeroController instance;
		/// <summary>
		/// GetTempSortieHeroIDList returns these lists themselves, so callers edit the stored
		/// lineup directly.
		/// </summary>
		private List<uint> m_listSortieHeroID = new List<uint>();
		private List<uint> m_listArenaHeroID = new List<uint>();
		private List<uint> m_listGuardHeroID = new List<uint>();
		private List<uint> m_listExpeditionHeroID = new List<uint>();
		
		void Awake()
		{
            if (instance != null)
            {
                throw new Exception("ArrangeHeroController must be singleton.");
            }
            instance = this;
		}

		void Start () 
		{

		}
		
		void OnDestroy()
		{

		}

        /// <summary>
        /// Copies list only when the stored list is empty, so later calls keep the edited lineup.
        /// type must be one of the four types that have a list.
        /// </summary>
        public void SetTempSortieHeroList(List<uint> list, ESortieHeroType type = ESortieHeroType.maze)
        {
            List<uint> newList = GetTempSortieHeroIDList(type);
            if (newList.Count == 0)
            {
                newList.AddRange(list);
            }
        }

        public List<uint> GetTempSortieHeroIDList(ESortieHeroType type = ESortieHeroType.maze)
        {
            // Any type other than these four returns null. The count, selection, swap and remove
            // methods check for that null.
            switch (type)
            {
                case ESortieHeroType.Arena:
                    return m_listArenaHeroID;
                case ESortieHeroType.Expedition:
                    return m_listExpeditionHeroID;
                case ESortieHeroType.maze:
                    return m_listSortieHeroID;
                case ESortieHeroType.Guard:
                    return m_listGuardHeroID;
                default:
                    return null;
            }
        }

        public int GetTempSortieHeroCount(ESortieHeroType type = ESortieHeroType.maze)
        {
            List<uint> newList = GetTempSortieHeroIDList(type);
            if (newList == null)
            {
                return 0;
            }

            int count = 0;
            // Counts only non-zero IDs, so padding and cleared seats are not counted.
            for (int i = 0, iMax = newList.Count; i < iMax; ++i)
            {
                if (newList[i] == 0)
                {
                    continue;
                }
                ++count;
            }
            return count;
        }

        public GameObject GetHeroModel(uint uiHeroID, uint formationType)
        {
            // Returns the GameObject of the model that CacheProxy holds for this hero and
            // formation type.
            return CacheProxy.instance.GetHero(uiHeroID,formationType).gameObject;
        }

        /// <summary>
        /// 武将是否在临时出战列表中
        /// </summary>
        /// <returns></returns>
        public bool IsSelected(uint heroID, ESortieHeroType type = ESortieHeroType.maze)
        {
            List<uint> list = GetTempSortieHeroIDList(type);
            return (list != null && list.Contains(heroID));
        }

        /// <summary>
        /// 把武将放入第一个已解锁的空出战位，返回位置，失败返回-1
        /// </summary>
        public int AddTempSortieHero(uint newHeroID, ESortieHeroType type)
        {
            List<uint> sortieHeroIDList = this.GetTempSortieHeroIDList(type);
            // Returns -1 if the hero is already seated.
            if (sortieHeroIDList.Contains(newHeroID))
            {
                return -1;
            }

            // Padding to six lets seat i be written directly, in step with the six unlock rows
            // below.
            while (sortieHeroIDList.Count < 6)
            {
                sortieHeroIDList.Add(0);
            }

            FunctionData[] unlockInfoArray = new FunctionData[]{
                FunctionData.GetFunctionData(15u) 
				, FunctionData.GetFunctionData(16u)
				, FunctionData.GetFunctionData(17u)
				, FunctionData.GetFunctionData(18u)
				, FunctionData.GetFunctionData(19u)
				,FunctionData.GetFunctionData(74u)};
            FunctionData unlockInfo;
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            // Locked seats are skipped rather than ending the search, so the first seat that is
            // both unlocked and empty is used. Example: with seats 0-2 unlocked and [9,0,0,0,0,0],
            // the hero goes in seat 1 and 1 is returned.
            for (int i = 0, iMax = unlockInfoArray.Length; i < iMax; ++i)
            {
                unlockInfo = unlockInfoArray[i];
                if (unlockInfo.playerLevel > playerLevel)
                {
                    continue;
                }
                if (sortieHeroIDList[i] > 0)
                {
                    continue;
                }
                sortieHeroIDList[i] = newHeroID;
                return i;
            }
            return -1;
        }

        // 此方法只删除临时ID，最终确认是否删除由GameLogic来删除
        public int RemoveTempSortieHero(uint removeHeroID, ESortieHeroType type)
        {
            List<uint> sortieHeroIDList = GetTempSortieHeroIDList(type);
            // Clearing the seat to 0, rather than removing the entry, keeps the other heroes in
            // their seats. The result stays -1 when the hero is not found.
            int removeIndex = -1;
            if (sortieHeroIDList != null && sortieHeroIDList.Contains(removeHeroID))
            {
                int iMax = sortieHeroIDList.Count;
                for (removeIndex = 0; removeIndex < iMax; ++removeIndex)
                {
                    if (sortieHeroIDList[removeIndex] == removeHeroID)
                    {
                        sortieHeroIDList[removeIndex] = 0;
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
            // Any seat outside 0-5 makes this a no-op.
            if (seatA < 0 || seatA >= 6
                    || seatB < 0 || seatB >= 6)
            {
                return;
            }

            List<uint> sortieHeroIDList = GetTempSortieHeroIDList(type);
            if (sortieHeroIDList == null)
            {
                return;
            }
            while (sortieHeroIDList.Count < 6)
            {
                sortieHeroIDList.Add(0);
            }

            uint tempHeroID = sortieHeroIDList[seatA];
            sortieHeroIDList[seatA] = sortieHeroIDList[seatB];
            sortieHeroIDList[seatB] = tempHeroID;
        }

        public int UnlockedSortieHeroCount()
        {
            // Counts unlocked seats from seat 0 and stops at the first locked one, with a minimum
            // of 1. Example: rows 0-2 unlocked and row 3 locked give 3, and no unlocked rows still
            // give 1.
            int sortieSlotIDCount = 1;
            FunctionData[] unlockInfoArray = new FunctionData[]{
                FunctionData.GetFunctionData(15u) 
				, FunctionData.GetFunctionData(16u)
				, FunctionData.GetFunctionData(17u)
				, FunctionData.GetFunctionData(18u)
				, FunctionData.GetFunctionData(19u)
				,FunctionData.GetFunctionData(74u)};
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            for (int i = 0, iMax = unlockInfoArray.Length; i < iMax; i++)
            {
                if (playerLevel >= unlockInfoArray[i].playerLevel)
                {
                    sortieSlotIDCount = i + 1;
                }
                else
                {
                    break;
                }
            }
            return sortieSlotIDCount;
        }
    }
}
