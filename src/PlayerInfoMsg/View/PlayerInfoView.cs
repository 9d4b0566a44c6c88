/*
 * Shows the player's own profile panel. Start reads the current PlayerInfo and several proxies
 * once to fill every label, then clones the hidden row template nine times into the grid and
 * refreshes those rows every second through CountDown. After that, name, main-hero star and
 * base-resource events from GameProxy and HeroProxy keep the name, diamond and avatar fields
 * current, and every resource event also refreshes the rows. OnDestroy stops the timer and removes
 * the three handlers. The buttons either close the panel through its animation or open the name,
 * photo and setting views.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Util;
using GameBase;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.OfficialRank.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Setting.View;
using Zenlavio.Friend.Controller;
using Zenlavio.UI;

namespace Zenlavio.PlayerInfoMsg.View
{
    using Language = GameBase.Language.Language;

    public class PlayerInfoView : MonoBehaviour
    {
        public UISprite m_vipSprite;
        public UISprite m_photoSprite;
        public UILabel m_lvLabel;
        public UILabel m_lvPhotoLabel;
        public UILabel m_officialRankLabel;
        public UILabel m_nameLabel;
        public UILabel m_powerLabel;
        public UILabel m_guildLabel;
        public UILabel m_expLabel;
        public UILabel m_changePhotoLabel;
        public UILabel m_changeNameLabel;
        public UILabel m_confimLabel;
        public UILabel m_idLabel;
        public UILabel m_diamondLabel;
        public UILabel m_arenaCoinLabel;
        public UILabel m_crusadeCoinLabel;
        public UILabel m_worldBossCoinLabel;
        public UILabel m_guildCoinLabel;
        public UILabel m_frinedLabel;
        public UILabel m_energyLabel;
        public UILabel m_energyResumeLabel;
        public UILabel m_energyResumeAllLabel;
        public UILabel m_superEnergyLabel;
        public UILabel m_superEnergyResumeLabel;
        public UILabel m_superEnergyResumeAllLabel;
        public UIScrollView m_scrollView;
        public UIGrid m_grid;
        public GameObject m_template;

        public GameObject core;

        public UIButton m_btnSetting;

        public UISprite vipLevelUnit;
        public UISprite vipLevelDecade;
        /// <summary>
        /// Holds the nine rows made in Start, in index order. CountDown relies on position i
        /// holding the row built with index i.
        /// </summary>
        private List<GameObject> m_listObject = new List<GameObject>();

        public static string m_strPrefabPath = "ui/player_info/player_info_view";
        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            // The template is only the source for clones, so it is hidden and never shown itself.
            m_template.gameObject.SetActive(false);
            // OnDestroy undoes these three subscriptions. C# delegate removal matches on target
            // and method, so the new delegates built there remove these ones.
            GameProxy.instance.setPlayerNameHendler += new GameProxy.SetPlayerNameHendler(SetPlayerNameHandler);
            HeroProxy.instance.setStarLevelHandler += new HeroProxy.SetStarLevelHandler(SetStarLevelHandler);
            GameProxy.instance.setBaseResHandler += new GameProxy.SetBaseResHandler(SetBaseResHandler);

            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;

            m_nameLabel.text = playerInfo.ColorName;

            m_officialRankLabel.text = OfficialRankProxy.instance.GetCurrentOfficialRankName();

            m_lvLabel.text = Language.GetLanguageById(133900013u, new object[] { playerInfo.GetBaseRes(EBaseResType.Level) });
            m_lvPhotoLabel.text = playerInfo.GetBaseRes(EBaseResType.Level).ToString();
            // The VIP badge shows only for a nonzero VIP level, and it is hidden again below when
            // ShowVip returns false.
            m_vipSprite.gameObject.SetActive(playerInfo.GetBaseRes(EBaseResType.VipLevel) != 0);

            SetVIPLevelSprite(playerInfo.GetBaseRes(EBaseResType.VipLevel), vipLevelDecade, vipLevelUnit);


            long power = GameProxy.instance.PlayerInfo.PlayerEffect;

            m_powerLabel.text = Language.GetLanguageById(133900014u, new object[] { UIUtil.ParseResCount(power) });

            //当前等级需求经验
            uint max = 0;
            // The experience needed for the current level comes from PlayerExpData. If no value is
            // found, max stays 0 and an error is logged, but the label is still built. For
            // example, exp 1500 at a level needing 3000 gives the formatted exp text followed by
            // "/3000".
            uint level = playerInfo.GetBaseRes(EBaseResType.Level);
            var dataDic = PlayerExpData.GetPlayerExpDataDic();
            if (dataDic[level] != null)
            {
                max = dataDic[playerInfo.GetBaseRes(EBaseResType.Level)].playerExp;
            }
            if (max == 0)
            {
                MDebug.LogError("max should not equals 0,level=" + level);
            }
            m_expLabel.text = Language.GetLanguageById(133900016u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.Exp)) }) + "/" + max;
            m_changePhotoLabel.text = Language.GetLanguageById(133900017u);
            m_changeNameLabel.text = Language.GetLanguageById(133900018u);
            m_confimLabel.text = Language.GetLanguageById(133900019u);
            // When the player has no guild, text 133900027 is used in place of the guild name.
            m_guildLabel.text = Language.GetLanguageById(133900015u, new object[] { GuildProxy.instance.MyGuildInfo != null ? GuildProxy.instance.MyGuildInfo.name : Language.GetLanguageById(133900027u) });

            m_idLabel.text = Language.GetLanguageById(133900035u, new object[] { GameProxy.instance.PlayerInfo.charId.ToString() });
            m_diamondLabel.text = Language.GetLanguageById(13390001u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.Diamond)) });
            m_arenaCoinLabel.text = Language.GetLanguageById(13390002u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.CoinJingJi)) });
            m_crusadeCoinLabel.text = Language.GetLanguageById(13390003u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.CoinYuanZheng)) });
            m_worldBossCoinLabel.text = Language.GetLanguageById(13390004u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.BattleValue)) });
            m_guildCoinLabel.text = Language.GetLanguageById(13390005u, new object[] { GameProxy.instance.GetBaseRes(EBaseResType.CoinGuild) });
            m_frinedLabel.text = Language.GetLanguageById(13390006u, new object[] { FriendProxy.instance.FriendCount });
            // The first UILabel under the setting button, inactive ones included, is taken as its
            // caption.
            m_btnSetting.GetComponentsInChildren<UILabel>(true)[0].text = Language.GetLanguageById(10020017);
            if (GameProxy.instance.ShowVip() == false)
            {
                m_vipSprite.gameObject.SetActive(false);
            }

            // An avatar id of 0 leaves the photo sprite untouched; SetPhoto handles that case.
            uint photoId = playerInfo.GetBaseRes(EBaseResType.AvatarId);
            SetPhoto(photoId, m_photoSprite);
            Transform gridTrans = m_grid.transform;
            // 初始化
            for (uint i = 0; i < 9; i++)
            {
                m_listObject.Add(CreateItem(gridTrans, i));
            }
            // Reposition lays out the new grid children and ResetPosition moves the scroll view
            // back to its start, so both run only after all nine rows exist.
            m_grid.Reposition();
            m_scrollView.ResetPosition();
            // Runs CountDown immediately, then InvokeRepeating calls it by name every second until
            // OnDestroy cancels it.
            CountDown();
            InvokeRepeating("CountDown", 0, 1);
        }

        /// <summary>
        /// 根据VIP等级设置显示的十位和个位数字图片
        /// </summary>
        private void SetVIPLevelSprite(uint level, UISprite decadeSprite, UISprite unitSprite)
        {
            if (level < 0)
            {
                unitSprite.gameObject.SetActive(false);
                decadeSprite.gameObject.SetActive(false);
                return;
            }

            // Single-digit levels show only the decade sprite, carrying the level itself, and hide
            // the unit sprite. For example, level 7 shows icon 7 alone.
            if (level < 10)
            {
                unitSprite.gameObject.SetActive(false);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(level);
                return;
            }


            // Two-digit levels show both sprites. The decade sprite always gets icon 1 and the
            // unit sprite gets the last digit, so level 15 shows icons 1 and 5.
            if (level >= 10)
            {
                decadeSprite.gameObject.SetActive(true);
                unitSprite.gameObject.SetActive(true);
                decadeSprite.spriteName = UIUtil.GetBaseVipResIcon(1);
                unitSprite.spriteName = UIUtil.GetBaseVipResIcon(level % 10);
                return;
            }

        }

        void OnDestroy()
        {
            // Cancels the repeating CountDown started in Start, so it stops touching the rows.
            CancelInvoke("CountDown");
            GameProxy.instance.setPlayerNameHendler -= new GameProxy.SetPlayerNameHendler(SetPlayerNameHandler);
            HeroProxy.instance.setStarLevelHandler -= new HeroProxy.SetStarLevelHandler(SetStarLevelHandler);
            GameProxy.instance.setBaseResHandler -= new GameProxy.SetBaseResHandler(SetBaseResHandler);
        }

        /// <summary>
        /// Clones the hidden template, activates it and parents it under the grid. SetParent with
        /// worldPositionStays false keeps the zero position and unit scale as local values. The row
        /// then fills itself from index through PlayerInfoTemplate.SetData.
        /// </summary>
        private GameObject CreateItem(Transform trans, uint index)
        {
            GameObject obj = UnityEngine.Object.Instantiate(m_template.gameObject) as GameObject;
            obj.SetActive(true);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.SetParent(trans, false);
            PlayerInfoTemplate template = obj.GetComponent<PlayerInfoTemplate>();
            template.SetData(index);

            return obj;
        }

        /// <summary>
        /// Refreshes each row by calling SetData again with its own index. It assumes the nine rows
        /// from Start exist, and SetBaseResHandler also runs it.
        /// </summary>
        private void CountDown()
        {
            for (int i = 0; i < 9; i++)
            {
                m_listObject[i].GetComponent<PlayerInfoTemplate>().SetData((uint)i);
            }
        }

        private void SetPhoto(uint photoId, UISprite sprite)
        {
            // An id of 0 is logged as an error, and the sprite keeps whatever it showed before.
            if (photoId == 0)
            {
                MDebug.LogError("player photoid equals 0");
                return;
            }
            UIUtil.SetHeroPhoto(sprite, photoId);
        }

        private void SetPlayerNameHandler(string oldName, string newName)
        {
            m_nameLabel.text = GameProxy.instance.PlayerInfo.ColorName;
        }

        private void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel, HeroInfo oldHeroInfo)
        {
            // Star changes on other heroes are ignored. Only a change on the main hero triggers a
            // reread of ColorName.
            if (GameUtil.GetMainHeroId() != guid)
            {
                return;
            }
            m_nameLabel.text = GameProxy.instance.PlayerInfo.ColorName;
        }

        /// <summary>
        /// Only Diamond and AvatarId update a field directly, and the avatar uses newValue from the
        /// event. Every resource type, these included, then refreshes the nine rows.
        /// </summary>
        public void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            if (eBaseResType == EBaseResType.Diamond)
            {
                PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
                m_diamondLabel.text = Language.GetLanguageById(13390001u, new object[] { UIUtil.ParseResCount(playerInfo.GetBaseRes(EBaseResType.Diamond)) });
            }
            else if (eBaseResType == EBaseResType.AvatarId)
            {
                SetPhoto(newValue, m_photoSprite);
            }
            CountDown();
        }

        public void ClickClose()
        {
            // Passes RealClose by name along with the close animation. RealClose is the method
            // that asks UIMgr to close this prefab.
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }

        public void ClickChangeName()
        {
            UIMgr.instance.Open(ChangeNameView.m_strPrefabPath);
        }

        public void ClickChangePhoto()
        {
            UIMgr.instance.Open(ChangePhotoView.m_strPrefabPath);
        }

        public void ClickSetting()
        {
            // The setting view opens only when the Setting function is open; otherwise the click
            // does nothing.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Setting))
            {
                UIMgr.instance.Open<SettingView>(SettingView.m_strPrefabPath);
            }
        }
    }
}
