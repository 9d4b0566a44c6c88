using UnityEngine;
namespace GameBase.BT
{
    /// <summary>
    /// 节点状态
    /// 0.Waitting: 空闲 
    /// 1.Running: 执行中
    /// 2.Success: 执行结束，成功
    /// 3.Failure: 执行结束，失败
    /// </summary>
    public enum ENodeStatus
    {
        /// <summary>
        /// Waitting is 0, so a fresh status reads as idle.
        /// </summary>
        Waitting = 0,
        Running,
        Success,
        Failure
    }
}
