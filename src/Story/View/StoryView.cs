/*
 * Plays a scripted dialogue one line at a time, with a speaker portrait on the left or right, an
 * optional voice clip and text that is typed out. Start calls Initialize, which copies the story's
 * dialog entries into a queue, and then calls CheckStoryDailog, which calls ShowDialog for the
 * head of that queue. ShowDialog sets up the speaker and starts the ShowLabelContent coroutine.
 * That coroutine reveals the text and then schedules either the next line or CloseHandler. Taps go
 * through ClickScreenHandler, which speeds up typing, advances to the next line or closes.
 * UiStoryId must be set before Start runs, because Initialize reads it there.
 */
namespace Zenlavio.Story.View
{
    using GameBase;
    using Language = GameBase.Language;
    using MDebug = GameBase.MDebug;
    using Zenlavio;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Hero;
    using Zenlavio.Hero.Model;
    using Zenlavio.Mgr;
    using Zenlavio.Story;
    using Zenlavio.Story.Model;
    using Zenlavio.UI;
    using Zenlavio.Util;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class StoryView : MonoBehaviour
    {
        public UnityEngine.GameObject core;
        /// <summary>
        /// Holds the left speaker's portrait. Before a new body is loaded its children are cleared,
        /// so it keeps one loaded portrait.
        /// </summary>
        public UnityEngine.GameObject goLeft;
        public UnityEngine.GameObject goRight;
        public UILabel leftName;
        public UILabel rightName;
        public UILabel labelContent;
        public UnityEngine.GameObject goTag;
        public UnityEngine.GameObject leftNameRim;
        public UnityEngine.GameObject rightNameRim;
        /// <summary>
        /// Called once when the view closes. RealClose clears it after invoking it, so it cannot
        /// fire twice.
        /// </summary>
        public System.Action finishStroyDailog;
        /// <summary>
        /// Path under which UIMgr opens and closes this view. RealClose uses it to close itself.
        /// </summary>
        public static string PrefabPath = "ui/story/story_view";
        /// <summary>
        /// The halfBody name last loaded on the left. ShowDialog compares against it to decide
        /// whether to reload the portrait.
        /// </summary>
        private string _strLeftBody;
        private string _strRightBody;
        /// <summary>
        /// Only read by Initialize during Start, so changing it after Start has no effect on the
        /// queue.
        /// </summary>
        private uint _uiStoryId;

        public System.UInt32 UiStoryId
        {
            get
            {
                return _uiStoryId;
            }
            set
            {
                _uiStoryId = value;
            }
        }

        /// <summary>
        /// Full text of the line being typed. ShowLabelContent shows growing prefixes of it.
        /// </summary>
        private string _currentContent;
        /// <summary>
        /// Characters per second used by the typing coroutine. Each line resets it to the default,
        /// and a tap raises it to the maximum.
        /// </summary>
        private ushort _fShowDialogCurSpeed;
        /// <summary>
        /// True once the current line is fully typed. Only then does a tap advance the dialogue or
        /// close the view.
        /// </summary>
        private bool _bShowDialogFinish;
        private StoryData _curStoryData;
        /// <summary>
        /// Remaining lines, consumed from the head. It is set to null as soon as the last line
        /// starts, and null marks the current line as the final one.
        /// </summary>
        private List<StoryDialog> _storyDialogList;

        private ushort fShowDialogMaxSpeed;
        private ushort fShowDialogDefaultSpeed;
        /// <summary>
        /// Delay before closing automatically after the final line, when no voice was waited on.
        /// </summary>
        private float fCloseDialogTime;
        /// <summary>
        /// Delay before advancing automatically to the next line, when no voice was waited on.
        /// </summary>
        private float fStoryIntervalTime;
        /// <summary>
        /// Set once closing begins so later taps are ignored.
        /// </summary>
        private bool bClose;
        /// <summary>
        /// Voice of the current line. The coroutine waits while it is playing before scheduling the
        /// next step.
        /// </summary>
        AudioSource _audioSourceVoice;

        /// <summary>
        /// awake call
        /// 组装需要显示的剧情对话
        /// </summary>
        void Awake()
        {
            // Placeholder list. Initialize replaces it with a fresh list, or with null when the
            // story is missing.
            _storyDialogList = new List<StoryDialog>();
        }

        /// <summary>
        /// start call
        /// 初始化显示
        /// </summary>
        void Start()
        {
            // The indicator stays hidden until a line has finished typing.
            goTag.gameObject.SetActive(false);
            Initialize();
            // Shows the first line right away. If Initialize failed, nothing is shown and a tap
            // closes the screen.
            CheckStoryDailog();
        }

        void CachehalfBodyTextrue(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            UITexture ut = go.GetComponent<UITexture>();
            if (ut == null)
            {
                return;
            }

            if (ut.mainTexture == null)
            {
                return;
            }
        }
        /// <summary>
        /// on destroy call
        /// </summary>
        void OnDestroy()
        {
            _curStoryData = null;
            _storyDialogList = null;
            _bShowDialogFinish = false;
            _currentContent = null;
            leftNameRim.SetActive(true);
            rightNameRim.SetActive(true);
            goLeft.SetActive(true);
            goRight.SetActive(true);
            // Stopped by its string name, which only works because ShowDialog starts the coroutine
            // with the string overload.
            base.StopCoroutine("ShowLabelContent");
            this.bClose = false;
        }

        /// <summary>
        /// initialize
        /// </summary>
        void Initialize()
        {
            this.bClose = false;
            // When no story data exists, the method returns early. Speeds and timers then stay
            // zero, the list is null and the line counts as finished.
            _curStoryData = StoryData.GetStoryData(_uiStoryId);
            if (_curStoryData != null)
            {
                // Builds a separate queue, so removing entries in ShowDialog never shrinks
                // _curStoryData.listDialog.
                _storyDialogList = new List<StoryDialog>();

                // Only the hero id, side and language id are copied into each queued entry.
                for (int i = 0, length = _curStoryData.listDialog.Count; i < length; i++)
                {
                    StoryDialog stroyDialogTempData = _curStoryData.listDialog[i];
                    StoryDialog temp = new StoryDialog();
                    temp.uiHeroID = stroyDialogTempData.uiHeroID;
                    temp.eDirection = stroyDialogTempData.eDirection;
                    temp.uiLanguageID = stroyDialogTempData.uiLanguageID;
                    _storyDialogList.Add(temp);
                }
            }
            else
            {
                MDebug.LogError("StoryView::Initialize is Failed... ID: = " + _uiStoryId);
                _storyDialogList = null;
                _bShowDialogFinish = true;
                return;
            }

            GameData gameData = GameData.GetGameData();
            // Without GameData the four timing values keep whatever they already held.
            if (gameData != null)
            {
                fShowDialogMaxSpeed = gameData.StoryUpSpeed;
                fShowDialogDefaultSpeed = gameData.StoryDefaultSpeed;
                fStoryIntervalTime = gameData.StorySpaceTime;
                fCloseDialogTime = gameData.StoryEndTime;
            }

            _bShowDialogFinish = false;
            _fShowDialogCurSpeed = fShowDialogDefaultSpeed;
            // Hides both sides and clears the cached body names, so the first line on each side
            // always loads its portrait.
            leftNameRim.SetActive(false);
            rightNameRim.SetActive(false);
            goLeft.SetActive(false);
            goRight.SetActive(false);
            leftName.text = string.Empty;
            rightName.text = string.Empty;
            _strLeftBody = string.Empty;
            _strRightBody = string.Empty;
        }
        /// <summary>
        /// 点击底图
        /// </summary>
        public void ClickScreenHandler()
        {
            // Three outcomes. While closing, taps are ignored. After the final line has finished
            // typing, a tap closes the view. Otherwise a tap speeds typing up to the maximum, and
            // if the line was already complete it shows the next one.
            if (bClose)
            {
                return;
            }
            // The queue is already null while the final line is still typing, so the finish flag
            // is also needed here. Without it, a tap would close the view mid-line.
            if (_storyDialogList == null && _bShowDialogFinish)
            {
                SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOn);
                CloseHandler();
            }
            else
            {
                // The running coroutine reads this speed on its next tick, so the rest of the line
                // appears faster.
                _fShowDialogCurSpeed = fShowDialogMaxSpeed;
                if (_bShowDialogFinish)
                {
                    CheckStoryDailog();
                    SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIClickOn);
                }
            }
        }

        /// <summary>
        /// close 
        /// </summary>
        public void CloseHandler()
        {
            // The flag is set before closing so that taps arriving during the close do nothing.
            this.bClose = true;
            labelContent.text = string.Empty;
            RealClose();
        }

        void RealClose()
        {
            // The view is closed before the callback runs, and the callback is then dropped so a
            // second close cannot repeat it.
            UIMgr.instance.Close(PrefabPath);
            if (finishStroyDailog != null)
            {
                finishStroyDailog.Invoke();
                finishStroyDailog = null;
            }
        }
        
        /// <summary>
        /// 检查是否需要进行关闭调用
        /// </summary>
        void CheckStoryDailog()
        {
            // Stops the previous typing run first, so two coroutines never write the same label.
            base.StopCoroutine("ShowLabelContent");
            _currentContent = null;
            ShowDialog();
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        void ShowDialog()
        {
            // With a null or empty queue nothing happens, so a pending scheduled call after the
            // end is harmless.
            if (_storyDialogList != null && _storyDialogList.Count > 0)
            {
                StoryDialog tempDialog = _storyDialogList[0];
                uint heroId = tempDialog.uiHeroID;
                bool bUseMainHero = false;
                // For this hero id the portrait comes from GameUtil.GetMainHeroId, and the name
                // shown is the player's own name instead of the hero's.
                if (heroId == 999999999)
                {
                    bUseMainHero = true;
                    heroId = GameUtil.GetMainHeroId();
                }
                HeroData tempHeroData = HeroData.GetHeroData(heroId);

                // When no hero data exists the portrait, voice and name are left as they were, but
                // the text is still typed.
                if (null != tempHeroData)
                {
                    // Clears the previous clip, then plays the clip named after the language id;
                    // for example, id 1001 plays "/story/story_1001". The AudioSource is only kept
                    // when the play call succeeds.
                    SoundMgr.ClearAudioSource(labelContent.gameObject);
                    if (SoundMgr.PlayEff(labelContent.gameObject, "/story/story_" + tempDialog.uiLanguageID))
                    {
                        _audioSourceVoice = labelContent.GetComponent<AudioSource>();
                    }
                    else
                    {
                        _audioSourceVoice = null;
                    }

                    // The speaking side is shown in normal colour with a slide-in, and the other
                    // side is greyed. Any other direction changes neither side.
                    switch (tempDialog.eDirection)
                    {
                        case EStoryDirection.Left:
                            UITexture heroTexture = null;
                            // Reloads the portrait only when the body name changes. Otherwise the
                            // existing child is reused.
                            if (_strLeftBody != tempHeroData.halfBody)
                            {
                                TransformUtil.ClearChildren(goLeft.transform, true);
                                GameObject go = HeroUtil.LoadHeroBodyB1(tempHeroData.halfBody);
                                CachehalfBodyTextrue(go);
                                go.transform.SetParent(goLeft.transform, false);
                                go.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
                                _strLeftBody = tempHeroData.halfBody;
                                heroTexture = go.GetComponent<UITexture>();
                            }

                            leftNameRim.SetActive(true);
                            rightNameRim.SetActive(false);

                            // Looked up again so that a portrait kept from an earlier line, and
                            // not reloaded now, is also brightened and animated.
                            if (null != goLeft.GetComponentInChildren<UITexture>())
                            {
                                heroTexture = goLeft.GetComponentInChildren<UITexture>();
                                heroTexture.color = UIUtil.NormalColor;
                            }

                            if (heroTexture != null)
                            {
                                // 活动左侧英雄出现动画
                                PlayCartton(heroTexture, new Vector3(-20, 0));
                            }

                            // Greys the silent side's portrait, if one exists, to mark who is not
                            // speaking.
                            if (null != goRight.GetComponentInChildren<UITexture>())
                            {
                                goRight.GetComponentInChildren<UITexture>().color = UIUtil.GrayColor;
                            }

                            // 名字显示
                            if (bUseMainHero)
                            {
                                leftName.text = GameProxy.instance.PlayerInfo.playerName;
                            }
                            else
                            {
                                leftName.text = Language.Language.GetLanguageById(tempHeroData.heroNameWordsId);
                            }

                            goLeft.SetActive(true);
                            leftNameRim.SetActive(true);
                            break;

                        case EStoryDirection.Right:
                            UITexture heroTextureRight = null;
                            if (_strRightBody != tempHeroData.halfBody)
                            {
                                TransformUtil.ClearChildren(goRight.transform, true);
                                GameObject goRightB = HeroUtil.LoadHeroBodyB1(tempHeroData.halfBody);
                                CachehalfBodyTextrue(goRightB);
                                goRightB.transform.SetParent(goRight.transform, false);
                                goRightB.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
                                _strRightBody = tempHeroData.halfBody;
                                heroTextureRight = goRightB.GetComponent<UITexture>();
                            }

                            leftNameRim.SetActive(false);
                            rightNameRim.SetActive(true);

                            if (null != goRight.GetComponentInChildren<UITexture>())
                            {
                                heroTextureRight = goRight.GetComponentInChildren<UITexture>();
                                heroTextureRight.color = UIUtil.NormalColor;
                            }
                            if (heroTextureRight != null)
                            {
                                // 活动右侧侧英雄出现动画
                                PlayCartton(heroTextureRight, new Vector3(20, 0));
                            }

                            if (null != goLeft.GetComponentInChildren<UITexture>())
                            {
                                goLeft.GetComponentInChildren<UITexture>().color = UIUtil.GrayColor;
                            }

                            // 名字显示
                            if (bUseMainHero)
                            {
                                rightName.text = GameProxy.instance.PlayerInfo.playerName;
                            }
                            else
                            {
                                rightName.text = Language.Language.GetLanguageById(tempHeroData.heroNameWordsId);
                            }

                            goRight.SetActive(true);
                            rightNameRim.SetActive(true);

                            break;
                        default:
                            break;
                    }
                }
                // Each line starts at the default speed, even if the previous one was sped up by a
                // tap.
                _currentContent = Language.Language.GetLanguageById(tempDialog.uiLanguageID);
                _fShowDialogCurSpeed = fShowDialogDefaultSpeed;

                // Started by name so CheckStoryDailog and OnDestroy can stop it by the same name.
                base.StartCoroutine("ShowLabelContent");
                // Removes the entry just shown, which is the head of the queue.
                _storyDialogList.Remove(tempDialog);
                _bShowDialogFinish = false;

                // Nulling the list here is what ShowLabelContent and ClickScreenHandler use to
                // know the line now starting is the last.
                if (_storyDialogList.Count <= 0)
                {
                    _storyDialogList.Clear();
                    _storyDialogList = null;
                }

                // The coroutine has already yielded to the end of the frame, so this clear runs
                // before any text is revealed.
                labelContent.text = string.Empty;
            }
        }

        /// <summary>
        /// 活动对话英雄出现动画
        /// </summary>
        /// <param name="heroTexture"></param>
        /// <param name="position"></param>
        void PlayCartton(UITexture heroTexture, Vector3 position)
        {
            heroTexture.transform.localPosition = position;
            heroTexture.alpha = 178f / 255f;
            //动画---

            TweenPosition tweenPosition = heroTexture.GetComponent<TweenPosition>();
            // The tweens are added on first use and reused on later lines.
            if (tweenPosition == null)
            {
                tweenPosition = heroTexture.gameObject.AddComponent<TweenPosition>();
            }
            tweenPosition.ResetToBeginning();
            tweenPosition.PlayForward();
            tweenPosition.from = position;
            tweenPosition.to = new Vector3(0, 0);
            tweenPosition.duration = 0.4f;

            TweenAlpha tweenAlpha = heroTexture.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
            {
                tweenAlpha = heroTexture.gameObject.AddComponent<TweenAlpha>();
            }
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
            tweenAlpha.from = 178f / 255f;
            tweenAlpha.to = 1;
            tweenAlpha.duration = 0.4f;
        }

        /// <summary>
        /// Cancels any pending advance or close left from the previous line, so a line reached by
        /// tapping is not cut short by an old timer.
        /// </summary>
        IEnumerator ShowLabelContent()
        {
            base.CancelInvoke("CloseHandler");
            base.CancelInvoke("CheckStoryDailog");
            goTag.gameObject.SetActive(false);
            yield return new WaitForEndOfFrame();

            // Every 0.025 seconds the accumulator gains speed × 0.025. Once it reaches 1, its
            // whole part is added to the index and the fraction is dropped. At speed 20 that is
            // 0.5 per tick, so one character every two ticks (20 per second). At speed 100 it is
            // 2.5 per tick, so two characters per tick (80 per second).
            float timeInterval = 0.025f;
            WaitForSeconds wfs = new WaitForSeconds(timeInterval);

            float tmpStrLen = 0;
            int totalCount = _currentContent.Length;
            int currentIndex = 0;
            while (currentIndex < totalCount)
            {
                tmpStrLen += _fShowDialogCurSpeed * timeInterval;
                if (tmpStrLen < 1)
                {
                    yield return wfs;
                    continue;
                }
                currentIndex += (int)tmpStrLen;
                // Keeps the index within the text so Substring does not run past its end.
                if (currentIndex > totalCount)
                {
                    currentIndex = totalCount;
                }
                tmpStrLen = 0;
                labelContent.text = _currentContent.Substring(0, currentIndex);                
                yield return wfs;
            }

            // Typing is done, so a tap now advances or closes even while the voice is still
            // playing.
            _bShowDialogFinish = true;

            // 文字结束，判断声音是否结束
            bool hasWaitingVoice = false;
            // Waits one frame at a time while the voice is still playing.
            while (_audioSourceVoice != null && _audioSourceVoice.enabled && _audioSourceVoice.isPlaying)
            {
                if (!hasWaitingVoice)
                {
                    hasWaitingVoice = true;
                }
                yield return 1;
            }
            // After waiting for a voice the next step follows after 0.2 seconds. Otherwise the
            // configured delays apply. A null queue means this was the final line, so the view
            // closes instead of advancing.
            if (hasWaitingVoice)
            {
                if (_storyDialogList == null)
                {
                    base.Invoke("CloseHandler", 0.2f);
                }
                else
                {
                    base.Invoke("CheckStoryDailog", 0.2f);
                }

                // 播放完毕，那个指示跳动
                goTag.gameObject.SetActive(true);
            }
            else
            {
                if (_storyDialogList == null)
                {
                    base.Invoke("CloseHandler", fCloseDialogTime);
                }
                else
                {
                    base.Invoke("CheckStoryDailog", fStoryIntervalTime);
                }

                // 播放完毕，那个指示跳动
                goTag.gameObject.SetActive(true);
            }
        }
    }
}
