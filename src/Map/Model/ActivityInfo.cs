/*
 * Builds the runtime state for one activity. The constructor fetches the activity's config row and
 * creates one MapInfo per configured map id, keyed by that id; a repeated id keeps its first
 * entry. FixMapLock then rewrites every map's lock flag and reason, first from the player level
 * and then, for challenge activities, from whether the required hero is owned and strengthened
 * enough. A later check overwrites the reason set by an earlier one.
 */
using System;
using System.Collections.Generic;

using Zenlavio;

using UnityEngine;
using Zenlavio.Hero.Model;

namespace Zenlavio.Map.Model
{
    /// <summary>
    /// Represents an activity
    /// </summary>
    public class ActivityInfo
    {
        public ActivityData data;

        // map id set, contains the mapId and MapInfo
        public Dictionary<uint, MapInfo> m_dictMapInfo;

        // is this activity open?
        public bool m_bOpen;

        // cooling down of this activity
        public float m_fEnterCD;

        // unused for now
        public float m_fTimeStamp;

        // challenge times
        public uint m_uiChallengeTimes;

        private string m_lockReason;

        public ActivityInfo(uint uiActivityID) {
            // data must be assigned before InitMapInfo, which reads the map list through it; an
            // unknown id leaves data null and the map build then throws.
            data = ActivityData.GetActivityData(uiActivityID);
            InitMapInfo();
        }
        #region private method
        private void InitMapInfo() {
            // An existing dictionary is reused, so a repeated call adds only ids not already
            // present.
            if (m_dictMapInfo == null) {
                m_dictMapInfo = new Dictionary<uint, MapInfo>();
            }
            int len = data.GetMapCount();
            uint mapID;
            for (int i = 0; i < len; i++) {
                mapID = data.GetMapID(i);
                MapInfo mapInfo = new MapInfo(mapID);
                if (!m_dictMapInfo.ContainsKey(mapID)) {
                    m_dictMapInfo.Add(mapID, mapInfo);
                }
            }
        }
        #endregion

        #region public methods

        public void FixMapLock(uint uiCurPlayerLv) {
            foreach (MapInfo mapInfo in m_dictMapInfo.Values) {
                // lv
                mapInfo.LockReason = String.Empty;
                // Equal levels unlock: player level 10 with enterPlayerLv 10 clears the lock.
                if (uiCurPlayerLv >= mapInfo.data.enterPlayerLv) {
                    mapInfo.m_bLock = false;
                }
                else {
                    mapInfo.m_bLock = true;
                    mapInfo.LockReason = GameBase.Language.Language.GetLanguageById(10170004, mapInfo.data.enterPlayerLv);
                }
                // hero
                if (IsChallengeInfo) {
                    // The config is fetched using the map's chapterID as the activity id. A
                    // required hero id of 0 skips the hero checks, and GetRequiredHeroIdByMapId
                    // also returns 0 when the map is absent from that config's list.
                    ActivityData activityData = ActivityData.GetActivityData(mapInfo.data.chapterID);
                    uint requiredHeroId = activityData.GetRequiredHeroIdByMapId(mapInfo.data.mapID);
                    if (requiredHeroId > 0) {
                        HeroInfo heroInfo = HeroProxy.instance.GetHeroByDataID(requiredHeroId);
                        if (heroInfo == null) {
                            HeroData data = HeroData.GetHeroData(requiredHeroId);
                            if (data == null) {
                                // With no hero config, the hero lock is skipped and the level
                                // result stands.
                                continue;
                            }
                            mapInfo.m_bLock = true;
                            mapInfo.LockReason = GameBase.Language.Language.GetLanguageById(
                                10171006, data.NameWithColor);
                        }
                        else {
                            byte strengthenLv = activityData.GetRequiredHeroStrengthenLv(activityData.GetMapIdx(mapInfo.data.mapID));
                            // Locks only when the required level exceeds the current one: required
                            // 3 with StrengthenLevel 2 locks, while 3 with 3 stays open.
                            if (strengthenLv > heroInfo.StrengthenLevel) {
                                mapInfo.m_bLock = true;
                                mapInfo.LockReason = GameBase.Language.Language.GetLanguageById(10171005, heroInfo.data.NameWithColor, strengthenLv);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region logic method
        /// <summary>
        /// Is the challenge info, then return true
        /// </summary>
        public bool IsChallengeInfo {
            get {
                // Festivity ids of 50 and above count as challenge activities.
                return data.festivityID >= 50;
            }
        }
        #endregion
    }
}
