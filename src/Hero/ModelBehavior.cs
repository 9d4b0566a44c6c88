/*
 * Spins a model around its vertical axis while dragged, ignoring input over the UI unless the
 * model itself is marked as UI.
 */
using UnityEngine;

namespace Zenlavio.Hero
{
    public class ModelBehavior : MonoBehaviour
    {
        public bool isDrag = false;
        public bool isUI = false;
        public float defaultSpeed = 30.0f;

        public virtual void ClickBehavior()
        {
            if (!isUI && UICamera.isOverUI)
            {
                return;
            }
        }

        public void Rotate(float fac)
        {
            if (!isUI && UICamera.isOverUI)
            {
                return;
            }
            if (isDrag)
            {
                // Example: speed 30, fac 2 and deltaTime 0.02 turn the model by -1.2 degrees.
                transform.Rotate(Vector3.up, -defaultSpeed * fac * Time.deltaTime);
            }
        }
    }
}
