/*
 * Plays the refine consume animation: each visible requirement slot sends a copy of its resource
 * icon flying to a target while it shrinks to nothing. Play starts the tweens, then calls
 * PlayEffect halfway through the move to run finshDelegate, and calls OnFinished half a second
 * after the move ends to hide the sprites. Both are called by name through Invoke.
 */
using UnityEngine;
using GameBase;
using System.Collections.Generic;
using Zenlavio.Equip.View;
using Zenlavio.Game;
using Zenlavio.Item.Model;
using Zenlavio.Util;
using Zenlavio.UI.Component;



namespace Zenlavio.EquipNew.View
{
    public class EquipNewRefineEffect:MonoBehaviour
    {
        /// <summary>
        /// Paired by index with spriteList, so spriteList needs at least as many entries as this
        /// list.
        /// </summary>
        public List<NeedResView> currNeedObjectList;
        public List<Transform> spriteList;
        public Transform targetTransform;

        public float moveDuration;
        public float scaleDuration;

        public AnimationCurve moveCurve;
        public AnimationCurve scaleCurve;

        public List<EventDelegate> finshDelegate;


        private void Awake()
        {
            for (int i = 0; i < spriteList.Count; i++)
            {
                spriteList[i].transform.localScale = Vector3.one;
                spriteList[i].gameObject.SetActive(false);
            }
        }

        public void Play()
        {
            for (int i = 0, max = currNeedObjectList.Count; i < max; i++)
            {
                // Hidden slots are skipped, and their sprites stay hidden.
                if (!currNeedObjectList[i].gameObject.activeSelf)
                {
                    continue;
                }
                if (currNeedObjectList[i].ResView != null)
                {
                    GameResBigView bigView = GameResUtil.GetBaseResBigView(spriteList[i], true);

                    bigView.Scale = 95f;
                    bigView.GameResData = currNeedObjectList[i].ResView.GameResData;
                }

                // The sprite is moved to the slot's world position, and the local position that
                // results becomes the tween start. The tween ends at the target's local position.
                spriteList[i].transform.position = currNeedObjectList[i].transform.position;

                TweenPosition tempPosition = spriteList[i].GetComponent<TweenPosition>();
                tempPosition.duration = moveDuration;
                tempPosition.from = tempPosition.transform.localPosition;
                tempPosition.to = targetTransform.localPosition;
                tempPosition.animationCurve = moveCurve;
                TweenScale tempScale = spriteList[i].GetComponent<TweenScale>();
                tempScale.duration = scaleDuration;
                tempScale.from=Vector3.one;
                tempScale.to = Vector3.zero;
                tempScale.animationCurve = scaleCurve;
                spriteList[i].gameObject.SetActive(true);
                // The tweens are reset before playing, so a repeated Play starts again from the
                // slot.
                tempPosition.ResetToBeginning();
                tempPosition.PlayForward();
                tempScale.ResetToBeginning();
                tempScale.PlayForward();

            }
            // For example, with moveDuration 1 the delegates run at 0.5 seconds and the sprites
            // are hidden at 1.5 seconds.
            Invoke("PlayEffect", moveDuration*0.5f);
            Invoke("OnFinished", moveDuration+0.5f);
        }

        public void OnFinished()
        {
            for (int i = 0; i < spriteList.Count; i++)
            {
                spriteList[i].gameObject.SetActive(false);
            }         
        }

        public void PlayEffect()
        {
            EventDelegate.Execute(finshDelegate);
        }
    }
}
