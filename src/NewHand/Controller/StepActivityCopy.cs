/*
 * Guides the player to an activity copy as a parallel step built on StepBaseParallel, whose
 * inherited _isFighted flag picks the branch. Before that flag is set, a story on the main UI
 * leads to the copy button, then the daily copy button in the battle type view, the first activity
 * chapter and the fight button. Once it is set, opening the chapter info view plays a closing
 * story and finishes the step. Start and OnDestroy call the base versions first and then register
 * or remove this step's three view observers.
 */
using Zenlavio.Game;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class StepActivityCopy : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            // Once _isFighted is set, the main UI gets no guidance at all.
            if (!_isFighted)
            {
                PreOpenChildMainUIView();
                StoryController.instance.PlayStory(700000022, delegate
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
            RegisterObserverSelectChallengeChapterView();
            RegisterObserverChapterInfoView();
        }

        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null)
            {
                RemoveObserverSelectBattleTypeView();
                RemoveObserverSelectChallengeChapterView();
                RemoveObserverChapterInfoView();
            }
        }

        protected override bool OpenSelectBattleTypeView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open" && !_isFighted)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenSelectBattleTypeViewCoroutine());
            }
            return true;
        }

        private IEnumerator OpenSelectBattleTypeViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
            // The button is picked by function type DailyCopymap rather than by a fixed index in
            // the battle type list.
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.GetButtonByFunc(FunctionType.DailyCopymap).gameObject, new Vector2(0f, -150f));
        }

        protected override bool OpenedSelectChallengeChapterView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open" && !_isFighted)
            {
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectChapterViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            // The mask is hidden during the 0.8 second wait and the following story, and it is
            // shown again only in the story's callback.
            NewHandController.instance.ShowMask(false);
            yield return new WaitForSeconds(0.8f);
            StoryController.instance.PlayStory(700000023, delegate
            {
                NewHandController.instance.ShowMask(true);
                SelectChallengeChapterView selectChallengeChapterView = UIMgr.instance.Get<SelectChallengeChapterView>("ui/map/select_challenge_chapter_view");
                // GetChild(0) is the first entry in the activity chapter grid.
                ChapterBtnView cbvRaw = selectChallengeChapterView.gdActivityChapters.GetChild(0).GetComponent<ChapterBtnView>();
                GameObject goChapter = NewHandController.instance.ExceptGameObject(cbvRaw.gameObject, new Vector2(0f, 50f));
                ChapterBtnView cbvClone = goChapter.GetComponent<ChapterBtnView>();
                // The clone is filled from the original button's m_ActivityInfo, and the original
                // is then hidden, so only the clone is visible and can be clicked.
                cbvClone.SetTempletValue(cbvRaw.m_ActivityInfo, 0, 0f);
                cbvRaw.gameObject.SetActive(false);
            });
        }

        protected override bool OpenedChapterInfoView(Observers.Interfaces.INotification note)
        {
            // The opening is not filtered by _isFighted here, because the coroutine handles both
            // the guided case and the finishing case.
            if (note.Type == "open")
            {
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedChapterInfoViewCoroutine()
        {
            if (!_isFighted)
            {
                NewHandController.instance.OpenNewHandView();
                yield return new WaitForEndOfFrame();
                ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
                // m_FightBtn is passed directly, unlike the other steps, which highlight the fight
                // label's parent.
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_FightBtn);
            }
            else
            {
                yield return new WaitForEndOfFrame();
                // After the fight, story 700000024 plays, and its callback clears the highlight,
                // hides the mask and finishes the step.
                StoryController.instance.PlayStory(700000024, delegate
                {
                    NewHandController.instance.ClearExceptGameObject();
                    NewHandController.instance.ShowMask(false);
                    NewHandController.instance.FinishStep(this);
                });
            }
        }
    }
}
