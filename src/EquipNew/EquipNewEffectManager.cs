/*
 * Rotates a set of EquipNewEffect items so that only one plays its fade cycle at a time. AddItem
 * hides each new widget and starts the rotation when the second item arrives. Each finished effect
 * then calls Switch, which advances a wrapping index and starts the next item.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zenlavio.EquipNew {
    public class EquipNewEffectManager : MonoBehaviour {


        [HideInInspector]
        public List<EquipNewEffect> itemList;
        private int index;

        void Awake() {
            itemList = new List<EquipNewEffect>();
        }

        /// <summary>
        /// Duplicates are ignored. With a single item Switch is never called here, so nothing
        /// animates.
        /// </summary>
        public void AddItem(EquipNewEffect item) {
            if (itemList.Contains(item)) { return; }
            itemList.Add(item);
            item.widget.alpha = 0f;
            if (itemList.Count == 2) {
                Switch();
            }

        }

        public void Remove() {
            if (itemList != null) {
                itemList.Clear();
            }
        }

        void OnDestroy() {
            itemList.Clear();
        }

        public void Switch() {
            if (itemList.Count == 0) { return; }
            // index starts at 0, so the first Switch plays item 1, not item 0.
            index++;
            if (index >= itemList.Count) {
                index = 0;            
            }

            PlayNext();

        }

        private void PlayNext() {
            itemList[index].Begin();
            
        }

        /// <summary>
        /// Stops every effect, restores alpha, hides the widget objects and empties the list.
        /// Remove above only empties the list and leaves running effects alone.
        /// </summary>
        public void Reset() {
            for (int i = 0, n = itemList.Count; i < n; i++) {
                itemList[i].widget.alpha = 1;
                itemList[i].Remove();
                itemList[i].widget.gameObject.SetActive(false);

            }
            itemList.Clear();
            index = 0;
        }
    }
}
