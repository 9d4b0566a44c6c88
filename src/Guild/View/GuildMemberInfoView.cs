/*
 * Popup for one guild member. SetData stores a ClientGuildMember and fills in the photo, name,
 * power, arena rank, daily contribution and VIP digits. It then enables the action buttons allowed
 * by the viewer's own guild position. Each action click shows a confirm dialog, and the confirm
 * callback sends a member operation or a friend request with the member's charid. The panel closes
 * after a successful operation, on the friend reminder event, or when the viewer leaves the guild,
 * and a change in the viewer's position re-runs the button check.
 */
using UnityEngine;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Guild.Controller;
using System.Collections.Generic;
using Zenlavio.Guild.Model;
using Zenlavio.Friend.Controller;

namespace Zenlavio.Guild.View
{
    public class GuildMemberInfoView : BaseView
    {
        public const string PrefabPath = "ui/guild/guild_member_info_view";

        public UISprite headSprite;
        public UILabel nameLabel;
        public UILabel powerLabel;
        public UILabel arenaRankingLabel;
        public UILabel todayContributeLabel;
        public GameObject vipContent;
        public UISprite vipDecadeSprite;
        public UISprite vipUnitSprite;
        /// <summary>
        /// Captions and buttons are matched by index, and the caption ids run on from one base id,
        /// so the list order decides which text each button gets.
        /// </summary>
        public List<UILabel> lbBtns;
        public List<UIButton> btnList;

        private ClientGuildMember _info;

        protected override void InitFixedObjects()
        {
            for (int k = 0, l = lbBtns.Count; k < l; ++k)
            {
                // The k-th label gets id 14409914 + k; for example, the third label (k = 2) gets
                // 14409916.
                lbBtns[k].text = Language.GetLanguageById((uint)(14409914 + k));
            }
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.operateMemberSuccessHandler += OperatedMemberProcess;
            GuildController.instance.refreshMyPositionHandler += RefreshMyPosition;
            // The friend controller's social reminder event closes this panel through AddedFriend.
            FriendController.instance.setShowSocialReminderHandler += AddedFriend;
        }

        protected override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.operateMemberSuccessHandler -= OperatedMemberProcess;
            GuildController.instance.refreshMyPositionHandler -= RefreshMyPosition;
            FriendController.instance.setShowSocialReminderHandler -= AddedFriend;
        }

        internal void SetData(ClientGuildMember info)
        {
            _info = info;
            UIUtil.SetHeroPhoto(headSprite, info.photo);
            nameLabel.text = info.name;
            powerLabel.text = Language.GetLanguageById(14401107, info.effect);
            arenaRankingLabel.text = Language.GetLanguageById(14401113, info.arenarank);
            todayContributeLabel.text = Language.GetLanguageById(14401109, info.dailyDevote);

            // VIP digits are drawn only for a VIP level above 0; otherwise the whole VIP block is
            // hidden.
            if (info.vip > 0)
            {
                vipContent.SetActive(true);
                UIUtil.SetVIPLevelSprite(info.vip, vipDecadeSprite, vipUnitSprite);
            }
            else
            {
                vipContent.SetActive(false);
            }

            // Buttons are set after _info is stored, because the deputy case compares this
            // member's job with the viewer's.
            ShowButtonsByMyPosition();
        }

        private void ShowButtonsByMyPosition()
        {
            // Job values grow as rank falls: promotion moves a member to job - 1 and demotion to
            // job + 1, as ClickPromote and ClickDegrade show. A position matching none of the
            // cases leaves the buttons as they were.
            switch (GuildProxy.instance.MyGuildInfo.myPosition)
            {
                // A leader gets every button enabled, whatever the member's job.
                case (uint)eGuildJob.eGuildJob_Leader:
                 
                    for (int i = 0, length = btnList.Count; i < length; ++i)
                    {
                        btnList[i].SetState(UIButtonColor.State.Normal, true);
                        btnList[i].isEnabled = true;
                    }
                    
                    break;

                case (uint)eGuildJob.eGuildJob_Deputy:

                    for (int j = 0, length = btnList.Count; j < length; ++j)
                    {
                        // A deputy may act only on members with a larger job value, that is a
                        // lower rank, and never through the button at index 2; for a member of
                        // equal or higher rank every button is disabled.
                        if (j != 2 && _info.job > GuildProxy.instance.MyGuildInfo.myPosition)
                        {
                            btnList[j].SetState(UIButtonColor.State.Normal, true);
                            btnList[j].isEnabled = true;
                        }
                        else
                        {
                            btnList[j].SetState(UIButtonColor.State.Disabled, true);
                            btnList[j].isEnabled = false;
                        }
                    }
                    break;

                case (uint)eGuildJob.eGuildJob_Elite:
                case (uint)eGuildJob.eGuildJob_Member:
                    for (int k = 0, length = btnList.Count; k < length; ++k)
                    {
                        // Elites and plain members get only the button at index 4; every other
                        // index is disabled.
                        if (k == 4)
                        {
                            btnList[k].SetState(UIButtonColor.State.Normal, true);
                            btnList[k].isEnabled = true;
                        }
                        else
                        {
                            btnList[k].SetState(UIButtonColor.State.Disabled, true);
                            btnList[k].isEnabled = false;
                        }
                    }
                    break;
            }
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
        
        public void ClickPromote()
        {
            // Members with a job value at or below the deputy value cannot be promoted here; an
            // error text is shown and no dialog opens.
            if (_info.job <= (uint)eGuildJob.eGuildJob_Deputy)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14409907));
                return;
            }
            // The confirm text names the member, the current position and the position for job -
            // 1; for example, a member with job value 4 is shown moving to the position for 3.
            Alert.ConfirmWithClose(string.Empty
                , Language.GetLanguageById(14409904, _info.name, GuildProxy.GetPositionDescription(_info.job), GuildProxy.GetPositionDescription(_info.job - 1U))
                , ConfirmPromote);
        }
        public void ClickDegrade()
        {
            // A plain member has the highest job value, so demotion stops here with an error;
            // otherwise the dialog shows the move to job + 1.
            if (_info.job == (uint)eGuildJob.eGuildJob_Member)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14409908));
                return;
            }
            Alert.ConfirmWithClose(string.Empty
                , Language.GetLanguageById(14409903, _info.name, GuildProxy.GetPositionDescription(_info.job), GuildProxy.GetPositionDescription(_info.job + 1U))
                , ConfirmDegrade);
        }

        public void ClickAbdicate()
        {
            Alert.ConfirmWithClose(string.Empty
                    , Language.GetLanguageById(14409905, _info.name)
                , ConfirmAbdicate);
        }

        public void ClickFire()
        {
            Alert.ConfirmWithClose(string.Empty
                    , Language.GetLanguageById(14409906, _info.name)
                , ConfirmFire);
        }

        public void ClickAddFriend()
        {
            Alert.ConfirmWithClose(string.Empty
                , Language.GetLanguageById(14409902, _info.name)
                , ConfirmAddFriend);
        }

        public void ClickViewTeam()
        {
            // Asks the friend controller for the member's detail info by charid, with no confirm
            // dialog.
            FriendController.instance.RequestTargetUserInfo(_info.charid, EFriendLookType.LookDetail);
        }

        //*****************************************
        //	event handler
        //*****************************************
        public void ConfirmPromote()
        {
            // Each confirm callback sends the member's charid with one operation code; this view
            // then waits for operateMemberSuccessHandler to close itself.
            GuildController.instance.SendOperateMemberRequest(_info.charid, (uint)EGuildMemberOperate.Promote);
        }

        public void ConfirmDegrade()
        {
            GuildController.instance.SendOperateMemberRequest(_info.charid, (uint)EGuildMemberOperate.Degrade);
        }

        public void ConfirmAbdicate()
        {
            // HandLeader passes the leader position to this member.
            GuildController.instance.SendOperateMemberRequest(_info.charid, (uint)EGuildMemberOperate.HandLeader);
        }

        public void ConfirmFire()
        {
            GuildController.instance.SendOperateMemberRequest(_info.charid, (uint)EGuildMemberOperate.Expel);
        }

        public void ConfirmAddFriend()
        {
            // The add-friend request uses the same charid; the panel closes when the friend
            // controller's reminder event fires.
            FriendController.instance.RequestAddFriendById(_info.charid);
        }

        private void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        private void OperatedMemberProcess()
        {
            // Any successful member operation closes the panel instead of refreshing it.
            UIMgr.instance.Close(PrefabPath);
        }

        private void RefreshMyPosition()
        {
            // The viewer's own position changed, so the button states are worked out again for the
            // same stored member.
            ShowButtonsByMyPosition();
        }

        private void AddedFriend()
        {
            UIMgr.instance.Close(PrefabPath);
        }

    }
}
