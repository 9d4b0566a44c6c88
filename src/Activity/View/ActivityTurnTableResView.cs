/*
 * Drives one cell of the turntable. SetInfo reads the cell's position from its GameObject name,
 * shows the item icon and a frame for certain positions, and sets the highlight when this cell is
 * the given index. Play runs a coroutine that fades the highlight up to 0.8 alpha and back down.
 * If the cell is the target of a stopping spin, the highlight stays lit. Clicks are passed to
 * onClickAction, and release closes the tips view.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using System;
using System.Collections;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityTurnTableResView : MonoBehaviour
    {
        public UISprite mask;
        public UISprite select;

        public Transform iconRoot;
        GameResBigView view;

        public GameResData res;
        public int resIndex;

        [HideInInspector]
        public float durationUp = 0.5f;

        [HideInInspector]
        public float durationDown = 0.5f;

        public bool isShowTip = true;

        /// <summary>
        /// Time left in the current fade phase; the coroutine counts it down each frame.
        /// </summary>
        float mfactor;

        HeroInfo _cachedTipsHeroInfo;
        SkillInfo _cachedSkillInfo;

        public Action onClickAction;

        public void SetInfo(GameResData resData, float upTime, float downTime, uint index)
        {
            // The position is the number after the first '_' in the object name, so "res_7" gives
            // 7; a name without an integer there makes int.Parse throw.
            resIndex = int.Parse(gameObject.name.Substring(gameObject.name.IndexOf('_') + 1));
            res = resData;

            select.gameObject.SetActive(true);
            this.durationUp = upTime;
            this.durationDown = downTime;

            // The icon view is created on the first call and reused afterwards; only its data and
            // count change.
            if(view == null)
            {
                view = GameResUtil.GetBaseResBigView(iconRoot, true);
                view.isShowTip = true;
                view.isShowCount = true;
                view.isEnabledCollider = true;
                view.isShowCount = true;
                view.Scale = 75;
            }
            view.GameResData = res;
            view.count.text = resData.count.ToString();

            mask.gameObject.SetActive(false);
            // Positions 0, 9 and 14 get the first frame sprite and position 5 gets the second; all
            // other positions show no frame.
            if (resIndex == 0 || resIndex == 9 || resIndex == 14)
            {
                mask.spriteName = "huodong_kuang1";
                mask.gameObject.SetActive(true);
            }
            else if (resIndex == 5)
            {
                mask.spriteName = "huodong_kuang2";
                mask.gameObject.SetActive(true);
            }

            // Only the cell whose position matches index starts highlighted.
            if (resIndex == index)
            {
                select.alpha = 0.8f;
            }
            else
            {
                select.alpha = 0f;
            }
            select.depth = 90;

        }

        public void Play(uint selectIndex = 0, bool isStop = false)
        {
            StartCoroutine(PlaySelectEffect(select, selectIndex, isStop));
        }

        /// <summary>
        /// Eases the fade: 1 maps to sin(0) = 0, 0.5 to sin(π/4) ≈ 0.707, and 0 to 1. The input is
        /// clamped to 0..1 first.
        /// </summary>
        float Sample(float factor)
        {
            float value = Mathf.Clamp01(factor);
            value = Mathf.Sin((1 - value) * (Mathf.PI / 2));
            return value;
        }

        IEnumerator PlaySelectEffect(UISprite sprite, uint selectIndex, bool isStop)
        {
            // In the up phase the remaining time goes from durationUp to 0, so alpha rises from 0
            // to 0.8. With durationUp 0.5, after 0.25 s alpha is about 0.8 × 0.707 ≈ 0.57. The
            // down phase mirrors this through 1 − Sample, bringing alpha from 0.8 back to 0.
            mfactor = durationUp;
            bool isUp = true;
            while (mfactor > 0f)
            {
                mfactor -= Time.deltaTime;

                if (isUp)
                {
                    sprite.alpha = 0.8f * Sample(mfactor / durationUp);
                }
                else
                {
                    sprite.alpha = 0.8f * (1 - Sample(mfactor / durationDown));
                }

                if (mfactor <= 0f)
                {
                    if (isUp)
                    {
                        //当前位置一直显示红色光圈
                        if (selectIndex == resIndex)
                        {
                            // When the spin stops on this cell, the coroutine ends after the up
                            // phase, so the highlight stays at full alpha.
                            if (isStop)
                            {
                                yield break;
                            }
                        }
                        isUp = false;
                        mfactor = durationDown;
                    }
                    else
                    {
                        yield break;
                    }
                }
                // Yielding any non-null value waits one frame before the next step.
                yield return 1;
            }
        }

        public void ClickHandler()
        {
            if (onClickAction != null)
            {
                onClickAction();
            }
        }

        public void ClickRelease()
        {
            // Closes the tips view by its prefab path when the press on this cell ends.
            UIMgr.instance.Close(Tips.View.TipsView.m_strPrefabPath);
        }
    }
}
