/*
 * Shows a mask view and places copies of chosen objects under its core object; clicking any copy
 * closes the mask through UIMgr. Each copy takes its original's local position, rotation and
 * scale, and the list of originals is used only to warn about repeats.
 */
using UnityEngine;
using Zenlavio.UI;
using System.Collections.Generic;
using GameBase;


namespace Zenlavio.NewHand.View
{
    public class MaskView : MonoBehaviour
    {
        public static string PrefabPath = "ui/newhand/mask_view";

        public GameObject core;

        private List<GameObject> _exceptGameObjectList = new List<GameObject>();

        public void ExceptGameObject(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            // A repeat only logs a warning; the object is still added and copied again.
            if (_exceptGameObjectList.Contains(go))
            {
                MDebug.LogWarning("新手引导：你确定要再次把" + go + "ExceptGameObject吗？");
            }
            _exceptGameObjectList.Add(go);
             
            GameObject clone = UnityEngine.Object.Instantiate(go) as GameObject;
            clone.transform.SetParent(core.transform, false);
            Transform cloneTransform = clone.transform;
            Transform goTransform = go.transform;
            cloneTransform.localPosition = goTransform.localPosition;
            cloneTransform.localRotation = goTransform.localRotation;
            cloneTransform.localScale = goTransform.localScale;

            UIEventTrigger cloneEvent = clone.AddComponent<UIEventTrigger>();
            // The delegate finds CloseHandler by its name, so renaming that method breaks the
            // click.
            cloneEvent.onClick.Add(new EventDelegate(this, "CloseHandler"));
        }

        public void CloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
