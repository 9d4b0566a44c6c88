/*
 * Tracks one guild territory chapter for the local player: its battle progress against server map
 * info, and a timed patrol whose events are replayed as text messages with rewards.
 * UpdateBattleStatus and RefreshReceiveCompleteRewardStat refresh the battle flags.
 * InitTerritoryStatus records the patrol hero and start time, then builds a begin message, one
 * GuildTerritoryPatrolInfo per server event and an end message. PopupNextEvent walks these in
 * order and slips a queued riot-done message in after the event that carries it, while
 * RePopupEvents and InitPatrolDetails rewind. Time checks compare event times with GameProxy
 * server seconds, and 0xff in the byte indexes means none or not started.
 */
namespace Zenlavio.Guild.Model
{
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Hero.Model;
    using Zenlavio.Protocol;
    using Zenlavio.Util;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MyTerritoryInfo
    {
        /// <summary>
        /// Null when the chapter id is unknown. The constructor then only shows an error, and
        /// members that read _data throw.
        /// </summary>
        private GuildTerritoryData _data;
        private bool _isCurrentGuildBattleTarget;
        private uint _currentAttackingMapId;
        private bool _isTargetCompleted;
        private bool _isReceivedCompleteReward;
        private bool _isBattleCleared;
        private GuildTerritoryEventType _currentTerritoryStat;
        private uint _patrolingHeroId;
        private uint _patrolingBeginTime;
        /// <summary>
        /// One entry per server event, in event order. The list is cleared and reused across
        /// patrols rather than replaced.
        /// </summary>
        private List<GuildTerritoryPatrolInfo> _territoryPatrolEventWords;
        private GuildTerritoryPatrolInfo _territoryPatrolBeginWord;
        private GuildTerritoryPatrolInfo _territoryPatrolEndWord;
        private uint _currentTerritoryPatrolRate;
        /// <summary>
        /// Index of the riot event that has happened and is not yet settled, or 0xff when there is
        /// none.
        /// </summary>
        private byte _currentRiotingEventIndex;
        /// <summary>
        /// Cursor for PopupNextEvent. It is 0xff before the begin message and then holds the next
        /// event index. Once it reaches the event count, the end message goes out and the cursor
        /// returns to 0xff.
        /// </summary>
        private byte _currentDisplayingEventIndex;
        /// <summary>
        /// Together with _riotRewards, holds a message queued to be returned by the next
        /// PopupNextEvent call, ahead of any further event.
        /// </summary>
        private string _riotDoneWord;
        private List<GameResDataForSorting> _riotRewards;
        /// <summary>
        /// Set once the end message has been returned. PopupNextEvent returns nothing until
        /// RePopupEvents, InitPatrolDetails or a rebuild clears it.
        /// </summary>
        private bool _allPoped;

        public MyTerritoryInfo(uint territoryId)
        {
            this._data = GuildTerritoryData.GetTerritoryData(territoryId);
            if (this._data == null)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14448001, new object[] { territoryId }));
            }
            else
            {
                this.ResetBattleStatus();
            }
        }

        /// <summary>
        /// Marks the chapter cleared when the guild has passed this chapter or a later one. If this
        /// chapter is the selected target, map_id 0 means no map has started, so the chapter's
        /// first map is used. For example, passed 3 and selected 4 give chapter 4 cleared false and
        /// target true. Returns whether this chapter is the target.
        /// </summary>
        internal bool UpdateBattleStatus(GuildMapInfo guildMapInfo)
        {
            this._isBattleCleared = guildMapInfo.passed_chapterid >= this.TerritoryID;
            this._isCurrentGuildBattleTarget = guildMapInfo.select_chapterid == this.TerritoryID;
            if (this._isCurrentGuildBattleTarget)
            {
                if (guildMapInfo.map_id == 0)
                {
                    this._currentAttackingMapId = this._data.GetMapID(0);
                }
                else
                {
                    this._currentAttackingMapId = guildMapInfo.map_id;
                }
                this._isTargetCompleted = guildMapInfo.is_map_pass;
            }
            return this._isCurrentGuildBattleTarget;
        }

        /// <summary>
        /// Resets all patrol state. The event list is cleared in place so InitEvents can reuse it.
        /// </summary>
        internal void EndPatroling()
        {
            this._patrolingBeginTime = 0;
            this._patrolingHeroId = 0;
            this._currentDisplayingEventIndex = 0xff;
            this._allPoped = false;
            this._riotDoneWord = null;
            if (this._riotRewards != null)
            {
                this._riotRewards.Clear();
                this._riotRewards = null;
            }
            if (this._territoryPatrolEventWords != null)
            {
                this._territoryPatrolEventWords.Clear();
            }
            this._territoryPatrolBeginWord = null;
            this._territoryPatrolEndWord = null;
        }

        /// <summary>
        /// Returns true only for an event already shown. A newly shown event fills the out values
        /// and returns false, and one whose time has not come returns false with nulls. It also
        /// moves _currentTerritoryStat: a Max event after the first sets Max, a Rioting state holds
        /// until then, and after RiotDone a NotHappen event leaves the state as it is.
        /// </summary>
        internal bool GetCurrentPatrolEventDescAtIndex(int index, out string eventDesc, out List<GameResDataForSorting> rewards, out string suppressedEventDesc)
        {
            eventDesc = null;
            rewards = null;
            suppressedEventDesc = null;
            GuildTerritoryPatrolInfo info = this._territoryPatrolEventWords[index];
            if (!info.TimeReached())
            {
                return false;
            }
            if (info.HasShown)
            {
                return true;
            }
            if ((index > 0) && (info.EventType == GuildTerritoryEventType.GuildTerritoryEventType_Max))
            {
                this._currentTerritoryStat = GuildTerritoryEventType.GuildTerritoryEventType_Max;
            }
            else if (this._currentTerritoryStat != GuildTerritoryEventType.GuildTerritoryEventType_Rioting)
            {
                if (this._currentTerritoryStat == GuildTerritoryEventType.GuildTerritoryEventType_RiotDone)
                {
                    if (info.EventType != GuildTerritoryEventType.GuildTerritoryEventType_NotHappen)
                    {
                        this._currentTerritoryStat = info.EventType;
                    }
                }
                else
                {
                    this._currentTerritoryStat = info.EventType;
                }
            }
            eventDesc = info.GetEventWord();
            rewards = info.GetRewards(false);
            suppressedEventDesc = info.GetSuppressWord();
            info.HasShown = true;
            return false;
        }

        /// <summary>
        /// Gives the time to the next patrol reward tick as the remainder of the remaining time
        /// over guildPatrolApart. For example, 1000 seconds left with an apart of 300 gives 100.
        /// Zero or negative input gives 0.
        /// </summary>
        public long GetNextRewardTime(long totalRemainTime)
        {
            if (totalRemainTime > 0L)
            {
                GameData gameData = GameData.GetGameData();
                return (totalRemainTime % ((long) ((ulong)gameData.guildPatrolApart)));
            }
            return 0L;
        }

        internal int GetEventsCount
        {
            get
            {
                if (this._territoryPatrolEventWords == null)
                {
                    return 0;
                }
                return this._territoryPatrolEventWords.Count;
            }
        }

        /// <summary>
        /// Counts the event slots elapsed since the patrol began: elapsed seconds, capped at
        /// guildPatrolTime, divided by guildPatrolApart and rounded up. It returns the first
        /// rioting event among those slots, otherwise the slot count. For example, 650 seconds with
        /// an apart of 300 gives 3 slots, and a riot at slot 1 returns 1.
        /// </summary>
        internal int GetLatestEffectEvent
        {
            get
            {
                GameData gameData = GameData.GetGameData();
                long num = GameProxy.instance.ServerTimeTicksSEC - this._patrolingBeginTime;
                num = (long) Mathf.Min((float) num, (float) gameData.guildPatrolTime);
                int num2 = Mathf.CeilToInt(((float) num) / gameData.guildPatrolApart);
                for (int i = 0; i < num2; i++)
                {
                    if (this._territoryPatrolEventWords[i].EventType == GuildTerritoryEventType.GuildTerritoryEventType_Rioting)
                    {
                        return i;
                    }
                }
                return num2;
            }
        }

        /// <summary>
        /// A completed target reports 1 and a non-target 0. Otherwise the result is the maps before
        /// the current one over the map count; for example, the third of 4 maps gives (3 - 1) / 4 =
        /// 0.5. A map id of 0 reports 1 / count.
        /// </summary>
        public float CurrentChapterProgress
        {
            get
            {
                if (this._isTargetCompleted)
                {
                    return 1f;
                }
                if (!this._isCurrentGuildBattleTarget)
                {
                    return 0f;
                }
                if (this._currentAttackingMapId == 0)
                {
                    return (1f / ((float) this._data.GetMapCount()));
                }
                return ((((float) this._data.GetMapIndex(this._currentAttackingMapId)) - 1f) / ((float) this._data.GetMapCount()));
            }
        }

        public bool GuildLvExceed
        {
            get
            {
                // False when the player has no guild info.
                return ((GuildProxy.instance.MyGuildInfo != null) && (GuildProxy.instance.MyGuildInfo.level >= this._data.requireGuildLv));
            }
        }

        public uint PatrolBeginTime
        {
            get
            {
                return this._patrolingBeginTime;
            }
        }

        public uint TerritoryPatrolingHeroID
        {
            get
            {
                return this._patrolingHeroId;
            }
        }

        public Zenlavio.Guild.Model.GuildTerritoryData TerritoryData
        {
            get
            {
                return this._data;
            }
        }

        public uint TerritoryID
        {
            get
            {
                return this._data.chapterID;
            }
        }

        internal bool TerritoryIsOccupied
        {
            get
            {
                // Compares ids only, so any chapter numbered at or below the latest occupied id
                // counts as occupied.
                return (this._data.chapterID <= GuildProxy.instance.LatestOccupiedTerritoryID);
            }
        }

        /// <summary>
        /// True only during a running patrol that has not reached its end and has a current riot;
        /// 0xff marks no riot.
        /// </summary>
        internal bool TerritoryIsUnderSurrection
        {
            get
            {
                if (this.TerritoryPatrolEnd || !this.IsTerritoryPatroling)
                {
                    return false;
                }
                return ((this._currentRiotingEventIndex >= 0) && (this._currentRiotingEventIndex != 0xff));
            }
        }

        /// <summary>
        /// With no begin time recorded, the result follows IsTerritoryPatroling. Otherwise the
        /// patrol ends once guildPatrolTime seconds have passed since the start while a hero is
        /// still assigned.
        /// </summary>
        internal bool TerritoryPatrolEnd
        {
            get
            {
                if (this._patrolingBeginTime == 0)
                {
                    return this.IsTerritoryPatroling;
                }
                GameData gameData = GameData.GetGameData();
                long num = GameProxy.instance.ServerTimeTicksSEC - this._patrolingBeginTime;
                return (this.IsTerritoryPatroling && (num >= ((long) gameData.guildPatrolTime)));
            }
        }

        public bool IsBattleCleared
        {
            get
            {
                return this._isBattleCleared;
            }
        }

        public bool IsFirstStage
        {
            get
            {
                return (this._data.chapterID == 1);
            }
        }

        public bool IsReceivedCompleteReward
        {
            get
            {
                return this._isReceivedCompleteReward;
            }
            set
            {
                this._isReceivedCompleteReward = value;
            }
        }

        public bool IsTargetCompleted
        {
            get
            {
                return this._isTargetCompleted;
            }
        }

        public bool IsTerritoryPatroling
        {
            get
            {
                // A hero id of 0 means no patrol is running.
                return (this._patrolingHeroId != 0);
            }
        }

        public uint CurrentAttackingMapId
        {
            get
            {
                return this._currentAttackingMapId;
            }
        }

        /// <summary>
        /// Rebuilds the patrol messages from the server chapter. The static hero data shared by
        /// GuildTerritoryPatrolInfo is set before any message is created, so every message sees
        /// this patrol's hero. The begin message gets the event count and the end message gets the
        /// chapter's sources.
        /// </summary>
        private void InitEvents(GuildTerritoryChapter chapter)
        {
            this._currentTerritoryPatrolRate = chapter.source_rate;
            this._currentDisplayingEventIndex = 0xff;
            this._allPoped = false;
            this._riotDoneWord = null;
            if (this._territoryPatrolEventWords == null)
            {
                this._territoryPatrolEventWords = new List<GuildTerritoryPatrolInfo>();
            }
            else
            {
                this._territoryPatrolEventWords.Clear();
            }
            this._currentRiotingEventIndex = 0xff;
            GuildTerritoryPatrolInfo._patrolHeroData = HeroData.GetHeroData(chapter.hero_id);
            this._territoryPatrolBeginWord = new GuildTerritoryPatrolInfo(chapter, true, chapter.@event.Count, (List<ClientSource>) null);
            int index = 0;
            int count = chapter.@event.Count;
            while (index < count)
            {
                GuildTerritoryEvent @event = chapter.@event[index];
                GuildTerritoryPatrolInfo item = new GuildTerritoryPatrolInfo(chapter, index, @event.type, @event.sources);
                // Checked before this event can become the current riot, so only events after the
                // riot are marked as under suppression, not the riot itself.
                if ((this._currentRiotingEventIndex < 0xff) && (this._currentRiotingEventIndex < index))
                {
                    item.SetUnderSuppressMessage();
                }
                this._territoryPatrolEventWords.Add(item);
                // Only the first riot whose time has passed becomes current, and only while no
                // other riot is current.
                if (((@event.type == GuildTerritoryEventType.GuildTerritoryEventType_Rioting) && (this._currentRiotingEventIndex == 0xff)) && (item.EventHappenTime <= GameProxy.instance.ServerTimeTicksSEC))
                {
                    this._currentRiotingEventIndex = (byte) index;
                }
                // A RiotDone event carries a message built from suppress_name and its sources. If
                // its time has passed, it settles the riot, so later events are no longer marked.
                if (this._territoryPatrolEventWords[index].EventType == GuildTerritoryEventType.GuildTerritoryEventType_RiotDone)
                {
                    item.AddRiotDoneMessage(new GuildTerritoryPatrolInfo(@event.suppress_name, this._currentTerritoryPatrolRate, GuildTerritoryEventType.GuildTerritoryEventType_RiotDone, GameResUtil.ParseGameResDataSortingList(chapter.@event[index].sources)));
                    if (item.EventHappenTime <= GameProxy.instance.ServerTimeTicksSEC)
                    {
                        this._currentRiotingEventIndex = 0xff;
                    }
                }
                index++;
            }
            this._territoryPatrolEndWord = new GuildTerritoryPatrolInfo(chapter, false, chapter.@event.Count, chapter.sources);
        }

        /// <summary>
        /// Marks every event unshown so GetCurrentPatrolEventDescAtIndex reports them again. The
        /// PopupNextEvent cursor is not moved.
        /// </summary>
        public void InitPatrolDetails()
        {
            this._allPoped = false;
            if ((this._territoryPatrolEventWords != null) && (this._territoryPatrolEventWords.Count > 0))
            {
                int index = 0;
                int count = this._territoryPatrolEventWords.Count;
                while (index < count)
                {
                    this._territoryPatrolEventWords[index].HasShown = false;
                    index++;
                }
            }
        }

        /// <summary>
        /// Stores the patrol start and hero before rebuilding the events. A hero id of 0 leaves
        /// IsTerritoryPatroling false.
        /// </summary>
        public void InitTerritoryStatus(GuildTerritoryChapter chapter)
        {
            this._patrolingBeginTime = chapter.begin_time;
            this._patrolingHeroId = chapter.hero_id;
            this._currentTerritoryPatrolRate = chapter.source_rate;
            this.InitEvents(chapter);
        }

        /// <summary>
        /// Returns one message per call in order: a queued riot-done message, then the begin
        /// message, then each event whose time has passed, then the end message with its rewards.
        /// After the end message it returns false until rewound. An event whose time has not come
        /// returns false and keeps the cursor, so a later call resumes there.
        /// </summary>
        internal bool PopupNextEvent(out string ret, out List<GameResDataForSorting> rewards)
        {
            ret = null;
            rewards = null;
            if (this._allPoped)
            {
                return false;
            }
            // A riot-done message queued by the previous event or by TerritoryRiotDone goes out
            // before anything else.
            if (this._riotDoneWord != null)
            {
                ret = this._riotDoneWord;
                rewards = this._riotRewards;
                this._riotDoneWord = null;
                return true;
            }
            if (this._currentDisplayingEventIndex == 0xff)
            {
                this._currentDisplayingEventIndex = 0;
                ret = this._territoryPatrolBeginWord.GetEventWord();
                rewards = null;
                return true;
            }
            // The cursor has passed the last event, so the end message closes the sequence.
            if ((this._currentDisplayingEventIndex < 0xff) && (this._territoryPatrolEventWords.Count <= this._currentDisplayingEventIndex))
            {
                this._currentDisplayingEventIndex = 0xff;
                this._allPoped = true;
                ret = this._territoryPatrolEndWord.GetEventWord();
                rewards = this._territoryPatrolEndWord.GetRewards(false);
                return true;
            }
            if ((this._territoryPatrolEventWords.Count > this._currentDisplayingEventIndex) && (this._territoryPatrolEventWords[this._currentDisplayingEventIndex].EventHappenTime <= GameProxy.instance.ServerTimeTicksSEC))
            {
                ret = this._territoryPatrolEventWords[this._currentDisplayingEventIndex].GetEventWord();
                rewards = this._territoryPatrolEventWords[this._currentDisplayingEventIndex].GetRewards(false);
                // Queues the event's attached riot-done text and rewards for the next call.
                if (this._territoryPatrolEventWords[this._currentDisplayingEventIndex].RiotDoneMessage != null)
                {
                    this._riotDoneWord = this._territoryPatrolEventWords[this._currentDisplayingEventIndex].RiotDoneMessage.GetSuppressWord();
                    this._riotRewards = this._territoryPatrolEventWords[this._currentDisplayingEventIndex].RiotDoneMessage.GetRewards(true);
                }
                this._currentDisplayingEventIndex = (byte) (this._currentDisplayingEventIndex + 1);
            }
            return (ret != null);
        }

        /// <summary>
        /// Sets the flag when the player's charId appears in the list. An empty list leaves it
        /// false.
        /// </summary>
        internal void RefreshReceiveCompleteRewardStat(List<GuildMapItem> list)
        {
            this._isReceivedCompleteReward = false;
            int index = 0;
            int count = list.Count;
            while (index < count)
            {
                if (list[index].charid == GameProxy.instance.PlayerInfo.charId)
                {
                    this._isReceivedCompleteReward = true;
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Rewinds PopupNextEvent to the begin message. Event HasShown flags are left as they are.
        /// </summary>
        internal void RePopupEvents()
        {
            this._currentDisplayingEventIndex = 0xff;
            this._allPoped = false;
        }

        internal void ResetBattleStatus()
        {
            this._isBattleCleared = false;
            this._isCurrentGuildBattleTarget = false;
            this._currentAttackingMapId = 0;
            this._isTargetCompleted = false;
            this._isReceivedCompleteReward = false;
        }

        /// <summary>
        /// The display cursor must point at an existing event. When a riot is current, attaches a
        /// message naming the helper, with that riot's rewards, and queues its text for the next
        /// PopupNextEvent. With no current riot, nothing is added.
        /// </summary>
        internal void TerritoryRiotDone(List<GuildTerritoryEventUpdate> list, string helperName)
        {
            GuildTerritoryPatrolInfo info = this._territoryPatrolEventWords[this._currentDisplayingEventIndex];
            if (this._currentRiotingEventIndex < 0xff)
            {
                info.AddRiotDoneMessage(new GuildTerritoryPatrolInfo(helperName, this._currentTerritoryPatrolRate, GuildTerritoryEventType.GuildTerritoryEventType_RiotDone, this._territoryPatrolEventWords[this._currentRiotingEventIndex].GetRewards(true)));
                this._riotDoneWord = info.RiotDoneMessage.GetEventWord();
            }
        }
    }
}
