/*
 * Fades a widget in, holds it, fades it out, then calls its manager so the next effect in the
 * rotation starts. Begin arms a 0.5 s fade-in that Update drives, and Update only runs while
 * isOpen is true. The end of each fade sets isSwitch, and SetNext advances a two-step counter.
 * After the fade-in, Invoke waits one second before the fade-out starts; after the fade-out the
 * widget is hidden and manager.Switch is called. Remove cancels a pending Invoke and stops the
 * animation.
 */
using UnityEngine;

namespace Zenlavio.EquipNew {
    public class EquipNewEffect : MonoBehaviour {
        public EquipNewEffectManager manager;
        public UIWidget widget;
        private int index;
        private float duration = 0.5f;
        private float delay = 1.0f;
        public float mfactor = 0f;
        private bool isUp = false;

        private bool isSwitch = false;
        [HideInInspector]
        public bool isOpen;

        float a;



        void Awake() {
            mfactor = 0;
            
        }

        void OnDestroy() {
            Remove();
        }

        public void Begin() {
            index = 0;
            isSwitch = false;
            mfactor = duration;
            isUp = true;
        }

        /// <summary>
        /// Counts finished fades. Step 1 comes after the fade-in hold and starts the fade-out; step
        /// 2 ends the cycle with the widget hidden and asks the manager for the next item.
        /// </summary>
        private void SetNext() {
            index++;
            if (index == 2) {
                mfactor = 0;
                index = 0;
                SetColor();
                manager.Switch();
                return;

            }
            else {
                isUp = !isUp;
                mfactor = duration;
            }
        }


        void Update() {
            if (isOpen == false) { return; }
            // mfactor counts down from duration. While it is 0, including the one-second hold,
            // this block does nothing.
            if (mfactor > 0) {
                mfactor -= Time.deltaTime;
                if (isUp) {
                    // Sample eases from 0 at the start (ratio 1) to 1 at the end (ratio 0), so
                    // isUp fades in; the else branch mirrors it to fade out.
                    a = Sample(mfactor / duration);

                }
                else {
                    a = 1 - Sample(mfactor / duration);
                }

                if (mfactor <= 0) {
                    isSwitch = true;
                }

                a = Mathf.Clamp01(a);
                widget.alpha = a;
            }

            // Snaps alpha to the exact end value, because the last frame may stop short of 0 or 1.
            if (isSwitch) {
                mfactor = 0;
                if (isUp) {
                    widget.alpha = 1;
                }
                else {
                    SetColor();
                }
                isSwitch = false;

                if (isUp) {
                    Invoke("SetNext", delay);
                }
                else {
                    SetNext();
                }

            }
        }

        /// <summary>
        /// Returns sin(π/2·(1−f)) with f clamped to [0,1]. For example, f=1 gives 0, f=0.5 gives
        /// about 0.71 and f=0 gives 1, which is an ease-out curve.
        /// </summary>
        private float Sample(float factor) {
            float fractionalPart = Mathf.Clamp01( factor);
          
            fractionalPart = Mathf.Sin((float)(Mathf.PI / 2 * (1 - fractionalPart)));
            return fractionalPart;
        }


        public void Remove() {
            CancelInvoke();
            mfactor = 0;
            isSwitch = false;
            isUp = true;
        }

        public void SetColor() {
            widget.alpha = 0;
        }
    }
}
