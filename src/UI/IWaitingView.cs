/*
 * Sets UI layer values, with panels spanning 100 to 699 and overlays above them, and a
 * waiting-view contract with a finish call.
 */
using UnityEngine;

namespace Zenlavio.UI
{
    public enum EUILayer
    {
        MainUI = 0,
        PanelMin = 100,
        PanelMax = 699,
        TIPS = 700,
        NewHand = 720,
        Select = 740,
        FlyWord = 760,
        Notice = 780,
        Loading = 800,
    }

    public interface IWaitingView
    {
        bool NeedWaiting { get; set; }
        void DoWaitingFinsh();
    }
}
