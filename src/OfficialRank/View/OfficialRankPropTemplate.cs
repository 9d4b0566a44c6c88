/*
 * Fills one stat row, with its name, value and bar, from the proxy's display values for a stat
 * index.
 */
using UnityEngine;
using Zenlavio.OfficialRank.Model;

namespace Zenlavio.OfficialRank.View
{
    public class OfficialRankPropTemplate : MonoBehaviour
    {
        public UILabel propNameLabel;
        public UILabel propValueLabel;
        public UIProgressBar propProgressBar;

        public void SetData(byte propIndex)
        {
            string propName;
            uint propValue;
            uint totalValue;
            OfficialRankProxy.instance.ReadDisplayPropByIndex(propIndex, out propName, out propValue, out totalValue);
            propNameLabel.text = propName;
            propValueLabel.text = propValue.ToString();
            // The bar shows the current value as a share of the all-rank total; for example, 120
            // of 480 gives 0.25. A zero value gives 0 directly, which also avoids 0/0 when the
            // total is zero.
            propProgressBar.value = propValue != 0 ? (float)propValue / (float)totalValue : 0.0f;
        }
    }
}
