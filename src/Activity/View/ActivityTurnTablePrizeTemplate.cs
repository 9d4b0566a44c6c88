/*
 * Shows all award descriptions from ActivityProxy.awardDescDic joined into one label, in the
 * dictionary's enumeration order. Init fills the label only on its first call; UpdateInfo can be
 * called directly to rebuild the text.
 */
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityTurnTablePrizeTemplate : MonoBehaviour
    {
        public UILabel prizeInfo;
        bool isInit;

        public void Init()
        {
            if (isInit) return;

            isInit = true;

            UpdateInfo();
        }

        public void UpdateInfo()
        {
            prizeInfo.text = string.Empty;
            foreach (var item in ActivityProxy.instance.awardDescDic)
            {
                prizeInfo.text += item.Value;
            }
        }
    }
}
