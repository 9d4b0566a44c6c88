/*
 * Wraps one material slot of the strengthen screen. SetInfo creates a GameResBigView under this
 * transform on first use and reuses it afterwards, and CheckNeedRes forwards to that view.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.UI.Component;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;

namespace Zenlavio.Equip.View
{
    /// <summary>
    /// 装备强化 需求材料
    /// </summary>
    public class NeedResView : MonoBehaviour
    {
        private GameResBigView resView;

        public GameResBigView ResView
        {
            get { return resView; }
        }

        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="data"></param>
        public void SetInfo(GameResData data, float scale = 75)
        {
            // Created once; later calls only change the data, scale and flags.
            if (resView == null)
            {
                resView = GameResUtil.GetBaseResBigView(this.transform, true);
                resView.IsShowOwnAndCount = true;

            }
            resView.GameResData = data;
            resView.Scale = scale;
            resView.isEnabledCollider = true;
            resView.isShowResDrop = true;
        }

        /// <summary>
        /// 检查资源是否充足，并且根据【是否足够】显示对话框
        /// </summary>
        /// <param name="shouldDisplayLackHint">不足时是否显示对话框</param>
        /// <returns></returns>
        public bool CheckNeedRes(bool shouldDisplayLackHint = true)
        {
            // Returns false until SetInfo has run, since no view exists before then. The parameter
            // is not read.
            return resView != null && resView.CheckNeedRes();
        }

    }
}
