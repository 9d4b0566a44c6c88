/*
 * Fills one row of the arena ranking. SetData writes the player's name, guild, level, VIP badge,
 * photo and place, plus up to three reward icons taken from RankRewardData for that place.
 * Pressing or releasing the row asks FriendController for that player's info, unless the row
 * belongs to the local player. The row subscribes to RankProxy's five-hero delegate in Start and
 * removes it in OnDestroy. It opens a tip from that delegate only while m_show is true.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Protocol;
using Zenlavio.Util;
using GameBase;
using Zenlavio.Game.Model;
using Zenlavio.Rank.Model;
using Zenlavio.Friend.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Arena.Model;
using Zenlavio.Tips.View;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.UI.Component;

namespace Zenlavio.Rank.View
{
    using Language = GameBase.Language.Language;

    public class RankArenaTemplate : MonoBehaviour
    {
        public UISprite m_vipSprite;
        public UISprite m_photoSprite;
        public UILabel m_lvLabel;
        public UILabel m_nameLabel;
        public UILabel m_guildLabel;
        public UILabel m_rankLabel;
        public UISprite m_rankSprite;
        public List<UILabel> m_listLabel;
        public UISprite[] spriteReward;
        public UILabel[] labelReward;
        /// <summary>
        /// Gates ShowFiveHeroTip; SetData resets it to false.
        /// </summary>
        private bool m_show = false;
        private ClientRank m_cr;

        void Start()
        {
            RankProxy.instance.showFileHeroDelegate += new RankProxy.ShowFiveHeroDelegate(ShowFiveHeroTip);
        }

        void OnDestroy()
        {
            RankProxy.instance.showFileHeroDelegate -= new RankProxy.ShowFiveHeroDelegate(ShowFiveHeroTip);
        }

        public void SetData(ClientRank cr, ERankType type)
        {
            m_cr = cr;
            m_show = false;
            m_nameLabel.text = cr.playerName;

            // An empty guild name is replaced by text 10161015 before being placed into text
            // 10161017.
            string guild = (cr.playerGuild == string.Empty) ? Language.GetLanguageById(10161015) : cr.playerGuild;
            m_guildLabel.text = Language.GetLanguageById(10161017, new object[] { guild });
            m_lvLabel.text = cr.playerLev.ToString();
            m_vipSprite.gameObject.SetActive(cr.vipLev > 0 && GameProxy.instance.ShowVip());
            // Places 1-3 show a badge sprite, others, place 0 included, a numbered label.
            m_rankSprite.gameObject.SetActive(cr.rank > 0 && cr.rank <= 3);
            m_rankLabel.gameObject.SetActive(!(cr.rank > 0 && cr.rank <= 3));
            UIUtil.SetHeroPhoto(m_photoSprite, cr.photo);
            if (cr.rank > 0 && cr.rank <= 3)
            {
                // Badge sprites are named by place; for example, rank 2 uses paihangbang_no2_icon.
                m_rankSprite.spriteName = "paihangbang_no" + cr.rank + "_icon";
            }
            else
            {
                m_rankLabel.text = Language.GetLanguageById(14200050u, new object[] { cr.rank });
            }

            RankRewardData data = null;
            // Place 0 takes the reward data stored under the last key. Any other place is looked
            // up by rank through GetRankRewardDataEX.
            if (cr.rank == 0)
                data = RankRewardData.GetRankRewardData(RankRewardData.GetRankRewardLastKey());
            else
                data = RankRewardData.GetRankRewardDataEX(cr.rank);
            GameResData[] res = data.RewardRes;
            // 最多显示三个    
            if (res != null)
            {
                // All three slots are hidden first, so a reused row drops rewards left from
                // earlier data. Then at most three are shown: five rewards show only the first
                // three, and two rewards leave the third slot hidden.
                for (int i = 0; i < 3; i++)
                {
                    labelReward[i].gameObject.SetActive(false);
                    spriteReward[i].gameObject.SetActive(false);
                }
                for (int i = 0, count = res.Length; i < count && i < 3; i++)
                {
                    labelReward[i].text = res[i].count.ToString();
                    // Base-resource rewards use a named icon. Other reward types turn off the
                    // sprite's own rendering and draw a GameResBigView at scale 26 under it.
                    if (res[i].eGameResType == EGameResType.RES)
                    {
                        spriteReward[i].spriteName = GameResUtil.GetBaseResIcon(res[i].subId, false);
                    }
                    else
                    {
                        spriteReward[i].GetComponent<UISprite>().enabled = false;
                        GameResBigView view = GameResUtil.GetBaseResBigView(spriteReward[i].transform, true);
                        view.Scale = 26;
                        view.GameResData = res[i];
                    }
                    labelReward[i].gameObject.SetActive(true);
                    spriteReward[i].gameObject.SetActive(true);
                }
            }
            else
            {
                MDebug.LogError("res data is null");
            }
        }

        private void ShowFiveHeroTip(ClientArenaOpponent cao)
        {
            if (m_show)
            {
                TipsView tips = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                tips.SetTips(cao, m_photoSprite.transform, Vector3.one);
            }
        }

        public void ClickShowTips(GameObject btnPlay, bool show)
        {
            // A row belonging to the local player sends nothing.
            if (m_cr.charid != GameProxy.instance.PlayerInfo.charId)
            {
                FriendController.instance.RequestTargetUserInfo(m_cr.charid, EFriendLookType.LookInfo);
            }
        }

        public void PressButton()
        {
            // Both press and release go through ClickShowTips, so each one sends a request when
            // the row belongs to another player.
            ClickShowTips(null, true);
        }

        public void ReleaseButton()
        {
            ClickShowTips(null, false);
        }
    }
}
