/*
 * Keeps the client's record of which awakening templates are done. herosAwakeDic maps each id to
 * awakened or not, and awakeHeroList lists not-yet-awakened ids first, then awakened ones. Init
 * rebuilds this from the table and the server's awakened list. SetHeroAwarkInfo marks one id after
 * a successful reply, rebuilds the ordered list and raises setAwakeHeroHandler. Awake keeps one
 * instance and creates the collections, so Init must run after it.
 */
using System;
using System.Collections.Generic;
using Zenlavio.UI;
using GameBase.Protocol;
using UnityEngine;

namespace Zenlavio.HeroAwake.Model
{
    public class HeroAwakeProxy : MonoBehaviour
    {
        public delegate void SetAwakeHeroHandler(uint heroID);
        public static HeroAwakeProxy instance;
        public SetAwakeHeroHandler setAwakeHeroHandler;

        public Dictionary<uint, bool> herosAwakeDic;
        uint currHeroID;
        public List<uint> awakeHeroList;
        List<uint> awakedHeroList;
        List<uint> unAwakeHeroList;
        void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("HeroAwakeProxy must be singleton");
            }

            instance = this;
            herosAwakeDic = new Dictionary<uint, bool>();
            awakeHeroList = new List<uint>();
            awakedHeroList = new List<uint>();
            unAwakeHeroList = new List<uint>();
        }

        /// <summary>
        /// Unawakened ids follow the table dictionary's enumeration order, and awakened ids follow
        /// awakedList's order. Table ids 1, 2, 3 with awakedList [3, 1] give herosAwakeDic {1:
        /// true, 2: false, 3: true} and awakeHeroList [2, 3, 1]. A non-null awakedList is kept by
        /// reference, so later additions also land in the caller's list.
        /// </summary>
        public void Init(List<uint> awakedList)
        {
            herosAwakeDic.Clear();
            unAwakeHeroList.Clear();
            awakeHeroList.Clear();
            awakedHeroList = awakedList ?? new List<uint>();
            foreach (var item in HeroAwakeData.GetHeroAwakeDataDic())
            {
                if (awakedList == null)
                {
                    herosAwakeDic.Add(item.Value.id, false);
                    // unAwakeHeroList and awakeHeroList are cleared at the start of Init and
                    // rebuilt here.
                    unAwakeHeroList.Add(item.Value.id);
                }
                else
                {
                    if (awakedList.Contains(item.Value.id))
                    {
                        herosAwakeDic.Add(item.Value.id, true);
                    }
                    else
                    {
                        herosAwakeDic.Add(item.Value.id, false);
                        unAwakeHeroList.Add(item.Value.id);
                    }
                }
            }
            awakeHeroList.AddRange(unAwakeHeroList);
            awakeHeroList.AddRange(awakedHeroList);
        }

        /// <summary>
        /// Also accepts ids missing from the table, adding them as awakened. Starting from [2, 3,
        /// 1], awakening 2 gives [3, 1, 2]. awakeHeroList is replaced with a new list, so a
        /// reference taken earlier keeps the old order.
        /// </summary>
        public void SetHeroAwarkInfo(uint templateId)
        {
            if (herosAwakeDic.ContainsKey(templateId))
            {
                herosAwakeDic[templateId] = true;
            }
            else
            {
                herosAwakeDic.Add(templateId, true);
            }

            if (unAwakeHeroList.Contains(templateId))
            {
                unAwakeHeroList.Remove(templateId);
            }
            if (!awakedHeroList.Contains(templateId))
            {
                awakedHeroList.Add(templateId);
            }
            awakeHeroList = new List<uint>();
            awakeHeroList.AddRange(unAwakeHeroList);
            awakeHeroList.AddRange(awakedHeroList);
            // Listeners run only after the dictionary and lists are updated, so they can read the
            // new state.
            if (setAwakeHeroHandler != null)
            {
                setAwakeHeroHandler.Invoke(templateId);
            }
        }

    }
}
