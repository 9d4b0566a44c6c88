/*
 * A UI mask that blocks input on screen elements underneath; the ShowSecond setter can schedule
 * its own hiding through Alert.HideMaskView.
 */
using GameBase.ResMgr;
using Zenlavio.Battle;
using Zenlavio.EquipNew;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Controller;
using UnityEngine;

namespace Zenlavio.UI.Component
{
    /// <summary>
    /// 用于在一些地方隐藏不需要操作的UI（以免误操作）
    /// 使用：
    /// UIMgr.instance.AddGameObject(GameBase.ResMgr.ResMgr.instance.Load<GameObject>(MaskView.PrefabPath), true);
    /// </summary>
    public class MaskView : MonoBehaviour
    {
        #region 摄像机遮罩
        /// <summary>
        /// 创建遮罩
        /// </summary>
        public const string PrefabPath = "ui/mask/mask_view";

        private float _showSecond;
        /// <summary>
        /// Each set cancels any pending hide; a positive value schedules a new one after that many
        /// seconds, and zero or less leaves the mask up.
        /// </summary>
        public float ShowSecond
        {
            get
            {
                return _showSecond;
            }
            set
            {
                _showSecond = value;
                CancelInvoke("HideMaskView");
                if (_showSecond > 0)
                {
                    Invoke("HideMaskView", _showSecond);
                }
            }
        }

        /// <summary>
        /// Invoked by name from ShowSecond, so renaming it breaks the scheduled hide.
        /// </summary>
        private void HideMaskView()
        {
            Zenlavio.Util.Alert.HideMaskView();
        }
        #endregion
    }
}
