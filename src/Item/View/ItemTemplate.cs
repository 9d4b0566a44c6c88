/*
 * One reward cell in the item bag's reveal sequence, with cells chained through their TweenScale
 * animations. SetData turns an sReward into icon data and caches the matching equip, hero or item
 * config for the getters. MyStart plays cell 0 with a sound and hooks OnFinished. When a cell's
 * tween ends, it either asks ItemBagView to show a hero model (for hero rewards and for recruit
 * tokens that have a combine target) or hands over to the next cell through SetTweenEvent. When no
 * next cell exists, ItemBagView.ShowBtn is called instead.
 */
using System;
using UnityEngine;
using Zenlavio.Hero.View;
using Zenlavio.UI;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Mgr;
using Zenlavio.Util;
using Zenlavio.UI.Component;
using Zenlavio.EquipNew.Model;

namespace Zenlavio.Item.View
{
    public class ItemTemplate : MonoBehaviour
    {
        private sReward _reward;
        public int param = 2;
        public int iIndex;
        public Transform iconResRoot;
        public UInt32 id;
        private ItemData _itemData;
        private HeroInfo _heroInfo;
        private EquipNewData _equipData;
        GameResBigView bigView;
        public TweenScale tweenScale;//Q版动画
        /// <summary>
        /// Set once this cell has handed over or reached the end, so later finish events of the
        /// same tween return early in OnFinished.
        /// </summary>
        private bool _bIsFinish;

        public void MyStart()
        {
            _bIsFinish = false;
            // Only the first cell starts playing here; the others are started one after another
            // through SetTweenEvent.
            if (iIndex == 0)
            {
                tweenScale.enabled = true;
                GameData _temp = GameData.GetGameData();
                SoundMgr.PlayEff(gameObject, _temp.soundUIgacharesult);
            }

            // OnFinished is private and is reached by name through NGUI's EventDelegate, so the
            // string must match the method name.
            EventDelegate onfinish = new EventDelegate(this, "OnFinished");
            tweenScale.onFinished.Add(onfinish);
        }

        public void SetData(sReward reward)
        {
            _reward = reward;
            GameResData data = new GameResData();
            data.subId = reward.id;
            data.eGameResType = reward.eReward;
            data.count = reward.count;
            // Display flags are set only when the icon view is first created under iconResRoot;
            // refills keep those flags.
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(iconResRoot);
                bigView.isShowName = true;
                bigView.isShowCount = true;
                bigView.isShowTip = true;
                bigView.isEnabledCollider = true;
            }
            bigView.GameResData = data;

            // For equip rewards, the equip config is looked up by the reward id and kept for
            // GetEquipData.
            if (reward.eReward == EGameResType.EQUIP)
            {
                EquipNewData equipNewData = EquipNewData.GetEquipNewData(reward.id);
                _equipData = equipNewData;
            }

            // A new hero gets a fresh HeroInfo. Otherwise an id that matches a hero config is
            // swapped for that hero's heroSoulID before the item lookup, so the item data
            // describes the soul item.
            if (reward.bNewHero == true)
            {
                HeroInfo heroInfo = new HeroInfo(reward.id);
                _heroInfo = heroInfo;
            }
            else
            {
                HeroData tempHeroData = HeroData.GetHeroData(reward.id);
                if (tempHeroData != null)
                {//转化为魂玉
                    reward.id = tempHeroData.heroSoulID;
                }
                ItemData tempItemdata = ItemData.GetItemData(reward.id);
                if (tempItemdata != null)
                {
                    _itemData = tempItemdata;
                }
            }
        }

        private void OnFinished(int p)
        {
            // Stops the handover from running twice once control has already moved on.
            if (_bIsFinish == true)
            {
                return;
            }
            //是招募或者抽取的礼包类型，需要变成英雄的
            if (_reward.eReward == EGameResType.HERO)
            {
                ItemBagView view = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                view.ShowModelInterface(_reward.id, iIndex, _reward.bNewHero, _reward);
            }
            else
            {
                ItemData itemData = ItemData.GetItemData(_reward.id);
                // Recruit tokens with at least one combine target show the model of the first
                // target's subId, with bNewHero passed as false, instead of chaining to the next
                // cell.
                if (itemData != null && itemData.itemType == EItemType.RecruitToken
                    && itemData._pointComItemIDArr != null && itemData._pointComItemIDArr.Length > 0)
                {//英雄代币
                    ItemBagView view = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                    view.ShowModelInterface(itemData._pointComItemIDArr[0].subId, iIndex, false, _reward);
                }
                else
                {
                    SetTweenEvent();
                }
            }
        }

        public void SetTweenEvent()
        {
            // The next cell is looked up in ItemBagView by index iIndex + 1; for cell 3 this is
            // cell 4.
            int tindex = iIndex + 1;
            ItemBagView view = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            ItemTemplate tempItem = view.GetDictTemplate(tindex);
            if (tempItem != null)
            {
                EventDelegate tweenStart = new EventDelegate(tempItem.tweenScale, "ResetToBeginning");
                EventDelegate tweenEnd = new EventDelegate(tempItem.tweenScale, "PlayForward");
                //播放完毕
                EventDelegate tweenFinish = new EventDelegate(tempItem, "OnFinished");
                // All three go onto this cell's finish list in this order: reset the next tween to
                // its start, play it forward, then call the next cell's OnFinished.
                tweenScale.onFinished.Add(tweenStart);
                tweenScale.onFinished.Add(tweenEnd);
                tweenScale.onFinished.Add(tweenFinish);
                // Enabling the next cell's tween goes together with its result sound on the next
                // cell's object.
                tempItem.tweenScale.enabled = true;

                GameData _temp = GameData.GetGameData();
                SoundMgr.PlayEff(tempItem.gameObject, _temp.soundUIgacharesult);
                _bIsFinish = true;
            }
            else
            {
                // No follower exists, so this is the last cell and ItemBagView shows its buttons.
                _bIsFinish = true;
                view.ShowBtn();
            }
        }

        public ItemData GetItemData()
        {
            return _itemData;
        }

        public HeroInfo GetHeroInfo()
        {
            return _heroInfo;
        }

        public EquipNewData GetEquipData()
        {
            return _equipData;
        }

        public sReward GetReward()
        {
            return _reward;
        }
    }
}
