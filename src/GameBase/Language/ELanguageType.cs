/*
 * Languages by locale code take values 1 to 5; none is 0, and Max is 6, one past the last.
 */
using UnityEngine;
using GameBase;
using GameBase.ObjectPool;

namespace GameBase.Language
{
    /// <summary>
    /// 多语言类型
    /// </summary>
    public enum ELanguageType
    {
        none = 0,
        zh_cn = 1,
        zh_tw = 2,
        en_us = 3,
        th_th = 4,
        vi_vn = 5,

        Max = 6
    }
}
