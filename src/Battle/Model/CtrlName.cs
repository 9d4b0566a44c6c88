using Zenlavio.Game;

namespace Zenlavio.Battle.Model
{
	/// <summary>
	/// 战斗系统专用常量
	/// </summary>
    public class CtrlName
    {
        /// <summary>
        /// 采用第一帧（idle）显示
        /// </summary>
        public const string IDLE = "idle";
        /// <summary>
        /// 采用最后一帧（home）显示
        /// </summary>
        public const string HOME = "home";
        /// <summary>
        /// 采用特效URL能够显示的一帧数据
        /// </summary>
        public const string SHOW = "show";
        /// <summary>
        /// 采用动作播放
        /// </summary>
        public const string ALL = "all";
    }
}
