/*
 * Copies the target's world rotation onto this object every frame, in the editor too; without a
 * target it does nothing.
 */
using UnityEngine;

namespace Zenlavio.Helper
{
    [ExecuteInEditMode]
    public class RotateWithTarget : MonoBehaviour
    {
        public Transform targetTransfrom;

        void Update()
        {
            if (targetTransfrom == null)
            {
                return;
            }
            transform.rotation = targetTransfrom.rotation;
        }
    }
}
