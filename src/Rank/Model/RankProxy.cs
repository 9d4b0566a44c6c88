/*
 * Holds the client's ranking cache and passes detail replies on to views. RankController stores
 * each received list here by rank type and reads it back before asking the server again. It also
 * calls the three Show methods, which hand the data to whichever views have subscribed to the
 * matching delegate.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Arena.Controller;
using Zenlavio.Arena.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using UnityEngine;

namespace Zenlavio.Rank.Model
{
    public class RankProxy : MonoBehaviour
    {
        public static RankProxy instance;
        void Awake()
        {
            if (null != instance)
            {
                throw new Exception("RankProxy must be singleton");
            }
            else
            {
                instance = this;
            }
        }

        /// <summary>
        /// Holds one entry per rank type; the stored list is the same object RankController passed
        /// in.
        /// </summary>
        private Dictionary<ERankType, List<ClientRankList>> m_rankListDict = new Dictionary<ERankType, List<ClientRankList>>();
        public delegate void ShowFiveHeroDelegate(ClientArenaOpponent cao);
        public ShowFiveHeroDelegate showFileHeroDelegate = null;

        public delegate void ShowWeaponDelegate(EquipNewData equip);
        public ShowWeaponDelegate showWeaponDelegate = null;

        public delegate void ShowHeroDelegate(HeroInfo hero);
        public ShowHeroDelegate showHeroDelegate = null;

        /// <summary>
        /// With no subscriber the call does nothing; ShowWeaponTip and ShowHeroTip behave the same
        /// way.
        /// </summary>
        public void ShowFiveHeroTip(ClientArenaOpponent cao)
        {
            if (showFileHeroDelegate != null)
            {
                showFileHeroDelegate(cao);
            }
        }

        public void ShowWeaponTip(EquipNewData equip)
        {
            if (showWeaponDelegate != null)
            {
                showWeaponDelegate(equip);
            }
        }

        public void ShowHeroTip(HeroInfo hero)
        {
            if (showHeroDelegate != null)
            {
                showHeroDelegate(hero);
            }
        }

        /// <summary>
        /// Replaces any earlier list for the type, so the cache keeps only the latest reply per
        /// type.
        /// </summary>
        public void AddClientRankList(List<ClientRankList> list, ERankType type)
        {
            if (m_rankListDict.ContainsKey(type))
            {
                m_rankListDict.Remove(type);
            }
            m_rankListDict.Add(type, list);
        }

        /// <summary>
        /// Returns null for a type that was never cached, which RequestRankData treats as a miss.
        /// </summary>
        public List<ClientRankList> GetClientRankList(ERankType type)
        {
            if (m_rankListDict.ContainsKey(type))
            {
                return m_rankListDict[type];
            }
            return null;
        }
    }
}
