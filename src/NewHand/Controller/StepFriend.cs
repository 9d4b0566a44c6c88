/*
 * Guides the player to add a friend. After a story it highlights btnRBMenu, then btnSocial once
 * the submenu opens, then the fourth FriendView button, then the add button of one listed friend
 * entry. The two string-keyed notifications NEW_HAND_FRIEND_ADD_Tag and NEW_HAND_FRIEND_ADD_CLICK
 * drive the last stages. The click notification closes the guide and plays a story, and FinishStep
 * runs in that story's callback. Start calls RegisterStep and OnDestroy calls UnRegisterStep,
 * which remove the same four observers.
 */
using UnityEngine;
using System.Collections;

using System;

using System.Collections.Generic;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Recycle.View;
using Zenlavio.Hero.View;
using Zenlavio.EquipNew.View;
using Observers;
using Observers.Interfaces;
using Zenlavio.Game.Model;
using Zenlavio.Friend.View;
using Zenlavio.Util;
using Zenlavio.Story.Controller;

namespace Zenlavio.NewHand.Controller
{
    public class StepFriend : StepBaseParallel
    {
        //================================================================================//
        // unity monobehaviour

        protected override void Start()
        {
            base.Start();
            this.RegisterStep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterStep();
        }  

        //================================================================================//
        // register

        private void RegisterStep()
        {
            this.RegisterObserverMainUISubMenuOpened();
            Facade.Instance.RegisterObserver(FriendView.m_strPrefabPath, OpenedFriendView);
            Facade.Instance.RegisterObserver("NEW_HAND_FRIEND_ADD_Tag", AddFriendTagHandler);
            Facade.Instance.RegisterObserver("NEW_HAND_FRIEND_ADD_CLICK", AddFriendClickHandler);
        }

        private void UnRegisterStep()
        {
            // Every removal goes through Facade.Instance, so all four are skipped together when it
            // is null.
            if (Facade.Instance != null)
            {
                this.RemoveObserverMainUISubMenuOpened();
                Facade.Instance.RemoveObserver(FriendView.m_strPrefabPath, OpenedFriendView);
                Facade.Instance.RemoveObserver("NEW_HAND_FRIEND_ADD_Tag", AddFriendTagHandler);
                Facade.Instance.RemoveObserver("NEW_HAND_FRIEND_ADD_CLICK", AddFriendClickHandler);
            }
        }

        //==========================================================//
        // GamePlay

        protected override void OpenedMainUIView(Zenlavio.MainUI.MainUIView mainUIView)
        {
            this.PreOpenChildMainUIView();

            StoryController.instance.PlayStory(700000014, () =>
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnRBMenu.gameObject);
            });
        }

        protected override bool OpenedMainUISubMenu(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                Zenlavio.MainUI.MainUIView mainUIView = UIMgr.instance.Get<Zenlavio.MainUI.MainUIView>(Zenlavio.MainUI.MainUIView.PrefabPath);
                // This handler does not call OpenNewHandView. It only moves the highlight from
                // btnRBMenu to btnSocial.
                NewHandController.instance.ExceptGameObject(mainUIView.btnSocial.gameObject);
            }
            return true;
            }

        //========================================================================================//
        // process callback function

        private bool OpenedFriendView(INotification note) 
        {
            if (note.Type == ObServerType.Open)
            {
                NewHandController.instance.OpenNewHandView();

                this.StartCoroutine(OpenedFriendViewCoroutine());
                
             }


            return true;
        }

        IEnumerator OpenedFriendViewCoroutine() 
        {
            yield return new WaitForEndOfFrame();

            FriendView friendView = UIMgr.instance.Get<FriendView>(FriendView.m_strPrefabPath);

            // The entry at index 3 of m_button is the highlight target.
            GameObject go = friendView.m_button[3].gameObject;

            NewHandController.instance.ExceptGameObject(go);
        }

        private bool AddFriendTagHandler(INotification note) 
        {
            this.StartCoroutine(AddFriendTagHandlerCoroutine());
           
            return true;
        }

        IEnumerator AddFriendTagHandlerCoroutine() 
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            FriendView friendView = UIMgr.instance.Get<FriendView>(FriendView.m_strPrefabPath);

            GameObject go = null;
            // Takes whichever value the dictionary enumerates first. Dictionary order is not a
            // defined ordering, so this need not be the first row on screen.
            foreach (var kvp in friendView.m_gameObjectsDict)
            {
                go = kvp.Value;
                break;
            }

            // With no entries the guide is cleared and the step finished. yield break stops the
            // coroutine before GetComponent would be called on null.
            if (go == null)
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
                yield break;
            }

            FriendInfoTemplate friendInfoTemplate = go.GetComponent<FriendInfoTemplate>();
            NewHandController.instance.ExceptGameObject(friendInfoTemplate.m_addBtn.gameObject);
        }

        private bool AddFriendClickHandler(INotification note) 
        {
            // The overlay closes before the story, and FinishStep waits for the story's completion
            // callback.
            NewHandController.instance.CloseNewHandView();

            StoryController.instance.PlayStory(700000015, () =>
            {
                NewHandController.instance.FinishStep(this);
            });

            return true;
        }
    }
}
