/*
 * Labels each button in btnList with BTN_ and its list index when the component starts, and logs
 * the index of a clicked button.
 */
using GameBase;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.MainUI
{
    public sealed class RightBtnList : MonoBehaviour
    {
        public List<UIButton> btnList;

        private void Start()
        {
            // Example: the third entry gets the label BTN_2. Each button needs a UILabel on itself
            // or a child.
            for (int i = 0, max = btnList.Count; i < max; ++i)
            {
                UIButton btn = btnList[i];
                btn.GetComponentInChildren<UILabel>().text = "BTN_" + i;
            }
        }

        public void ClickBtnTmp(UIButton btn)
        {
            // IndexOf gives -1 for a button that is not in btnList, which falls through to
            // default.
            int index = btnList.IndexOf(btn);
            MDebug.Log(this + ":" + index);
            switch (index)
            {
                case 0: break;
                case 1: break;
                case 2: break;
                case 3: break;
                case 4: break;
                case 5: break;
                case 6: break;
                case 7: break;
                default: break;
            }
        }
    }
}
