/*
 * Static helpers for choosing what the recycle screen may offer, reading live state from the item,
 * game and guild proxies. One checks whether any blue or green recruit token is held. Two filter a
 * hero list: one keeps heroes free of every formation and patrol, the other keeps heroes with any
 * growth to reset. Both hero filters skip the main hero and keep the input order.
 */
using UnityEngine;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Protocol;
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.Equip.Model;
using Zenlavio.Hero.View;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.Recycle
{
    public static class RecycleUtil
    {
        public static bool CheckRecycleReminder()
        {
            // Non-token items are skipped; the first token of a matching quality returns true, and
            // an empty inventory returns false.
            List<ItemInfo> itemList = ItemProxy.instance.GetItemInfoList();
            for (int i = 0, len = itemList.Count; i < len; i++)
            {
                if (itemList[i].data.itemType != EItemType.RecruitToken)
                {
                    continue;
                }
                //蓝绿品质才提示
                if (itemList[i].data.quality == EQuality.Blue || itemList[i].data.quality == EQuality.Green)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取非斗志，防守，迷宫，竞技场的英雄的id
        /// </summary>
        public static List<HeroInfo> GetTargetHeroInfoList(List<HeroInfo> heroList)
        {
            List<HeroInfo> resultList = new List<HeroInfo>();
            uint id;
            // A hero is dropped as soon as it appears in a main or support formation of maze,
            // Arena, Expedition or Guard, is the main hero, or is on guild patrol; the formations
            // are looked up again for each hero.
            for (int i = 0, len = heroList.Count; i < len; i++)
            {
                id = heroList[i].data.id;
                if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetFormation(ESortieHeroType.Arena).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetFormation(ESortieHeroType.Expedition).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetFormation(ESortieHeroType.Guard).Contains(id))
                {
                    continue;
                }

                if (GameProxy.instance.GetSupportFormation(ESortieHeroType.maze).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetSupportFormation(ESortieHeroType.Arena).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetSupportFormation(ESortieHeroType.Expedition).Contains(id))
                {
                    continue;
                }
                if (GameProxy.instance.GetSupportFormation(ESortieHeroType.Guard).Contains(id))
                {
                    continue;
                }

                //添加主角的判断，使得主角无法在回收界面被回收
                if (GameUtil.IsMainHeroId(id))
                {
                    continue;
                }

                if (Guild.Model.GuildProxy.instance.HeroIsPatroling(id))
                {
                    continue;
                }

                resultList.Add(heroList[i]);
            }
            return resultList;
        }

        /// <summary>
        /// 获取所以可以洗练的英雄列表
        /// </summary>
        /// <returns>The rebirth hero info list.</returns>
        /// <param name="heroList">Hero list.</param>
        public static List<HeroInfo> GetRebirthHeroInfoList(List<HeroInfo> heroList)
        {
            List<HeroInfo> resultList = new List<HeroInfo>();
            for (int i = 0, len = heroList.Count; i < len; i++)
            {
                // 判断是否有强化、武将等级是否大于1、是否有装备能够强化或者是否有翅膀等级
                if (heroList[i].StrengthenLevel > 0 || heroList[i].level > 1 || IsStrengthenEquip(heroList[i]) || heroList[i].WingLv > 0)
                {
                    //添加主角的判断，使得主角无法在回收界面被回收
                    if (heroList[i].data.id != GameUtil.GetMainHeroId(EGender.Male) && heroList[i].data.id != GameUtil.GetMainHeroId(EGender.Female))
                    {
                        resultList.Add(heroList[i]);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// True when any equipment entry's data has a non-empty _allUpCost array; a null or empty
        /// equipment list gives false.
        /// </summary>
        public static bool IsStrengthenEquip(HeroInfo hi)
        {
            if (hi.equip != null && hi.equip.Count != 0)
            {
                for (int i = 0, len = hi.equip.Count; i < len; i++)
                {
                    if (hi.equip[i].data._allUpCost != null && hi.equip[i].data._allUpCost.Length >0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


    }
}
