/*
 * Draws the beginner-guide overlay: a mask, a pointing arrow, a drag arrow and a talking guide
 * character. ExceptGameObject copies a real UI object into the overlay's core, hooks the copy to
 * the original's event handlers and sorts it above the mask so the player can press it. Update
 * then moves each copy onto its original every frame. The two lists hold originals and their
 * copies at matching indexes, and every add and removal keeps them in step. ClearExceptGameObject
 * destroys the copies, and OnDestroy tells NewHandController that the view is closing.
 */
using UnityEngine;
using Zenlavio.UI;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.UI.Component;
using GameBase;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Controller;
using Zenlavio.Hero;

namespace Zenlavio.NewHand.View
{
    public class NewHandView : MonoBehaviour
    {
        public static string PrefabPath = "ui/newhand/newhand_view";

        public GameObject core;
        public GameObject maskObj;
        public UISprite maskSprite;
        public ArrowAutoRotation arrowObj;
        public TweenPosition arrowDrag;
        public GameObject guiderObj;
        public UITexture guiderAvatar;
        public UILabelWithUISprite guiderUILabelWithUISprite;

        /// <summary>
        /// Originals passed to ExceptGameObject; entry i pairs with entry i of
        /// _exceptCloneGameObjectList.
        /// </summary>
        private List<GameObject> _exceptGameObjectList = new List<GameObject>();
        private List<GameObject> _exceptCloneGameObjectList = new List<GameObject>();

        void Awake()
        {
            // The guide's avatar material is loaded once by hero body name, and the drag arrow
            // starts hidden until ShowDragArrow is called.
            guiderAvatar.material = HeroUtil.LoadHeroBodyMat("body_diaochan");
            HideDragArrow();
        }

        void Update()
        {
            int l = _exceptCloneGameObjectList.Count;
            if (l == 0)
            {
                return;
            }
            for (var i = 0; i < l; i++)
            {
                // A copy whose original has been destroyed keeps its last position.
                GameObject go = _exceptGameObjectList[i];
                if (go == null)
                {
                    continue;
                }
                Transform original = go.transform;
                Transform clone = _exceptCloneGameObjectList[i].transform;
                // World position and rotation are copied directly. Scale is the original's world
                // scale divided by the UI root's x scale, so an original with world scale 0.005
                // under a root scaled 0.005 gets local scale 1.
                clone.position = original.position;
                clone.rotation = original.rotation;
                clone.localScale = original.lossyScale / UIMgr.instance.root.localScale.x;
                Vector3 p = clone.localPosition;
                // Depth is set to zero in the copy's local space so the copy stays on the
                // overlay's plane.
                p.z = 0;
                clone.localPosition = p;
            }
        }

        public void ShowMask(bool show)
        {
            maskObj.SetActive(show);
        }

        public void ShowDragArrow(Vector3 from, Vector3 to)
        {
            // With worldSpace on, the tween reads from and to as world positions rather than local
            // ones.
            arrowDrag.worldSpace = true;
            arrowDrag.from = from;
            arrowDrag.to = to;
            arrowDrag.gameObject.SetActive(true);
        }

        public void HideDragArrow()
        {
            arrowDrag.gameObject.SetActive(false);
        }

        public void SetMaskAlpha(float alpha)
        {
            maskSprite.alpha = alpha;
        }

        public GameObject ExceptGameObject(GameObject go, Vector2 arrowOffset)
        {
            GameObject clone = ExceptGameObject(go);

            // The arrow offset is set even when the returned copy is null, that is, when go is
            // null or was already excepted.
            arrowObj.offset = arrowOffset;

            return clone;
        }

        public GameObject ExceptGameObject(GameObject go)
        {
            if (go == null)
            {
                return null;
            }
            // An object that is already excepted returns null and is not copied again.
            if (_exceptGameObjectList.Contains(go))
            {
                return null;
            }
            _exceptGameObjectList.Add(go);

            GameObject clone = UnityEngine.Object.Instantiate(go) as GameObject;
            _exceptCloneGameObjectList.Add(clone);
            // Parented with worldPositionStays false; Update sets the copy's real placement on
            // every frame after this.
            clone.transform.SetParent(core.transform, false);

            // Drag-scroll components are switched off on the copy so dragging it does not scroll a
            // list underneath.
            UIDragScrollView[] view = clone.GetComponentsInChildren<UIDragScrollView>();
            for (var i = 0; i < view.Length; i++)
            {
                view[i].enabled = false;
            }

            // The copy gets sorting order 720 on the layer of the original's top-level panel under
            // the UI root, or layer 0 when the original is not under the root.
            Transform belongTransform = FindBelongTransform(go.transform);
            UIMgr.instance.SetSortingOrder(clone, 720, belongTransform == null ? 0 : UIMgr.instance.GetOriginalLayer(belongTransform.gameObject));

            // The copy shares the original's listener lists, so pressing it runs the same handlers
            // as pressing the original. Instantiate copies components, so the original has every
            // component the copy has.
            UIButton cloneButton = clone.GetComponent<UIButton>();
            if (cloneButton != null)
            {
                UIButton orginalButton = go.GetComponent<UIButton>();
                cloneButton.onClick = orginalButton.onClick;
                cloneButton.onPress = orginalButton.onPress;
            }

            UIToggle cloneToggle = clone.GetComponent<UIToggle>();
            if (cloneToggle != null)
            {
                UIToggle orginalToggle = go.GetComponent<UIToggle>();
                cloneToggle.onChange = orginalToggle.onChange;
            }

            UIEventTrigger cloneUIEventTrigger = clone.GetComponent<UIEventTrigger>();
            if (cloneUIEventTrigger != null)
            {
                UIEventTrigger orginalUIEventTrigger = go.GetComponent<UIEventTrigger>();
                cloneUIEventTrigger.onClick = orginalUIEventTrigger.onClick;
                cloneUIEventTrigger.onDeselect = orginalUIEventTrigger.onDeselect;
                cloneUIEventTrigger.onDoubleClick = orginalUIEventTrigger.onDoubleClick;
                cloneUIEventTrigger.onDrag = orginalUIEventTrigger.onDrag;
                cloneUIEventTrigger.onDragEnd = orginalUIEventTrigger.onDragEnd;
                cloneUIEventTrigger.onDragOut = orginalUIEventTrigger.onDragOut;
                cloneUIEventTrigger.onDragOver = orginalUIEventTrigger.onDragOver;
                cloneUIEventTrigger.onDragStart = orginalUIEventTrigger.onDragStart;
                cloneUIEventTrigger.onHoverOut = orginalUIEventTrigger.onHoverOut;
                cloneUIEventTrigger.onHoverOver = orginalUIEventTrigger.onHoverOver;
                cloneUIEventTrigger.onPress = orginalUIEventTrigger.onPress;
                cloneUIEventTrigger.onRelease = orginalUIEventTrigger.onRelease;
                cloneUIEventTrigger.onSelect = orginalUIEventTrigger.onSelect;
            }
            
            // The pointing arrow always follows the most recent copy.
            arrowObj.TargetGo = clone;

            GameResBigView cloneGameResBigView = clone.GetComponent<GameResBigView>();
            if (cloneGameResBigView != null)
            {
                GameResBigView orginalView = go.GetComponent<GameResBigView>();
                cloneGameResBigView.GameResData = orginalView.GameResData;
                cloneGameResBigView.onClickAction = orginalView.onClickAction;
                cloneGameResBigView.onClickAction1 = orginalView.onClickAction1;
                // The copy's collider is turned on so it takes clicks above the mask.
                cloneGameResBigView.isEnabledCollider = true;
            }

            return clone;
        }

        /// <summary>
        /// Walks up the parents to the UI root and returns the root's child on that path. For
        /// root/Panel/Button it gives Panel; if the root is never reached it gives null.
        /// </summary>
        private Transform FindBelongTransform(Transform t)
        {
            Transform parent = t.parent;
            if (parent == null)
            {
                return null;
            }
            else
            {
                if (parent == UIMgr.instance.root)
                {
                    return t;
                }
                else
                {
                    return FindBelongTransform(parent);
                }
            }
        }

        /// <summary>
        /// Destroys every copy, empties both lists and detaches the arrow; the originals are left
        /// untouched.
        /// </summary>
        public void ClearExceptGameObject()
        {
            for (var i = 0; i < _exceptCloneGameObjectList.Count; i++)
            {
                UnityEngine.Object.Destroy(_exceptCloneGameObjectList[i]);
            }

            _exceptCloneGameObjectList.Clear();
            _exceptGameObjectList.Clear();
            arrowObj.TargetGo = null;
        }

        /// <summary>
        /// Expects a copy returned by ExceptGameObject, because only the copy list is searched; any
        /// other object is ignored.
        /// </summary>
        public void ClearExceptGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }
            int index = _exceptCloneGameObjectList.IndexOf(go);
            if (index >= 0)
            {
                _exceptCloneGameObjectList.RemoveAt(index);
                _exceptGameObjectList.RemoveAt(index);
                UnityEngine.Object.Destroy(go);
            }
        }

        public void GuiderTalk(uint contentId, Vector3 position)
        {
            // Zero hides the guide. Any other id is a language id for the text and is also
            // appended to the story sound path to pick the voice effect.
            if (contentId == 0)
            {
                guiderObj.SetActive(false);
            }
            else
            {
                guiderObj.SetActive(true);
                guiderUILabelWithUISprite.text = Language.GetLanguageById(contentId);
                guiderObj.transform.localPosition = position;
                SoundMgr.PlayEff(guiderObj, "/story/story_" + contentId);
            }
        }

        void OnDestroy()
        {
            // NewHandController可能会被提前销毁
            if (NewHandController.instance != null)
            {
                NewHandController.instance.CloseNewHandView();
            } 
        }
    }
}
