/*
 * Defines a UI sound switch state, where zero is Null, and a loading-view contract for current and
 * total counts.
 */
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public enum EUISoundType
    {
        Null = 0,
        On = 1,
        Off = 2,
    }

    public interface ILoadingView
    {
        int TotalNum { get; }
        void SetCurrNum(int currNum);
        void SetTotalNum(int totalNum);
        void Clear();
    }
}
