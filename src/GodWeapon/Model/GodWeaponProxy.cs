/*
 * Keeps the player's weapon levels as GodWeaponInfo objects, the summed base value and base
 * percent bonuses over them, and a red-dot flag for each site. InitGodWeaponLevels must run first.
 * It rebuilds all of this from the protocol list of id and level pairs and adds level-0 entries
 * for table weapons the player lacks. It then refreshes the flags and asks HeroProxy to recompute
 * hero properties. RefreshWeaponLevel keeps the totals current by adding only the change in
 * bonuses, and RefreshReminders recomputes the flags and notifies GodWeaponController.
 */
using System;
using System.Collections.Generic;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.GodWeapon.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Zenlavio.Util;

using UnityEngine;

namespace Zenlavio.GodWeapon.Model
{
    public class GodWeaponProxy : MonoBehaviour
    {
        public static GodWeaponProxy instance = null;

        #region prop getter

        private Dictionary<uint, GodWeaponInfo> m_dicWeaponInfos;

        /// <summary>
        /// Sum of base value bonuses over the weapons in the level list plus later level changes;
        /// the level-0 entries added for missing weapons are not counted.
        /// </summary>
        private PropertyData pdTotalBaseValue = new PropertyData();

        public PropertyData TotalPropBaseValue
        {
            get { return pdTotalBaseValue; }
        }

        private PropertyData pdTotalBasePercent = new PropertyData();

        public PropertyData TotalPropBasePercent
        {
            get { return pdTotalBasePercent; }
        }

        /// <summary>
        /// Red-dot flag per site; a key appears only once a weapon on that site can be upgraded,
        /// and a missing key counts as false.
        /// </summary>
        private Dictionary<byte, bool> m_dicTabReminderStat;

        #endregion

        /// <summary>
        /// A second instance throws, so instance keeps pointing at the first one created.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("GodWeaponProxy must be singleton");
            }

            instance = this;
        }

        public void InitGodWeaponLevels(List<ClientHandBook> list)
        {
            // All state is replaced, so calling this again discards earlier levels and totals
            // instead of adding to them.
            m_dicWeaponInfos = new Dictionary<uint, GodWeaponInfo>();
            m_dicTabReminderStat = new Dictionary<byte, bool>();
            pdTotalBaseValue = new PropertyData();
            pdTotalBasePercent = new PropertyData();

            for (int i = 0, count = list.Count; i < count; ++i)
            {
                ClientHandBook data = list[i];
                // val holds the level and is cast to byte.
                m_dicWeaponInfos[data.key] = new GodWeaponInfo(data.key, (byte)data.val);

                pdTotalBaseValue += m_dicWeaponInfos[data.key].PropBaseValue;
                pdTotalBasePercent += m_dicWeaponInfos[data.key].PropBasePercent;
            }

            Dictionary<uint, List<GodWeaponData>> allWeapons = GodWeaponData.GetAllWeapons();
            // Every list holds at least one row, so dataList[0] always exists; the level-0 infos
            // created here are not added to the totals.
            foreach (List<GodWeaponData> dataList in allWeapons.Values)
            {
                if (!m_dicWeaponInfos.ContainsKey(dataList[0].weaponID))
                {
                    m_dicWeaponInfos[dataList[0].weaponID] = new GodWeaponInfo(dataList[0].weaponID, 0);
                }
            }

            RefreshReminders();

            // Runs last, after the totals are rebuilt.
            HeroProxy.instance.SetAllHeroPropertyData();
        }

        /// <summary>
        /// Sums bonuses for any id and level list without touching this proxy's fields; both ref
        /// arguments are replaced with new objects.
        /// </summary>
        public void ReadTotalPropsByWeapons(List<ClientHandBook> list, ref PropertyData basePropData,
            ref PropertyData percentPropData)
        {
            basePropData = new PropertyData();
            percentPropData = new PropertyData();

            for (int i = 0, count = list.Count; i < count; ++i)
            {
                ClientHandBook data = list[i];
                GodWeaponInfo info = new GodWeaponInfo(data.key, (byte)data.val);
                basePropData = basePropData + info.PropBaseValue;
                percentPropData = percentPropData + info.PropBasePercent;
            }
        }

        public bool ShouldShowReminderBySite(byte site)
        {
            // A site never flagged has no key and reads as false.
            return m_dicTabReminderStat.ContainsKey(site) && m_dicTabReminderStat[site];
        }

        private bool IsTabUnlocked(byte belongToSite)
        {
            // Sites 1 to 4 each have their own function switch; any other site value counts as
            // unlocked.
            switch (belongToSite)
            {
                case 1:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab1, false))
                    {
                        return false;
                    }

                    break;

                case 2:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab2, false))
                    {
                        return false;
                    }

                    break;

                case 3:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab3, false))
                    {
                        return false;
                    }

                    break;

                case 4:
                    if (!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab4, false))
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        public List<GodWeaponInfo> GetWeaponInfoBySite(byte site)
        {
            List<GodWeaponInfo> results = new List<GodWeaponInfo>();

            if (m_dicWeaponInfos != null)
            {
                // Site 0 returns ids from every site.
                List<uint> weaponIds = GodWeaponData.GetWeaponIDsBySite(site);

                // The id list is null for a site with no weapons, and this loop then runs zero times.
                for (int i = 0, count = weaponIds != null ? weaponIds.Count : 0; i < count; ++i)
                {
                    uint weaponId = weaponIds[i];
                    // A table weapon missing from the dictionary gets a level-0 entry on demand,
                    // so the result covers every weapon of the site; the returned list is new on
                    // each call, but the infos in it are shared.
                    if (!m_dicWeaponInfos.ContainsKey(weaponId))
                    {
                        m_dicWeaponInfos[weaponId] = new GodWeaponInfo(weaponId, 0);
                    }

                    results.Add(m_dicWeaponInfos[weaponId]);
                }
            }

            return results;
        }

        public void RefreshWeaponLevel(uint weaponId, byte level)
        {
            GodWeaponInfo info;
            // Zero bonuses by default, so a weapon that was at level 0 adds its full new bonuses,
            // matching level-0 bonuses never being counted in the totals.
            PropertyData oldBaseValue = new PropertyData();
            PropertyData oldBasePercent = new PropertyData();
            if (m_dicWeaponInfos.ContainsKey(weaponId))
            {
                info = m_dicWeaponInfos[weaponId];

                if (info.Level > 0) // 神器已解锁
                {
                    // Captured before UpdateLevel swaps in the new row's values. Example: base
                    // value 10 at level 2 and 15 at level 3 add 5 to the total, and the floating
                    // text shows that same +5.
                    oldBaseValue = info.PropBaseValue;
                    oldBasePercent = info.PropBasePercent;
                }

                info.UpdateLevel(level);

                pdTotalBaseValue += (info.PropBaseValue - oldBaseValue);
                pdTotalBasePercent += (info.PropBasePercent - oldBasePercent);

                Alert.FlyWordsProperty(UIUtil.GetPropertyDataDescribe(info.PropBaseValue - oldBaseValue, info.PropBasePercent - oldBasePercent, true, false));
            }
            else
            {
                // A weapon not yet known is counted in full.
                info = new GodWeaponInfo(weaponId, level);
                m_dicWeaponInfos[weaponId] = info;

                pdTotalBaseValue += info.PropBaseValue;
                pdTotalBasePercent += info.PropBasePercent;

                Alert.FlyWordsProperty(UIUtil.GetPropertyDataDescribe(info.PropBaseValue, info.PropBasePercent, true, false));
            }

            Zenlavio.Mgr.SoundMgr.PlayEff(gameObject, "/effect/strengthup");
        }

        public GodWeaponInfo GetWeaponInfo(uint weaponId)
        {
            if (m_dicWeaponInfos.ContainsKey(weaponId))
            {
                return m_dicWeaponInfos[weaponId];
            }

            return null;
        }

        public void RefreshReminders()
        {
            if (m_dicTabReminderStat == null)
            {
                return;
            }
            // The keys are copied first because assigning to the dictionary while enumerating its
            // Keys would throw; sites are reset to false rather than removed.
            List<byte> keys = new List<byte>(m_dicTabReminderStat.Keys);
            for (int i = 0, count = keys.Count; i < count; ++i)
            {
                m_dicTabReminderStat[keys[i]] = false;
            }

            // m_dicWeaponInfos is created in InitGodWeaponLevels together with the flag
            // dictionary, so the null check above also covers it.
            foreach (GodWeaponInfo info in m_dicWeaponInfos.Values)
            {
                if (CanUpgradeGodWeapon(info))
                {
                    m_dicTabReminderStat[info.Site] = true;
                }
            }

            // Listeners are notified after every flag is final.
            if (GodWeaponController.instance.refreshReminderStatDelegate != null)
            {
                GodWeaponController.instance.refreshReminderStatDelegate();  
            }
        }

        private bool CanUpgradeGodWeapon(GodWeaponInfo info)
        {
            bool canUpgrade = false;

            // 当前可以进入从父级Tab，则计算
            byte tabBelongToSite = info.Site;
            // A weapon on a locked tab never lights its site.
            if (!IsTabUnlocked(tabBelongToSite))
            {
                canUpgrade = false;
            }
            // 如果父级Tab的红点未出
            else if (!m_dicTabReminderStat.ContainsKey(tabBelongToSite) || !m_dicTabReminderStat[tabBelongToSite])
            {
                // Once one weapon on a site is upgradable the site is already true, so later
                // weapons there skip the next-row lookup and return false, which leaves the flag
                // unchanged.
                GodWeaponData data = info.GetNextLevelData();

                // Needs a next level, plus enough of the first item cost and the first base cost, where present.
                canUpgrade = data != null
                             && (data.promoteItemCost == null || data.promoteItemCost.Length == 0 || GameResUtil.GetGameResCount(data.promoteItemCost[0], true) >= data.promoteItemCost[0].count)
                             && (data.promoteBaseCost == null || data.promoteBaseCost.Length == 0 || GameResUtil.GetGameResCount(data.promoteBaseCost[0], true) >= data.promoteBaseCost[0].count);
            }

            return canUpgrade;
        }

        public bool ShowMainReminder
        {
            get
            {
                // True if any site flag is set; with no flags it is false.
                foreach (bool stat in m_dicTabReminderStat.Values)
                {
                    if (stat)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
