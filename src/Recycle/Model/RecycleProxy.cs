/*
 * Keeps the recycle screen's slot contents per recycle type and notifies the view through two
 * delegates. Each type maps to a dictionary of slot index to RecycleResData, where null means an
 * empty slot. EquipNew and HeroAndRecruitToken get slots 0-4, HeroRebirth and EquipNewRebirth get
 * slot 0, and any other type gets none. UpdateResolveRes merges new slot contents and raises
 * resetRecycleResHandler, while GetRecycleItem turns server results into GameResData and raises
 * updateRecycleGetItemHandler. RecycleType has to be set before a recycle result arrives, because
 * GetRecycleItem tags the result with it.
 */
using UnityEngine;
using Zenlavio.Protocol;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using System;

namespace Zenlavio.Recycle.Model
{
    /// <summary>
    /// 回收相关的数据结构和方法封装类
    /// </summary>
    public class RecycleProxy : MonoBehaviour
    {
        /// <summary>
        /// 每种类型回收都有5格，或者1格，所以用字典套字典类型
        /// </summary>
        private Dictionary<ERecycleType, Dictionary<uint, RecycleResData>> _recycleResDic;
        /// <summary>
        /// Returns the stored dictionaries themselves, so changes made through it affect the
        /// proxy's state.
        /// </summary>
        public Dictionary<ERecycleType, Dictionary<uint, RecycleResData>> RecycleResDic { get { return _recycleResDic; } }

        private ERecycleType _recycleType;
        /// <summary>
        /// Write-only; its value is read only by GetRecycleItem.
        /// </summary>
        public ERecycleType RecycleType { set { _recycleType = value; } }

        // 用于更新回收界面显示的回收数组
        public ResetRecycleRes resetRecycleResHandler;

        // 用于更新获得物品框
        public UpdateRecycleGetItem updateRecycleGetItemHandler;

        /// <summary>
        /// The dictionary passed is the proxy's own slot dictionary for that type after the merge.
        /// </summary>
        public delegate void ResetRecycleRes(ERecycleType type, Dictionary<uint, RecycleResData> resDic);
        public delegate void UpdateRecycleGetItem(ERecycleType type, List<GameResData> resList);

        public static RecycleProxy instance;

        void Awake()
        {
            if (RecycleProxy.instance != null)
            {
                // Thrown so the static instance is not overwritten by a second copy.
                throw new System.Exception("RecycleProxy must be singleton");
            }
            RecycleProxy.instance = this;
            _recycleResDic = new Dictionary<ERecycleType, Dictionary<uint, RecycleResData>>();
            // Slots start empty (null), so GetResDicValueList returns an empty list until
            // something is placed.
            foreach (ERecycleType type in Enum.GetValues(typeof(ERecycleType)))
            {
                Dictionary<uint, RecycleResData> everyTypeResDic = new Dictionary<uint, RecycleResData>();
                switch (type)
                {
                    case ERecycleType.EquipNew:
                        for (int i = 0; i < 5; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.HeroAndRecruitToken:
                        for (int i = 0; i < 5; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.HeroRebirth:
                        for (int i = 0; i < 1; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.EquipNewRebirth:
                        for (int i = 0; i < 1; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                }
                _recycleResDic.Add(type, everyTypeResDic);
            }
        }

        public Dictionary<uint, RecycleResData> GetResDic(ERecycleType type)
        {
            Dictionary<uint, RecycleResData> resDic = null;
            // An unknown type leaves resDic null, and null is returned.
            _recycleResDic.TryGetValue(type, out resDic);
            return resDic;
        }

        public List<RecycleResData> GetResDicValueList(ERecycleType type)
        {
            Dictionary<uint, RecycleResData> resDic = GetResDic(type);
            if (resDic == null)
            {
                return null;
            }
            // Copies the values and keeps only filled slots, e.g. {0: a, 1: null, 2: b} gives a
            // and b.
            List<RecycleResData> resDataList = new List<RecycleResData>(resDic.Values); 
            List<RecycleResData> resultResDataList = new List<RecycleResData>();
            for (int i = 0, len = resDataList.Count; i < len; i++)
            {
                if (resDataList[i] != null)
                {
                    resultResDataList.Add(resDataList[i]);
                }
            }
            return resultResDataList;
        }

        /// <summary>
        /// 更新回收界面的资源
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="resDic">Res dic.</param>
        /// <param name="dicCount">Dic count.</param>
        public void UpdateResolveRes(ERecycleType type, Dictionary<uint, RecycleResData> resDic, uint dicCount)
        {
            // resDic must not be null. Slots 0..dicCount-1 missing from resDic are emptied, then
            // every entry of resDic is written, including keys at or above dicCount. Example:
            // dicCount 5 with keys 1 and 3 empties slots 0, 2 and 4 and fills 1 and 3.
            List<uint> keyList = new List<uint>(resDic.Keys);
            Dictionary<uint, RecycleResData> orginalResDic = GetResDic(type);
            if (orginalResDic == null)
            {
                // An unknown type returns here without raising the callback.
                return;
            }
            for (uint i = 0; i < dicCount; i++)
            {
                if (!keyList.Contains(i))
                {
                    orginalResDic[i] = null;
                }
            }

            foreach (var item in resDic)
            {
                orginalResDic[item.Key] = item.Value;
            }

            // 调用回调用
            if (resetRecycleResHandler != null)
            {
                resetRecycleResHandler(type, orginalResDic);
            }
        }

        /// <summary>
        /// 回收完成后的道具
        /// </summary>
        /// <param name="sourceList">Source list.</param>
        public void GetRecycleItem(List<ClientSource> sourceList)
        {
            // The type sent with the items is the one last set through RecycleType, not one
            // derived from the items.
            List<GameResData> resDataList = GameResUtil.ParseGameResDataList(sourceList);
            if (updateRecycleGetItemHandler != null)
            {
                updateRecycleGetItemHandler(this._recycleType, resDataList);
            }
        }

        /// <summary>
        /// Replaces each type's slot dictionary with a fresh empty one of the default size. Types
        /// not already stored are skipped, and no callback is raised, so the view is not told.
        /// </summary>
        public void Clear()
        {
            foreach (ERecycleType type in Enum.GetValues(typeof(ERecycleType)))
            {
                Dictionary<uint, RecycleResData> everyTypeResDic = new Dictionary<uint, RecycleResData>();
                switch (type)
                {
                    case ERecycleType.EquipNew:
                        for (int i = 0; i < 5; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.HeroAndRecruitToken:
                        for (int i = 0; i < 5; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.HeroRebirth:
                        for (int i = 0; i < 1; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                    case ERecycleType.EquipNewRebirth:
                        for (int i = 0; i < 1; i++)
                        {
                            everyTypeResDic.Add((uint)i, null);
                        }
                        break;
                }
                if (_recycleResDic.ContainsKey(type))
                {
                    _recycleResDic[type] = everyTypeResDic;
                }
              
            }
        }
        /// <summary>
        /// Empties slots 0..num-1 of the type through UpdateResolveRes, which also raises
        /// resetRecycleResHandler; slots at num and above keep their contents. For example, num 1
        /// on a five-slot type clears only slot 0.
        /// </summary>
        public void ResetRecycleResByType(ERecycleType recycleType, int num)
        {
            Dictionary<uint, RecycleResData> everyTypeResDic = GetResDic(recycleType);
            everyTypeResDic = new Dictionary<uint, RecycleResData>();
            for (int i = 0; i < num; i++)
            {
                everyTypeResDic.Add((uint)i, null);
            }
            UpdateResolveRes(recycleType, everyTypeResDic, (uint)num);
        }
    }

}
