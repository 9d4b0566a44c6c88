/*
 * Defines shared delegate signatures whose names spell out the return type and then the parameter
 * types; for example, VOID_UINT_BOOL_delegate takes a uint and a bool and returns nothing.
 */
using System;


namespace Zenlavio.Game
{
    /// <summary>
    /// 游戏逻辑相关委托
    /// </summary>
    public class DelegatesDefine
    {
        #region [game]

        public delegate void VOID_VOID_delegate();
        public delegate void VOID_UINT_delegate(UInt32 val);
        public delegate void VOID_INT_delegate(int val);
        public delegate void VOID_BOOL_delegate(bool val);

        public delegate bool BOOL_VOID_delegate();
        public delegate void VOID_UINT_BOOL_delegate(UInt32 val,bool val2);

        #endregion

    }
}
