/*
 * Shows one buff slot in the buy view: its star price, its icon, its first property line and a
 * mark for the selected slot. SetData pulls the buff by index from the controller and hides the
 * mark. RefreshChosenMark then shows the mark only on the slot whose index matches the chosen one.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio;
using Zenlavio.Uncharted.Controller;
using Zenlavio.Uncharted.Model;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedBuffTemplate : MonoBehaviour
    {
        #region field
        public UILabel lbRequireStarCount;
        public UISprite spIcon;
        public UILabel lbPropName;
        public UILabel lbPropValue;

        public GameObject goChosenMark;

        private int _buffIndex;
        #endregion

        #region property
        public int BuffIndex
        {
            get
            {
                return _buffIndex;
            }
        }
        #endregion

        #region method
        public void SetData(int index)
        {
            _buffIndex = index;
            UnchartedBuffData data = UnchartedController.instance.GetBuffDataAt(index);
            lbRequireStarCount.text = data.requireStarCount.ToString();
            UIUtil.SetBuffIcon(spIcon, data.iconName);
            List<string> valueNameList, valueList;
            // Only the first name and value pair is shown, and both labels are blanked when there
            // are no pairs.
            UIUtil.ReadPropertyValue(out valueNameList, out valueList, data.pdBaseValue, data.pdBasePercent);
            if (valueNameList != null && valueList != null && 
                valueNameList.Count > 0 && valueList.Count > 0)
            {
                lbPropName.text = valueNameList[0];
                lbPropValue.text = 
                    Language.GetLanguageById(15004007, valueList[0]);
            }
            else
            {
                lbPropName.text = string.Empty;
                lbPropValue.text = string.Empty;
            }
            goChosenMark.SetActive(false);
        }

        internal void RefreshChosenMark(int buffIndex)
        {
            // Called on every slot after a choice, so the mark moves to the chosen slot and is
            // cleared from the others.
            goChosenMark.SetActive(_buffIndex == buffIndex);
        }
        #endregion
    }
}
