/*
 * Controls one card in a lottery result sequence: SetData shows the reward icon and an optional
 * rarity effect, and scale tweens reveal the cards one after another by iIndex. Only card 0 starts
 * its tween in MyStart. When a card's tween finishes, OnFinished either asks the lottery view to
 * show a model or hands on to the next card through SetTweenEvent. When there is no next card, the
 * lottery view's buttons are shown. _bIsFinish limits each card's finish handling to one pass per
 * MyStart.
 */
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Mgr;
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.UI;

namespace Zenlavio.Lottery.View
{
    public class LotteryTemplate : MonoBehaviour
    {
        public Transform iconResRoot;

        private GameResBigView bigView;

        public TweenScale tweenScale;

        public int iIndex = 0;

        public uint id = 0;

        private GameResDataForSorting _reward;

        private bool _displayNewHeroEffect;

        public EquipNewSuitEffect effect;

        public bool DisplayNewHero
        {
            get { return _displayNewHeroEffect; }
        }

        public List<byte> param;

        private bool _bIsFinish = false;

        public void MyStart()
        {
            _bIsFinish = false;
            // Card 0 starts the reveal and plays the result sound; later cards are enabled by the
            // previous card's SetTweenEvent.
            if (iIndex == 0)
            {
                tweenScale.enabled = true;
                GameData data = GameData.GetGameData();
                SoundMgr.PlayEff(this.gameObject, data.soundUIgacharesult);
            }

            EventDelegate ed = new EventDelegate(this, "OnFinished");
            this.tweenScale.onFinished.Add(ed);
        }

        private ItemData _itemData;
        private HeroInfo _heroInfo;
        private EquipNewData _equipData;

        public void SetData(sReward reward)
        {
            _displayNewHeroEffect = reward.bNewHero;
            _reward = new GameResDataForSorting(reward);

            GameResData data = new GameResData();
            data.subId = reward.id;
            data.eGameResType = reward.eReward;
            data.count = reward.count;

            // The icon view is built once and reused when the same card receives new data.
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(iconResRoot);
                bigView.isShowName = true;
                bigView.isShowCount = true;
                bigView.isShowTip = true;
                bigView.isEnabledCollider = true;
            }
            bigView.GameResData = data;

            // For a new hero, the rarity comes from that hero's base star; otherwise it comes from
            // the reward's own baseStar. _heroInfo is set only in this branch.
            if (_displayNewHeroEffect)
            {
                HeroInfo info = new HeroInfo(reward.id);
                _heroInfo = info;
                ShowRareItemEffect((byte)info.data.baseStar);
            }
            else
            {
                ShowRareItemEffect(_reward.baseStar);
            }
        }

        //显示稀有物品特效
        private void ShowRareItemEffect(byte quality)
        {
            // With no effect assigned, nothing happens. Otherwise the effect is hidden first and
            // shown only when quality is in param: with param {4, 5}, quality 5 shows it as
            // EQuality 5, while quality 3 leaves it hidden.
            if (this.effect != null)
            {
                this.effect.gameObject.SetActive(false);
                for (int i = 0, count = param.Count; i < count; i++)
                {
                    if (param[i] == quality)
                    {
                        this.effect.gameObject.SetActive(true);
                        this.effect.Show((EQuality)quality);
                        break;
                    }
                }
            }
        }

        //英雄卡片展示完毕，弹窗处理
        private void OnFinished(int p)
        {
            // Keeps the finish handling to one run, because it either opens a model or chains to
            // the next card.
            if (_bIsFinish) { return; }
            _bIsFinish = true;
            if (_reward.eGameResType == EGameResType.HERO)
            {
                UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").ShowModelInterface(_reward.subId, iIndex, _displayNewHeroEffect, _reward);
            }
            else
            {
                ItemData itemData = ItemData.GetItemData(_reward.subId);
                // A recruit token with linked items shows the model of its first linked entry,
                // marked as not new. Any other item, or a token with no links, moves straight on
                // to the next card.
                if (itemData != null && itemData.itemType == EItemType.RecruitToken && itemData._pointComItemIDArr != null && itemData._pointComItemIDArr.Length > 0)
                {
                    UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").ShowModelInterface(itemData._pointComItemIDArr[0].subId, iIndex, false, _reward);
                }
                else
                {
                    SetTweenEvent();
                }
            }
        }

        //下一个模型的Tween事件，如果没有找到那么返回给我重新显示「再来一次」按钮
        public void SetTweenEvent()
        {
            int nextIndex = iIndex + 1;
            LotteryTemplate template = UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").GetDictTemplate(nextIndex);
            // The next card is looked up by iIndex + 1 in the lottery view; a null result ends the
            // sequence.
            if (template != null)
            {
                EventDelegate tweenScaleReset = new EventDelegate(template.tweenScale, "ResetToBeginning");
                EventDelegate tweenScalePlayer = new EventDelegate(template.tweenScale, "PlayForward");
                EventDelegate ed = new EventDelegate(template, "OnFinished");
                // Resetting, replaying and finishing the next card are queued on this card's own
                // finish list, and the next card's tween is enabled right away.
                this.tweenScale.onFinished.Add(tweenScaleReset);
                this.tweenScale.onFinished.Add(tweenScalePlayer);
                this.tweenScale.onFinished.Add(ed);
                template.tweenScale.enabled = true;
                GameData data = GameData.GetGameData();
                SoundMgr.PlayEff(template.gameObject, data.soundUIgacharesult);
                _bIsFinish = true;
            }
            else
            {
                _bIsFinish = true;
                UIMgr.instance.Get<LotteryView>("ui/lottery/lottery_view").ShowBtn();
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

        public GameResDataForSorting GetReward()
        {
            return _reward;
        }
    }


}
