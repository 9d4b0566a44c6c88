/*
 * Shows one seven-day task row: a title with progress, the reward icons, and a status that
 * switches between unfinished text, a claim button and a claimed marker. SetData stores the data
 * and the open and over flags, then calls UpdateSevendaysAwardData to build the text and status
 * from the proxy's SevendaysElement. After that it adds one icon per award into m_grid.
 * UpdateSevendaysAwardData is public and can be called again to refresh the row; it also sets
 * _isfinished, which ClickGotoHandler reads. ClickGetaward claims through the controller, and for
 * some award types it goes through a selection window first.
 */
using GameBase.Language;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.GetAward.View;
using Zenlavio.Map.Model;
using Zenlavio.SevendaysAward.Controller;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.SevendaysAward.View
{
    public class SevendaysAwardInfoView : MonoBehaviour
    {
        public UILabel m_awardTitleLabel;
        public UILabel m_unfinishedLabel;
        public UILabel m_getawardLabel;
        public UIButton m_getawardBtn;
        public UIGrid m_grid;
        public UISprite statusSprite;
        public Transform alreadyGetT;

        private SevendaysAwardData _sevendaysAwardData;

        /// <summary>
        /// True once the status is CAN_GET or ALREADY_GET; it is set only in
        /// UpdateSevendaysAwardData.
        /// </summary>
        private bool _isfinished;

        private bool _isOpen;

        private bool _isOver;

        private void Start()
        {
            UIUtil.SetText(this.alreadyGetT, Language.GetLanguageById(135000031u, new object[0]));
            this.m_getawardLabel.text = Language.GetLanguageById(135000008u, new object[0]);
        }

        public void SetData(SevendaysAwardData sevendaysAwardData, bool isOpen, bool isOver)
        {
            this._isOver = isOver;
            this._isOpen = isOpen;
            // A closed event hides both the unfinished text and the claim button here; the status
            // switch later re-shows them only when _isOpen is true.
            if (!this._isOpen)
            {
                this.m_unfinishedLabel.gameObject.SetActive(false);
                this.m_getawardBtn.gameObject.SetActive(false);
            }
            this._sevendaysAwardData = sevendaysAwardData;
            // Runs before the icons are made and needs _sevendaysAwardData from the line above;
            // without it, it returns with no changes.
            this.UpdateSevendaysAwardData();
            // Makes one icon per award at scale 75, showing count and drop info; Reposition then
            // lays the icons out in the grid.
            for (int i = 0; i < sevendaysAwardData.awards.Length; i++)
            {
                GameResBigView baseResBigView = GameResUtil.GetBaseResBigView(this.m_grid.transform, false);
                baseResBigView.isShowCount = true;
                baseResBigView.isShowResDrop = true;
                baseResBigView.isEnabledCollider = true;
                baseResBigView.Scale = 75f;
                baseResBigView.GameResData = sevendaysAwardData.awards[i];
            }
            this.m_grid.gameObject.SetActive(true);
            this.m_grid.Reposition();
        }

        public void UpdateSevendaysAwardData()
        {
            // Returns quietly if SetData has not yet supplied data.
            if (this._sevendaysAwardData == null)
            {
                return;
            }
            SevendaysElement sevendaysDataById = SevendaysAwardProxy.instance.GetSevendaysDataById(this._sevendaysAwardData.sevendaysAwardId);
            // Progress is capped at the target: with num 5, a step of 7 shows 5/5 and a step of 3
            // shows 3/5.
            uint num = (sevendaysDataById.step > this._sevendaysAwardData.num) ? this._sevendaysAwardData.num : sevendaysDataById.step;
            string text = num + "/" + this._sevendaysAwardData.num;
            string text2 = string.Empty;
            uint sevendaysAwardType = this._sevendaysAwardData.sevendaysAwardType;
            // The award type picks which arguments fill the localized title; every case then
            // appends the progress in parentheses, giving for example the title followed by "
            // (3/5)".
            switch (sevendaysAwardType)
            {
                case 1u:
                    {
                        MapInfo mapInfo = MapProxy.instance.GetMapInfo(this._sevendaysAwardData.achieveId);
                        // If no map matches the id, the title is filled with empty strings for the
                        // chapter and map names.
                        if (mapInfo != null)
                        {
                            ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
                            text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                            {
                                Language.GetLanguageById(chapterInfo.data.nameUIWordsID, new object[0]),
                                Language.GetLanguageById(mapInfo.data.nameWordsID, new object[0])
                            }) + "  ({0})", text);
                        }
                        else
                        {
                            text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                            {
                                string.Empty,
                                string.Empty
                            }) + "  ({0})", text);
                        }
                        break;
                    }
                case 19u:
                case 20u:
                case 66u:
                case 67u:
                    // These types track a single goal, so progress reads 0/1 while status is 0 and
                    // 1/1 otherwise. Here num is read as an item quality for the colored name.
                    if (sevendaysDataById.status == 0u)
                    {
                        text = "0/1";
                    }
                    else
                    {
                        text = "1/1";
                    }
                    text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                    {
                        GameUtil.GetColorNameByQuality((EQuality)this._sevendaysAwardData.num)
                    }) + "  ({0})", text);
                    break;
                // Only the chapter name goes into the title, found through the map's chapterID.
                case 31u:
                    {
                        MapInfo mapInfo = MapProxy.instance.GetMapInfo(this._sevendaysAwardData.achieveId);
                        ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(mapInfo.data.chapterID);
                        text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                        {
                            Language.GetLanguageById(chapterInfo.data.nameUIWordsID, new object[0])
                        }) + "  ({0})", text);
                        break;
                    }
                case 34u:
                // Only the map's own name goes into the title.
                case 35u:
                    {
                        MapInfo mapInfo = MapProxy.instance.GetMapInfo(this._sevendaysAwardData.achieveId);
                        text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                        {
                            Language.GetLanguageById(mapInfo.data.nameWordsID, new object[0])
                        }) + "  ({0})", text);
                        break;
                    }
                case 99u:
                case 100u:
                    // These pass both num and achieveId to the text and show the raw step/num, so
                    // progress is not capped: a step of 7 with num 5 shows 7/5.
                    text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                    {
                        this._sevendaysAwardData.num,
                        this._sevendaysAwardData.achieveId
                    }) + "  ({0})", sevendaysDataById.step + "/" + this._sevendaysAwardData.num);
                    break;
                case 105u:
                case 106u:
                case 109u:
                    // Here num is a count and achieveId is read as a quality for its colored name.
                    text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                    {
                        this._sevendaysAwardData.num,
                        GameUtil.GetColorNameByQuality((EQuality)this._sevendaysAwardData.achieveId)
                    }) + "  ({0})", text);
                    break;
                default:
                    // Any other type passes num alone.
                    text2 = string.Format(Language.GetLanguageById(this._sevendaysAwardData.sevendaysAwardUIWord, new object[]
                    {
                        this._sevendaysAwardData.num
                    }) + "  ({0})", text);
                    break;
            }
            this.m_awardTitleLabel.text = text2;
            ESevendaysAwardStatus status = (ESevendaysAwardStatus)sevendaysDataById.status;
            // The status from the proxy decides the row's controls; any value other than the three
            // listed leaves the controls as they were.
            switch (status)
            {
                case ESevendaysAwardStatus.NONE:
                    this._isfinished = false;
                    if (this._isOpen)
                    {
                        this.m_unfinishedLabel.gameObject.SetActive(true);
                        // An unfinished row shows a different message once the event is over than
                        // while it is still running.
                        if (this._isOver)
                        {
                            this.m_unfinishedLabel.text = Language.GetLanguageById(135000032u, new object[0]);
                        }
                        else
                        {
                            this.m_unfinishedLabel.text = Language.GetLanguageById(135000018u, new object[0]);
                        }
                    }
                    this.m_getawardBtn.gameObject.SetActive(false);
                    this.statusSprite.spriteName = UIUtil.GetStatusSpriteName(false);
                    this.alreadyGetT.gameObject.SetActive(false);
                    break;
                case ESevendaysAwardStatus.CAN_GET:
                    this._isfinished = true;
                    this.m_unfinishedLabel.gameObject.SetActive(false);
                    // The claim button appears only for an open event, so a closed event at
                    // CAN_GET shows the finished sprite but no button.
                    if (this._isOpen)
                    {
                        this.m_getawardBtn.gameObject.SetActive(true);
                    }
                    this.statusSprite.spriteName = UIUtil.GetStatusSpriteName(true);
                    this.alreadyGetT.gameObject.SetActive(false);
                    break;
                case ESevendaysAwardStatus.ALREADY_GET:
                    this._isfinished = true;
                    this.m_unfinishedLabel.gameObject.SetActive(false);
                    this.m_getawardBtn.gameObject.SetActive(false);
                    this.statusSprite.spriteName = UIUtil.GetStatusSpriteName(true);
                    this.alreadyGetT.gameObject.SetActive(true);
                    break;
            }
        }

        public void ClickGetaward()
        {
            if (!this._isOpen)
            {
                return;
            }
            uint sevendaysAwardType = this._sevendaysAwardData.sevendaysAwardType;
            // Types 98 and 201 let the player choose one reward: a selection window lists all
            // awards and calls SendAwardInfo with the chosen index. Other types claim with index
            // 0.
            if (sevendaysAwardType == 98u || sevendaysAwardType == 201u)
            {
                GetSelectAwardView getSelectAwardView = UIMgr.instance.Open(GetSelectAwardView.PrefabPath).GetComponent<GetSelectAwardView>();
                getSelectAwardView.Open(new Action<int, int>(this.SendAwardInfo), new List<GameResData>(this._sevendaysAwardData.awards), false, 1, 0u);
                return;
            }
            SevendaysAwardController.instance.GetReward(this._sevendaysAwardData.sevendaysAwardId, 0u);
        }

        public void SendAwardInfo(int index, int num)
        {
            // Sends the chosen position as the reward index; the num argument from the window is
            // ignored.
            SevendaysAwardController.instance.GetReward(this._sevendaysAwardData.sevendaysAwardId, (uint)index);
        }

        public void ClickGotoHandler(SevenDayType viewType)
        {
            // Checks run in order: closed, inactive seven-day type, already finished, event over.
            // A finished row does nothing, while an inactive type or an ended event shows an
            // error.
            if (!this._isOpen)
            {
                return;
            }
            if (SevendaysAwardProxy.instance.unactivedSevenday[viewType])
            {
                Alert.FlyWordErr(Language.GetLanguageById(135000023u, new object[0]));
                return;
            }
            if (this._isfinished)
            {
                return;
            }
            if (this._isOver)
            {
                Alert.FlyWordErr(Language.GetLanguageById(135000033u, new object[0]));
                return;
            }
            // A functionId of 0 means the task has no window to jump to; otherwise the function
            // window opens with functionTargetVal.
            if (this._sevendaysAwardData.functionId != 0u)
            {
                GameProxy.instance.OpenFunctionWindow((FunctionType)this._sevendaysAwardData.functionId, this._sevendaysAwardData.functionTargetVal);
            }
        }
    }
}
