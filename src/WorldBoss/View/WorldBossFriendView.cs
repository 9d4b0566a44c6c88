/*
 * Lists recommended players for the world boss feature. Start hooks two proxy delegates, sets the
 * texts and asks the controller for the list. The reply arrives in RefreshRecommendFriendList,
 * which rebuilds the grid from a template. RemoveFirendInfo destroys one player's row when the
 * proxy reports it. After either change the empty hint follows the row count, and OnDestroy
 * unhooks both delegates.
 */
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Friend.View;
using Zenlavio.WorldBoss.Controller;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Protocol;
using Zenlavio.Friend;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Tips.View;

using UnityEngine;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossFriendView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/world_boss/world_boss_friend_view";

        public GameObject core;
        public UILabel labelTitle;
        public FriendInfoTemplate friendInfoTemplatePrefab;
        public UIScrollView scrollView;
        public UIGrid grid;
        public UILabel noFriendHintLabel;


        void Start()
        {
            // Hooking the delegates before the request keeps the handler attached by the time the
            // reply comes in.
            Register();
            Init();
            WorldBossFriendController.instance.RequestRecommendFriendList();
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
        }

        void OnDestroy()
        {
            Unregister();
        }

        void Register()
        {
            WorldBossFriendProxy.instance.receivedRecommendFriendListDelegate += RefreshRecommendFriendList;
            WorldBossFriendProxy.instance.removeFriendInfoDelegate += RemoveFirendInfo;
        }

        void Unregister()
        {
            WorldBossFriendProxy.instance.receivedRecommendFriendListDelegate -= RefreshRecommendFriendList;
            WorldBossFriendProxy.instance.removeFriendInfoDelegate -= RemoveFirendInfo;
        }

        void Init()
        {
            labelTitle.text = GameBase.Language.Language.GetLanguageById(14100701);
            noFriendHintLabel.text = GameBase.Language.Language.GetLanguageById(14100706);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void RefreshRecommendFriendList(List<ClientFriendInfo> recommendFriendInfoList)
        {
            // Old rows are destroyed immediately rather than at frame end, so the Reposition below
            // only sees the new rows.
            List<Transform> oldTransformList = grid.GetChildList();
            int count = oldTransformList.Count;
            for (int i = 0; i < count; i++)
            {
                DestroyImmediate(oldTransformList[i].gameObject);
            }

            // The template is switched on only while it is being copied, so the clones start
            // active, and is switched off again afterwards.
            friendInfoTemplatePrefab.gameObject.SetActive(true);
            // Sorts in place by offline time ascending, which also reorders the list the caller
            // passed in.
            recommendFriendInfoList.Sort(FriendUtil.CompareFriendByOfflineTimeASC);
            int cnt = recommendFriendInfoList.Count;
            for (int i = 0; i < cnt; i++)
            {
                GameObject gameObject = NGUITools.AddChild(grid.gameObject, friendInfoTemplatePrefab.gameObject);
                FriendInfoTemplate friendInfoTemplate = gameObject.GetComponent<FriendInfoTemplate>();
                friendInfoTemplate.SetFriendInfo(recommendFriendInfoList[i], Game.EFriendType.RecommandFriend);
            }
            // With an empty list the grid stays empty and only the hint shows.
            noFriendHintLabel.gameObject.SetActive(cnt == 0);
            friendInfoTemplatePrefab.gameObject.SetActive(false);
            grid.Reposition();
            scrollView.ResetPosition();
        }

        public void RemoveFirendInfo(ulong charID)
        {
            // cnt starts as the row count and drops by one when a row with a matching id is
            // destroyed; e.g. 3 rows, one match, leaves 2 and the hint hidden. An unknown id
            // destroys nothing and leaves the count as it was.
            List<FriendInfoTemplate> friendInfoTemplateList = new List<FriendInfoTemplate>(grid.GetComponentsInChildren<FriendInfoTemplate>());
            int cnt = friendInfoTemplateList.Count;
            for (int i = 0; i < cnt; i++)
            {
                FriendInfoTemplate friendInfoTemplate = friendInfoTemplateList[i];
                if (friendInfoTemplate.FriendInfo.charId == charID)
                {
                    DestroyImmediate(friendInfoTemplate.gameObject);
                    cnt--;
                    break;
                }
            }
            grid.Reposition();
            scrollView.ResetPosition();
            noFriendHintLabel.gameObject.SetActive(cnt == 0);
        }
    }
}
