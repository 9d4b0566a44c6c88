/*
 * Keeps each hero's equipment list, keyed by hero guid, in step with HeroProxy. The add and remove
 * handlers are subscribed in Start and unsubscribed in OnDestroy, so heroes added or removed there
 * update the dictionary. SetEquipStrengthen applies a server reply by replacing one slot, writing
 * the list back to the hero, recomputing hero properties, then notifying setStrengthen listeners.
 */
using System;
using System.Collections.Generic;
using GameBase;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Equip.Model
{
    //<summary>
    //装备数据模型
    //<para access="public">负责处理从协议获取的装备相关数据</para>
    //</summary>
    public class EquipProxy : MonoBehaviour
    {
        ///<summary>
        ///装备数据模型单例
        ///</summary>
        ///<value>EquipProxy</value>
        public static EquipProxy instance;

        //英雄装备，以及价格信息
        private Dictionary<ulong, List<EquipInfo>> _heroEquipDic;
        public Dictionary<ulong, List<EquipInfo>> HeroEquipDic
        {
            get { return this._heroEquipDic; }
        }

        public delegate void SetStrengthen(ulong heroID, EquipInfo equip);
        public SetStrengthen setStrengthen;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("EquipProxy must be singleton");
            }
            instance = this;
            // The dictionary is created in Awake, so it exists before Start subscribes to hero
            // events.
            _heroEquipDic = new Dictionary<ulong, List<EquipInfo>>();
        }

        void Start()
        {
            HeroProxy.instance.addHeroHandler += AddHeroEquipDic;
            HeroProxy.instance.removeHeroHandler += RemoveHeroEquipDic;
        }

        private void AddHeroEquipDic(HeroInfo heroInfo)
        {
            // Re-adding a hero replaces its earlier list instead of throwing on the duplicate key.
            if (_heroEquipDic.ContainsKey(heroInfo.guid))
            {
                RemoveHeroEquipDic(heroInfo.guid);
            }

            // Stores the list object that heroInfo.equip refers to, so changes made through either
            // reference are seen by both.
            _heroEquipDic.Add(heroInfo.guid, heroInfo.equip);
        }

        private void RemoveHeroEquipDic(ulong guid)
        {
            if (_heroEquipDic.ContainsKey(guid))
                _heroEquipDic.Remove(guid);
        }

        void OnDestroy()
        {
            HeroProxy.instance.addHeroHandler -= AddHeroEquipDic;
            HeroProxy.instance.removeHeroHandler -= RemoveHeroEquipDic;
        }

        public bool SetEquipStrengthen(ulong heroID, uint equipIndex, HeroEquipInfo heroEquipInfo)
        {
            EquipInfo equip = null;
            // An unknown hero returns false and changes nothing.
            if (!_heroEquipDic.ContainsKey(heroID))
                return false;

            equip = new EquipInfo(heroEquipInfo);

            // equipIndex must be a valid index into the hero's list. An index outside the list
            // throws ArgumentOutOfRangeException.
            HeroEquipDic[heroID][(int)equipIndex] = equip;

            HeroInfo hero = HeroProxy.instance.GetHero(heroID);
            hero.equip = HeroEquipDic[heroID];
            // Runs after the slot is replaced and the list assigned, so the recomputed properties
            // include the new equipment.
            HeroProxy.instance.SetHeroPropertyData(hero.guid);

            // Listeners are called only after the model and hero properties are updated.
            if (setStrengthen != null) setStrengthen(heroID, equip);
            return true;
        }
    }
}
