/*
 * Binds one leaderboard entry to a row and opens detail tips when the row is tapped. SetData
 * switches labels, portrait, stars, equipment badges and top-three effects according to the rank
 * type. Tapping another player's row either asks FriendController for their profile or, through
 * ClickShowTips, sends a RankController request for their lineup, hero or weapon. Every live row
 * subscribes to the three RankProxy tip delegates between Start and OnDestroy, so each callback
 * reaches all rows. Only the row whose m_show flag is set opens the TipsView, and the static
 * s_shownRow keeps that flag on at most one row at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Tips.View;
using Zenlavio.Rank.Model;
using Zenlavio.Rank.Controller;
using Zenlavio.Friend.Controller;
using Zenlavio.Game;

namespace Zenlavio.Rank.View
{
    public class RankTemplate2 : RankTemplateInterface
    { 
        public UISprite m_vipSprite;
        public UISprite m_photoSprite;
        public UILabel m_lvLabel;
        public UILabel m_lvHeroLabel;
        public UILabel m_nameLabel;
        public UILabel m_guildLabel;
        public UILabel m_rankLabel;
        public UISprite m_rankSprite;
        public UILabel m_contentLabel;

        public UISprite m_starSprite;
        public List<UISprite> m_starSpriteList;
        public GameObject m_button;
        public GameObject m_equipObject;
        public UILabel m_strengthLabel;
        public UISprite m_refineSprite;
        public UILabel m_refineLabel;

        private ClientRank m_cr;
        private ERankType m_type;
        /// <summary>
        /// True only on the row whose details were last requested; the tip handlers ignore delegate
        /// calls on every other row.
        /// </summary>
        private bool m_show = false;
        /// <summary>
        /// Shared across all rows: the row currently flagged to show a tip, so a new request can
        /// clear the old row's flag.
        /// </summary>
        private static RankTemplate2 s_shownRow;
        /// <summary>
        /// Taken from m_equipObject when a weapon entry is bound. It receives the strengthen and
        /// refine badges only when both are visible.
        /// </summary>
        private EquipNewEffectManager effectManager;

        /// <summary>
        /// Top-three highlight effects indexed by rank minus one, so at least three entries are
        /// needed.
        /// </summary>
        public List<Transform> effectList;

        void Start ()
        {
            // Subscribed here and removed in OnDestroy so destroyed rows stop receiving tip
            // callbacks.
            RankProxy.instance.showFileHeroDelegate += ShowFiveHeroTip;
            RankProxy.instance.showHeroDelegate += ShowHeroTip;
            RankProxy.instance.showWeaponDelegate += ShowWeaponTip;
        }

        void OnDestroy()
        {
            RankProxy.instance.showFileHeroDelegate -= ShowFiveHeroTip;
            RankProxy.instance.showHeroDelegate -= ShowHeroTip;
            RankProxy.instance.showWeaponDelegate -= ShowWeaponTip;
        }

        public override void SetData(ClientRank cr, ERankType type)
        {
            // Cleared so a row rebound to new data does not open a tip for a request made under
            // its previous entry.
            m_show = false;
            m_cr = cr;
            m_type = type; 
            m_nameLabel.text = cr.playerName;
            // An empty guild name is replaced by a localized fallback before being formatted into
            // the guild label.
            string strGuild = cr.playerGuild == string.Empty ? Language.GetLanguageById(10161015) : cr.playerGuild;
            m_guildLabel.text = Language.GetLanguageById(10161017, strGuild);
            m_lvLabel.text = cr.playerLev.ToString();
            m_lvHeroLabel.text = cr.playerLev.ToString();
            // The plain level label is hidden for hero and weapon entries. Hero entries use
            // m_lvHeroLabel, whose text is replaced with the hero's own value further down.
            m_lvLabel.gameObject.SetActive( type != ERankType.ERankType_Hero && type != ERankType.ERankType_Weapon);
            m_lvHeroLabel.gameObject.SetActive(type == ERankType.ERankType_Hero);
            // The VIP badge needs both a positive VIP level and the global ShowVip switch.
            m_vipSprite.gameObject.SetActive(cr.vipLev > 0 && GameProxy.instance.ShowVip());
            // Ranks 1 to 3 use a medal sprite, and any other rank, including 0, uses the text
            // label; the two conditions are exact opposites.
            m_rankSprite.gameObject.SetActive(cr.rank > 0 && cr.rank <= 3);
            m_rankLabel.gameObject.SetActive(!(cr.rank > 0 && cr.rank <= 3));
            m_starSprite.gameObject.SetActive(type == ERankType.ERankType_CopyStars);
            // All stars are hidden first; only hero entries turn some back on.
            for (int i = 0, cnt = m_starSpriteList.Count; i < cnt; i++)
            {
                m_starSpriteList[i].gameObject.SetActive(false);
            }
            m_equipObject.gameObject.SetActive(type == ERankType.ERankType_Weapon);

            // 显示图片和星星
            if (type == ERankType.ERankType_Weapon)
            {
                EquipNewData data = EquipNewData.GetEquipNewData(cr.templateId);
                m_photoSprite.spriteName = data.icon;
                m_photoSprite.atlas = UIMgr.instance.GetAtlas(data.atlas);
                EquipNewEffect refineDisplay = m_refineSprite.gameObject.GetComponent<EquipNewEffect>();
                refineDisplay.isOpen = false;
                EquipNewEffect strengDisplay = m_strengthLabel.gameObject.GetComponent<EquipNewEffect>();
                strengDisplay.isOpen = false;

                effectManager = m_equipObject.GetComponent<EquipNewEffectManager>();

                // instanceValue packs both levels in decimal. The lowest three digits are the
                // strengthen level and the rest is the refine level, so 5012 gives strengthen 12
                // and refine 5.
                uint strenght = cr.instanceValue % 1000;
                uint refine = (cr.instanceValue / 1000);

                if (strenght == 0)
                {
                    strengDisplay.isOpen = false;
                    m_strengthLabel.gameObject.SetActive(false);
                } else
                {
                    strengDisplay.isOpen = true;
                    m_strengthLabel.gameObject.SetActive(true);
                    m_strengthLabel.text = Language.GetLanguageById(10410010, strenght);
                }
                if (refine == 0)
                {
                    refineDisplay.isOpen = false;
                    m_refineSprite.gameObject.SetActive(false);
                } else
                {
                    refineDisplay.isOpen = true;
                    m_refineSprite.gameObject.SetActive(true);
                    m_refineLabel.text = refine.ToString();
                }
                // The effect manager is given the badges only when both are shown; with just one
                // showing, nothing is added to it.
                if (refineDisplay.isOpen && strengDisplay.isOpen)
                {
                    effectManager.AddItem(strengDisplay);
                    effectManager.AddItem(refineDisplay);
                }
            
            } else if (type == ERankType.ERankType_Hero)
            {
                HeroData hd = HeroData.GetHeroData(cr.templateId);
                m_photoSprite.spriteName = hd.iconName;
                m_photoSprite.atlas = UIMgr.instance.GetAtlas(hd.iconAtlas100);

                // Turns on baseStar stars, so m_starSpriteList must hold at least that many
                // entries.
                for (int i = 0, cnt = (int)hd.baseStar; i < cnt; i++)
                {
                    m_starSpriteList[i].gameObject.SetActive(true);
                }
                
                m_lvHeroLabel.text = cr.instanceValue.ToString();

            } else
            {
                // Entries that are neither hero nor weapon show the player's portrait from the
                // photo value.
                UIUtil.SetHeroPhoto(m_photoSprite, cr.photo);
            }

            // 显示排名特效
            for (int i = 0, cnt = effectList.Count; i < cnt; i++)
            {
                effectList[i].gameObject.SetActive(false);
            }
            if (cr.rank > 0 && cr.rank <= 3)
            {
                // The medal sprite name is built from the rank, so rank 2 gives
                // paihangbang_no2_icon and enables effectList[1].
                m_rankSprite.spriteName = "paihangbang_no" + cr.rank + "_icon";
                effectList[(int)cr.rank - 1].gameObject.SetActive(true);
            } else
            {
                m_rankLabel.text = Language.GetLanguageById(14200050, cr.rank);
            }
            int index = RankView.GetIndex(type);
            // The text id is offset by the tab index from RankView, so index 1 uses 14200030 and
            // index 3 uses 14200032. The value is formatted with ParseResCount after widening to
            // long.
            m_contentLabel.text = Language.GetLanguageById((uint)(14200030 + index - 1), UIUtil.ParseResCount((long)cr.value));
            // The five-hero effect value uses a smaller font of 28; every other type uses 32.
            if (type == ERankType.ERankType_FiveHeroEffect)
            {
                m_contentLabel.fontSize = 28;
            } else
            {
                m_contentLabel.fontSize = 32;
            }
        }

        /// <summary>
        /// All three delegate handlers share the same gate: they open TipsView anchored at this
        /// row's portrait only when this row made the request.
        /// </summary>
        private void ShowFiveHeroTip(ClientArenaOpponent cao)
        {
            if (m_show)
            {
                TipsView tv = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                tv.SetTips(cao, m_photoSprite.transform, Vector3.one);
            }
        }

        private void ShowHeroTip(HeroInfo hero)
        {
            if (m_show)
            {
                TipsView tv = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                tv.SetTips(hero, m_photoSprite.transform);
            }
        }

        private void ShowWeaponTip(EquipNewData equip)
        {
            if (m_show)
            {
                TipsView tv = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                tv.SetTips(equip, m_photoSprite.transform);
            }
        }

        /// <summary>
        /// btnPlay is not read. Clicking one's own row does nothing. With show true, any other
        /// flagged row is cleared and this row becomes s_shownRow before the request goes out.
        /// </summary>
        public void ClickShowTips(GameObject btnPlay, bool show)
        {
            if (m_cr.charid == GameProxy.instance.PlayerInfo.charId)
            {
                // 玩家本身不显示对话框
                return;
            }

            if (show && s_shownRow != null && s_shownRow != this)
            {
                s_shownRow.m_show = false;
            }
            m_show = show;
            if (show)
            {
                s_shownRow = this;
            }

            // 请求玩家阵容信息
            if (m_type == ERankType.ERankType_FiveHeroEffect)
            {
                // Each of these three types sends its own request keyed by the player's charid;
                // any other type sends nothing here and only updates the flags.
                RankController.instance.RequestRankFiveHero(m_cr.charid, ChangeFormationType.ChangeFormationType_Invalid);
            } else if (m_type == ERankType.ERankType_Hero)
            {
                RankController.instance.RequestRankHero(m_cr.charid, m_cr.templateId);
            } else if (m_type == ERankType.ERankType_Weapon)
            {
                RankController.instance.RequestRankWeapon(m_cr.charid, m_cr.instanceId);
            }

            if (!show)
            {
                // Hiding goes through UIMgr.Open to get the TipsView instance and then closes its
                // tips.
                TipsView tv = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
                tv.CloseTips();
            }
        }

        public void PressButton()
        {
          
            
        }

        public void ReleaseButton()
        {
            // The player's own row is skipped, as in ClickShowTips.
            if (m_cr.charid == GameProxy.instance.PlayerInfo.charId)
            {
                // 玩家本身不显示对话框
                return;
            }
            // These types open the player's profile through FriendController. Any other type, such
            // as hero or weapon, goes to ClickShowTips with show set to true.
            if (m_type == ERankType.ERankType_PlayerLevel || m_type == ERankType.ERankType_FiveHeroEffect || m_type == ERankType.ERankType_AllHeroEffect
                || m_type == ERankType.ERankType_CopyStars || m_type == ERankType.ERankType_Crusade)
            {
                FriendController.instance.RequestTargetUserInfo(m_cr.charid, EFriendLookType.LookInfo);
            } else
            {
                ClickShowTips(null, true);
            }
        }



    }
}
