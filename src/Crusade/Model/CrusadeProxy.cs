/*
 * Holds the client-side state of the crusade mode as one scene-wide instance: the current and
 * highest level, today's remaining resets, per-level info objects created on demand, and the
 * awards of the latest fight. Start must run before the info list is read, since it sizes that
 * list with one null slot per crusade data entry. Init loads the starting level, FightResult
 * advances it after wins and drives the sweep view, and ResetCrusadeInfo, UpdateEffect and
 * CloseClear report level changes through resetCrusadeHandler. Views subscribe to the handler
 * delegates to redraw themselves.
 */
using System;
using System.Collections.Generic;
using GameBase;
using Zenlavio.Crusade.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Shop.Controller;
using Zenlavio.UI;
using Zenlavio.Vip.Model;
using UnityEngine;
 
namespace Zenlavio.Crusade.Model
{
    public class CrusadeProxy : MonoBehaviour
    {
        public delegate void ResetCrusadeHandler(bool isRefresh);
        /// <summary>
        /// Raised after a reset, when a pending win effect ends, and when the sweep view closes; it
        /// may be null, so each call site checks it first.
        /// </summary>
        public ResetCrusadeHandler resetCrusadeHandler;
 
        public delegate void UpdateCurrentResetCountHandler();
        /// <summary>
        /// Raised by SetCrusadeResetCount after todayResetCount has been recomputed.
        /// </summary>
        public UpdateCurrentResetCountHandler updateCurrentResetCountHandler;
 
        /// <summary>
        /// Set once in Start; a second CrusadeProxy throws there instead of replacing it.
        /// </summary>
        public static CrusadeProxy instance;
 
        /// <summary>
        /// Remaining resets today: the VIP level's cap minus the resets already used, recomputed by
        /// SetCrusadeResetCount.
        /// </summary>
        private uint todayResetCount;
        public uint TodayResetCount
        {
            get
            {
                return todayResetCount;
            }
        }
 
        /// <summary>
        /// Number of crusade levels, taken from the crusade data table in Start.
        /// </summary>
        private uint totalCount;
        public uint TotalCount
        {
            get
            {
                return totalCount;
            }
        }
 
        /// <summary>
        /// 1-based level the player is on; Init stores the server's index plus one, and
        /// GetCrusadeInfo reads slot level - 1.
        /// </summary>
        private uint currLevelIndex = 0;
        public uint CurrLevelIndex
        {
            set
            {
                currLevelIndex = value;
            }
            // While a win effect is pending, FightResult has already moved to the next level, so
            // readers still see the fought level until UpdateEffect clears the flag; levels 0 and
            // 1 are returned as they are. Example: after winning level 4 the field is 5 but this
            // returns 4.
            get
            {
                if (IsPlayEffect)
                {
                    return currLevelIndex <= 1 ? currLevelIndex : currLevelIndex-1;
                }
                return currLevelIndex;
            }
        }
 
        /// <summary>
        /// One slot per level, indexed by level id minus one; slots start null and are filled by
        /// GetCrusadeInfo.
        /// </summary>
        List<CrusadeInfo> _crusadeInfoList;
 
        /// <summary>
        /// Returns the info for a 1-based level id, creating and caching it on first request;
        /// returns null before Start or when id is past the last level. Example: with 9 levels, id
        /// 9 reads slot 8 and id 10 returns null.
        /// </summary>
        public CrusadeInfo GetCrusadeInfo(uint id)
        {
            if (_crusadeInfoList == null)
            {
                return null;
            }
 
            int index = (int)id - 1;
            if (index >= _crusadeInfoList.Count)
            {
                return null;
            }

            var result = _crusadeInfoList[index];
            if (result == null)
            {
                result = new CrusadeInfo(id);
                _crusadeInfoList[index] = result;
            }
            return result;
        }
 
        /// <summary>
        /// Highest level reached; FightResult raises it when a normal win goes past it.
        /// </summary>
        uint _crusadeMaxLevel = 0;
        public uint CrusadeMaxLevel
        {
            get
            {
                return _crusadeMaxLevel;
            }
        }

        /// <summary>
        /// Level the sweep started from; FightResult, ClearFail and CloseClear compare
        /// currLevelIndex with it to tell whether the sweep moved.
        /// </summary>
        uint _startClearLevel = 0;
        public uint StartClearLevel
        {
            set
            {
                _startClearLevel = value;
            }
        }
 
        /// <summary>
        /// True while a sweep run is active; cleared on a sweep loss with no open view, by
        /// ClearFail and by CloseClear.
        /// </summary>
        bool _openClear;
 
        public bool OpenClear
        {
            get
            {
                return _openClear;
            }
            set
            {
                _openClear = value;
            }
        }
 
        /// <summary>
        /// Set by a normal win and cleared by UpdateEffect, Init and ResetCrusadeInfo; while set,
        /// CurrLevelIndex reports one level lower.
        /// </summary>
        bool _isPlayEffect;

        public bool IsPlayEffect
        {
            get
            {
                return _isPlayEffect;
            }
        }
 

        public delegate void UpdateEfffectHandler(RobotEffect robotEffect);
        /// <summary>
        /// Raised once per RobotEffect in SetRobotFightEffect, after that level's fight value has
        /// been stored.
        /// </summary>
        public UpdateEfffectHandler updateEfffectHandler;
 
        /// <summary>
        /// Rewards of the latest FightResult; replaced with an empty list whenever the level state
        /// is reset.
        /// </summary>
        List<GameResData> _winAwards;
 

        public List<GameResData> WinAwards
        {
            get
            {
                return _winAwards;
            }
        }
 
        /// <summary>
        /// Enforces a single instance and fills the info list with one null slot per crusade data
        /// entry, so GetCrusadeInfo can index it directly.
        /// </summary>
        void Start()
        {
            if (instance != null)
            {
                throw new Exception("CrusadeProxy must be singleton");
            }
 
            _openClear = false;
            instance = this;

            totalCount = (uint)CrusadeData.GetCrusadeDataDic().Count;
            _crusadeInfoList = new List<CrusadeInfo>();
            for (int i = 0; i < totalCount; i++)
            {
                _crusadeInfoList.Add(null);
            }
        }
 
        /// <summary>
        /// Ends a pending win effect. The flag is cleared before the handler runs, so
        /// CurrLevelIndex already reports the new level; the handler gets true when that level
        /// opens a group of three, e.g. level 4 gives (4 - 1) % 3 == 0.
        /// </summary>
        public void UpdateEffect()
        {
            if (_isPlayEffect)
            {
                _isPlayEffect = false;
                if (resetCrusadeHandler != null)
                {
                    resetCrusadeHandler((currLevelIndex-1) % 3 == 0);
                }
                _winAwards = new List<GameResData>();
            }
        }
 
        /// <summary>
        /// Loads server values: crusadeIndex becomes a 1-based level, and the reset count is
        /// recomputed, which raises updateCurrentResetCountHandler.
        /// </summary>
        public void Init(uint crusadeIndex, uint maxCrusadeIndex)
        {
            _isPlayEffect = false;
            _winAwards = new List<GameResData>();
            _crusadeMaxLevel = maxCrusadeIndex;
            CurrLevelIndex = crusadeIndex + 1;
            SetCrusadeResetCount();
        }
 
        List<uint> GetNeedIndexList()
        {
            List<uint> resultList = new List<uint>();
            uint starIndex = currLevelIndex;
            if (starIndex >= totalCount)
            {
                starIndex = totalCount - 1;
            }
            if (starIndex < 0)
            {
                starIndex = 0;
            }
            starIndex = starIndex - (starIndex % 3);
            uint startIndex = starIndex;
            uint endIndex = startIndex + 6 <= totalCount ? startIndex + 6 : totalCount - 1;
            for (uint i = startIndex; i < endIndex; i++)
            {
                resultList.Add(i);
            }
            return resultList;
        }
 
        /// <summary>
        /// Sweep view opened by FightResult; kept so later results can add rows to it, stop it or
        /// close it.
        /// </summary>
        CrusadeClearMapView obj;
        /**
         * isSweep 是否扫荡
         * sourceList 战斗奖励
         */
        public void FightResult(uint chapterID, bool isSweep, List<ClientSource> sourceList, bool isWin)
        {
            // A mismatch with the server's chapter id is only logged; the local index is still
            // used below.
            if (chapterID != currLevelIndex)
            {
                Debug.LogWarning("The server and client index  different");
            }
            // Awards are rebuilt on every result, win or loss, so WinAwards always holds this
            // fight's rewards.
            _winAwards = new List<GameResData>();
            for (int i = 0, max = sourceList.Count; i < max; i++)
            {
                _winAwards.Add(new GameResData(sourceList[i]));
            }
 
            // Sweep branch: a win moves to the next level at once, without the effect delay used
            // by normal fights.
            if (isSweep)
            {
                if (isWin)
                {
                    currLevelIndex += 1;
                }
                // While the sweep is on, a win opens the sweep view if needed and adds a row for
                // the level just won (currLevelIndex - 1); a loss stops the open view, or ends the
                // sweep flag here when no view is open.
                if (OpenClear)
                {
                    if (isWin)
                    {
                        if (!UIMgr.instance.IsOpening(CrusadeClearMapView.PrefabPath))
                        {
                            obj = UIMgr.instance.Open<CrusadeClearMapView>(CrusadeClearMapView.PrefabPath);
                        }
                        obj.SetCrusadeClear(_startClearLevel, currLevelIndex - 1, _winAwards);
                    }
                    else
                    {
                        if (UIMgr.instance.IsOpening(CrusadeClearMapView.PrefabPath))
                        {
                           obj.StopClear();
                        }
                        else
                        {
                            _openClear = false;
                        }
                    }
                    
                }
                else
                {
                    // Sweep already turned off: the view is asked to close when currLevelIndex
                    // differs from the sweep start level.
                    if (currLevelIndex - _startClearLevel > 0 && obj != null)
                    {
                        obj.ClickClose();
                    }
                }
            }
            else      //挑战自动进入下一关
            {
                // Normal fight: a loss changes nothing; a win sets the effect flag, so
                // CurrLevelIndex keeps reporting the fought level until UpdateEffect.
                if (!isWin)
                {
                    return;
                }
                _isPlayEffect = true;
                // The level advances while it is at most totalCount, so it can reach totalCount +
                // 1 after the last level; a new maximum also refreshes the crusade shop's goods
                // limits.
                if (currLevelIndex <= totalCount)
                {
                    currLevelIndex += 1;
                    if (currLevelIndex > _crusadeMaxLevel)
                    {
                        _crusadeMaxLevel = currLevelIndex;
                        ShopController.instance.RefreshShopGoodsRestrict(FunctionType.CrusadeShop);
                    }
                }
            }
        }
 

        /// <summary>
        /// Ends the sweep and asks the sweep view to close when currLevelIndex differs from the
        /// sweep start level.
        /// </summary>
        public void ClearFail()
        {
            instance.OpenClear = false;
            if (currLevelIndex - _startClearLevel > 0 && obj != null)
            {
                obj.ClickClose();
            }
        }
 
        /// <summary>
        /// Applies a reset: stores the used reset count, recomputes the remaining resets, returns
        /// to level 1 and notifies listeners; (1 - 1) % 3 == 0, so the handler gets true here.
        /// </summary>
        public void ResetCrusadeInfo(uint refreshTimes)
        {
            GameProxy.instance.SetRefreshCount(Zenlavio.Game.ERefershType.Conquer, refreshTimes);
            SetCrusadeResetCount();
            CurrLevelIndex = 1;
            _isPlayEffect = false;
            if (resetCrusadeHandler != null)
            {
                resetCrusadeHandler((currLevelIndex-1) % 3 == 0);  
            }
            _winAwards = new List<GameResData>();
        }
 
        /// <summary>
        /// Remaining resets are the VIP level's crusade cap minus the Conquer refresh count.
        /// Example: a cap of 3 with 1 used gives 2.
        /// </summary>
        public void SetCrusadeResetCount()
        {
            uint playerVip = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            VipData vipDate = VipData.GetVipData(playerVip);
            uint maxCount = vipDate.crusadeCountMax;
            uint count = GameProxy.instance.GetRefreshCount(ERefershType.Conquer);
            todayResetCount = maxCount - count;
            if (updateCurrentResetCountHandler != null)
            {
                updateCurrentResetCountHandler();
            }
        }
 
        /// <summary>
        /// Applies fight values to consecutive levels: the start slot is the last created info
        /// whose PlayerID matches the first effect's id (slot 0 if none matches), and effect i goes
        /// to slot start + i.
        /// </summary>
        public void SetRobotFightEffect(List<RobotEffect> effectList)
        {
            if (effectList == null || effectList.Count == 0)
            {
                return;
            }
 
            int startIndex = 0;
            for (int i = 0, max = _crusadeInfoList.Count; i < max; i++)
            {
                if (_crusadeInfoList[i] == null)
                { 
                    continue;
                }
                if (_crusadeInfoList[i].PlayerID == effectList[0].id)
                {
                    startIndex = i;
                }
            }
            for (int i = 0, listCount = effectList.Count; i < listCount; i++)
            {
                _crusadeInfoList[startIndex + i].SetFightValue(effectList[i]);
                if (updateEfffectHandler != null)
                {
                    updateEfffectHandler(effectList[i]);
                } 
            }
        }
 
        /// <summary>
        /// Runs when the sweep view is destroyed: an active sweep is ended and listeners refresh;
        /// otherwise they refresh only when the level differs from the sweep start.
        /// </summary>
        public void CloseClear()
        {
            if (OpenClear)
            {
                OpenClear = false;
                if (resetCrusadeHandler != null)
                {
                    resetCrusadeHandler(true);
                }
            }
            else
            {
                if (currLevelIndex - _startClearLevel > 0 && resetCrusadeHandler != null)
                {
                    resetCrusadeHandler(true); 
                }
            } 
        }
 
        /// <summary>
        /// 需要根据逻辑获取相应id的关卡
        /// </summary>
        public List<CrusadeInfo> GetCrusadeInfoList()
        {
            List<CrusadeInfo> resultList = new List<CrusadeInfo>();
            // Finds the group of three levels holding the current one: the level is capped at
            // totalCount, made 0-based and rounded down to a multiple of three. Example: level 5
            // gives index 4, then 3, so levels 4 to 6 are returned.
            int index = (int)CurrLevelIndex;
            if (index >= totalCount)
            {
                index = (int)totalCount;
            }
            index = index - 1;
            if (index < 0)
            {
                index = 0;
            }
            if (index % 3 !=0)
            {
                index -= index%3;
            }
   
            List<uint> robotIDList =new List<uint>();
            // Only existing slots are taken, so the last group can hold fewer than three levels.
            for (int i = index; i < index + 3; i++)
            {
                if (i < _crusadeInfoList.Count)
                {
                    CrusadeInfo chapter = GetCrusadeInfo((uint)(i + 1));
                    robotIDList.Add(chapter.Data.robotID);
                    resultList.Add(chapter);
                }
            } 
            // Asks the controller for the fight values of the robots on the returned levels.
            Crusade.Controller.CrusadeController.instance.DoGetRobotListEffect(robotIDList);
            return resultList;
        }
    }
}
