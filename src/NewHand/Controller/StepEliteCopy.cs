/*
 * Leads the player through the elite copy in this order: story 700000018, the copy button, the
 * first battle type, the elite button in chapter selection, the first chapter after an elite
 * refresh, then the fight button in chapter info. Most handlers wait one frame before fetching
 * their view from UIMgr. Once _isFighted is set, the battle-type and chapter-select handlers do
 * nothing, and opening chapter info plays story 700000019 and finishes the step. Besides the base
 * helpers, RegisterStep subscribes RefreshedEliteChapters directly to
 * NEW_HAND_REFRESHED_CHAPTER_LIST, and UnRegisterStep removes it the same way.
 */
using Zenlavio.EquipNew.View;
using Zenlavio.Hero.View;
using Zenlavio.MainUI;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using MDebug;
using Zenlavio.Game;
using System.Collections.Generic;
using Observers.Interfaces;
using Observers;
using UnityEngine;
using Zenlavio.Game.Model;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 新手指引-精英副本
    /// </summary>
    public class StepEliteCopy : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            // After a fight the main UI shows nothing; the step carries on only when chapter info
            // opens.
            if (!_isFighted)
            {
                PreOpenChildMainUIView();

                StoryController.instance.PlayStory(700000018u, () =>
                {
                    NewHandController.instance.OpenNewHandView();
                    NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
                });
            }
        }

        protected override void Start()
        {
            base.Start();
            RegisterStep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterStep();
        }

        private void RegisterStep()
        {
            RegisterObserverSelectBattleTypeView();
            RegisterObserverSelectChapterView();
            RegisterObserverChapterInfoView();
            Facade.Instance.RegisterObserver(NewHandController.NEW_HAND_REFRESHED_CHAPTER_LIST, RefreshedEliteChapters);
        }

        private void UnRegisterStep()
        {
            if (Facade.Instance != null)
            {
                RemoveObserverSelectBattleTypeView();
                RemoveObserverSelectChapterView();
                RemoveObserverChapterInfoView();
                Facade.Instance.RemoveObserver(NewHandController.NEW_HAND_REFRESHED_CHAPTER_LIST, RefreshedEliteChapters);
            }
        }

        protected override bool OpenSelectBattleTypeView(INotification note)
        {
            if (note.Type == _open && !_isFighted)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenSelectBattleTypeViewCoroutine());
            }
            return true;
        }

        private System.Collections.IEnumerator OpenSelectBattleTypeViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>(SelectBattleTypeView.PREFAB_PATH);
            // Points at whichever battle type is first in battleTypes, with the same (0, -150)
            // offset the crusade step uses.
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.battleTypes[0].gameObject, new Vector2(0, -150f));
        }

        protected override bool OpenedSelectChapterView(INotification note)
        {
            if (note.Type == _open && !_isFighted)
            {
                NewHandController.instance.OpenNewHandView();
                // The string overload of StartCoroutine finds the method by name at run time, so
                // renaming OpenedSelectChapterViewCoroutine without changing this string stops the
                // coroutine from starting.
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private System.Collections.IEnumerator OpenedSelectChapterViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>(SelectChapterView.m_strPrefabPath);
            NewHandController.instance.ExceptGameObject(selectChapterView.eliteTypeBtn);
        }

        private bool RefreshedEliteChapters(INotification note)
        {
            // Acts only when the boxed body is the int 2. Every other refresh is ignored but still
            // returns true.
            if ((int)note.Body == 2)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine("RefreshedEliteChaptersCoroutine");
            }
            return true;
        }

        private System.Collections.IEnumerator RefreshedEliteChaptersCoroutine()
        {
            yield return new WaitForEndOfFrame();
            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>(SelectChapterView.m_strPrefabPath);
            // Highlights the first child of the chapter grid, which must carry a ChapterBtnView.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        protected override bool OpenedChapterInfoView(INotification note)
        {
            // Any open of chapter info starts the coroutine. The fought check runs inside the
            // coroutine, on its first step and before any frame is waited.
            if (note.Type == _open)
            {
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }

        private System.Collections.IEnumerator OpenedChapterInfoViewCoroutine()
        {
            if (!_isFighted)
            {
                NewHandController.instance.OpenNewHandView();
                yield return new WaitForEndOfFrame();
                ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>(ChapterInfoView.m_strPrefabPath);
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_FightBtn);
            }
            else
            {
                // The guide view is closed both before and after story 700000019, and FinishStep
                // then ends the step.
                NewHandController.instance.CloseNewHandView();
                yield return new WaitForEndOfFrame();
                //剧情提示
                StoryController.instance.PlayStory(700000019u, () =>
                {
                    NewHandController.instance.CloseNewHandView();
                    NewHandController.instance.FinishStep(this);
                });
            }

        }
    }
}
