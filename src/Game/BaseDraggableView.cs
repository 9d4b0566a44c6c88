using UnityEngine;
namespace Zenlavio.Game
{
    /// <summary>
    /// 可以单个拖动及Grid拖动的界面基类
    /// </summary>
    public abstract class BaseDraggableView : BaseView
    {
        /// <summary>
        /// 改变英雄位置（格子）
        /// </summary>
        /// <param name="seatFrom">起始位置</param>
        /// <param name="seatTo">目标位置</param>
        public abstract void ChangeHeroSeat(int seatFrom, int seatTo);


        /// <summary>
        /// 拖到详情栏目时的处理
        /// </summary>
        /// <param name="seatTarget"></param>
        public abstract void RemoveHeroSeat(int seatTarget);
    }
}
