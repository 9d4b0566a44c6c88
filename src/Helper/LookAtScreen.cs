/*
 * Keeps this object turned the same way as a camera by copying the camera's world rotation every
 * frame, so flat content faces the view. Without an assigned target it looks each frame for the
 * battle camera first, then the home camera, and does nothing until one exists.
 */
using Zenlavio.Battle.Controller;
using Zenlavio.Home.Controller;
using UnityEngine;

namespace Zenlavio.Helper
{
    public class LookAtScreen : MonoBehaviour
    {
        public Transform targetTransform;

        public Vector3 offset = Vector3.zero;

        void Update()
        {
            if (targetTransform == null)
            {
                if (BattleCameraController.instance != null)
                {
                    targetTransform = BattleCameraController.instance.battleCamera.transform;
                }
                else if (HomeCameraController.instance != null)
                {
                    targetTransform = HomeCameraController.instance.homeCamera.transform;
                }
            }
            if (targetTransform == null)
            {
                return;
            }
            if (transform.rotation != targetTransform.rotation)
            {
                transform.rotation = targetTransform.rotation;
            }

        }
    }
}
