/*
 * Behaviour-tree action that moves a soldier off a spot where it overlaps a friendly soldier while
 * it has a move target. OnStart builds an offset from the target along the x axis, marks the
 * soldier as adjusting, and picks a first candidate spot. OnUpdate then steps toward that spot
 * each frame. When the distance stops shrinking, it snaps to the spot, rechecks for overlap, and
 * either searches for the next candidate or faces the target and succeeds. Each new candidate
 * rotates the offset a further step around the target; exhausting the attempts flips the turning
 * direction, and a second exhaustion shrinks the collision radius. OnReset restores the state so
 * the node can be reused.
 */
using GameBase;
using GameBase.BT;
using GameBase.BT.Actions;
using UnityEngine;

namespace Zenlavio.Battle.Soldier.AI
{
    //战士调整位置
    public class AdjustPos : Action<SoldierInstance>
    {
        public AdjustPos()
        {

        }

        /// <summary>
        /// Base collision size; shrinking below applies to this instance's copy, which OnReset
        /// restores.
        /// </summary>
        static float BODY_SIZE = 1.5f;
        /// <summary>
        /// Each instance's own collision radius. It shrinks by 0.7 per repeated exhaustion (1.5 →
        /// 1.05 → 0.735) and is restored by OnReset.
        /// </summary>
        float _bodySize = BODY_SIZE;

        //调整位置的状态
        public enum EAdjustStatus
        {
            //等待
            Waiting,
            //调整位置
            Adjusting
        }

        //最大计算移动位置的时间
        const int _findAdjustPosTimeMax = 25;
        //计算移动位置的时间
        int _findAdjustPosTime = 0;

        //速度
        Vector3 _speed = Vector3.zero;
        //之前到目标的距离
        float _lastDistance = float.MaxValue;

        //是否改变移动的方向
        bool _moveAngelChanged = false;
        //调整位置
        Vector3 _adjustPos;
        //相对目标的偏移向量
        Vector3 _directionV3;
        //移动的角度
        float _moveAngel = float.NaN;

        protected override ENodeStatus OnStart()
        {
            //如果没有攻击的目标，就说明不用去调整了
            if (null == Context.moveTarget)
            {
                return ENodeStatus.Success;
            }

            //如果不是与自己相碰就不用再进行调整了
            if (!IsIntersect(Context.transform.localPosition))
            {
                return ENodeStatus.Success;
            }

            var targetPos = Context.moveTarget.transform.localPosition;
            var fromPos = Context.transform.localPosition;
            // Example: from (0,0,0) with the target at (4,0,3), the distance 5 becomes 4.995. The
            // offset points from the target back toward the soldier's x side, giving (−4.995, 0,
            // 0) with a 3-degree turning step.
            float dis = Vector3.Distance(targetPos, fromPos) * 0.999f;// 往后退一丝丝，免得出问题

            _directionV3 = Vector3.zero;

            //根据自己与目标的相对位置决定偏移方向和旋转方向
            if (fromPos.x < targetPos.x)
            {
                _directionV3.x = -dis;
                if (fromPos.z < targetPos.z)
                {
                    _moveAngel = 3;
                }
                else
                {
                    _moveAngel = -3;
                }
            }
            else
            {
                _directionV3.x = dis;
                if (fromPos.z < targetPos.z)
                {
                    _moveAngel = -3;
                }
                else
                {
                    _moveAngel = 3;
                }
            }
            Context.isAdjustingPos = true;
            _adjustPos = FindAdjustPos();
            _speed = (_adjustPos - Context.transform.localPosition).normalized * Context.BattleSoldierInfo.moveSpeed;

            // Running the first update with zero delta records the starting distance without
            // moving the soldier.
            return OnUpdate(0f);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            //如果没有对像就结束
            if (null == Context.moveTarget)
            {
                Context.isAdjustingPos = false;
                return ENodeStatus.Success;
            }

            var dis = Vector3.Distance(Context.transform.localPosition, _adjustPos);
            //如果到调整点的距离不再减少，就说明已经到达
            if (dis > _lastDistance)
            {
                // Overshooting is treated as arrival, so the soldier is snapped exactly onto the
                // candidate spot.
                Context.transform.localPosition = _adjustPos;
                //如果这个位置仍然相交就重新搜索
                if (IsIntersect(Context.transform.localPosition))
                {
                    _adjustPos = FindAdjustPos();
                    _speed = (_adjustPos - Context.transform.localPosition).normalized * Context.BattleSoldierInfo.moveSpeed;
                    return ENodeStatus.Running;
                }
                else
                {
                    if (Context.moveTarget.transform.localPosition != Context.transform.localPosition)
                    {
                        Context.transform.localRotation = Quaternion.LookRotation(Context.moveTarget.transform.localPosition - Context.transform.localPosition);
                    }
                    Context.PlayAni("idle_attack");
                    Context.isAdjustingPos = false;
                    return ENodeStatus.Success;
                }
            }

            _lastDistance = dis;
            Context.transform.localPosition += deltaTime * _speed;

            if (_adjustPos != Context.transform.localPosition)
            {
                Context.transform.localRotation = Quaternion.LookRotation(_adjustPos - Context.transform.localPosition);
            }
            
            return ENodeStatus.Running;
        }

        //搜索移动的具体位置
        Vector3 FindAdjustPos()
        {
            //y轴的旋转
            Vector3 newV3 = Quaternion.Euler(0, _moveAngel * _findAdjustPosTime, 0) * _directionV3;
            _findAdjustPosTime++;

            return Context.moveTarget.transform.localPosition + newV3;
        }

        //调整后的位置是否有相交
        bool IsIntersect(Vector3 pos)
        {
            //如果 摸索的时间 大于等于上限
            if (_findAdjustPosTime >= _findAdjustPosTimeMax)
            {
                if (_moveAngelChanged)
                {
                    //换过方向之后仍然找不到位置时，将碰撞体的大小缩小为0.7倍
                    _bodySize *= 0.7f;
                }

                _moveAngelChanged = true;
                _moveAngel = -_moveAngel;
                _findAdjustPosTime = 1;
                MDebug.LogWarning("adjustErr" + Context.BattleSoldierInfo.soldierName);
                return true;
            }
            //仅与我方的士兵判断碰撞
            var soliderList = Model.BattleProxy.instance.GetPartnerSoldierList(Context);
            // Only partners are checked, and partners that are adjusting themselves are ignored,
            // so two adjusting soldiers never block each other.
            for (int i = 0, len = soliderList.Count; i < len; i++)
            {
                var soldier = soliderList[i];
                if (soldier == Context)
                {
                    continue;
                }
                if (soldier.isAdjustingPos)
                {
                    continue;
                }
                if (Vector3.Distance(soldier.transform.localPosition, pos) < _bodySize)
                {
                    return true;
                }
            }

            return false;
        }

        protected override void OnReset()
        {
            // Clears every search field, including the radius, so a reused node starts from the
            // full size and the original turning direction.
            _speed = Vector3.zero;
            _lastDistance = float.MaxValue;
            _moveAngel = float.NaN;
            _findAdjustPosTime = 0;
            _bodySize = BODY_SIZE;
            _moveAngel = float.NaN;
            _moveAngelChanged = false;
        }
    }//AdjustPos
}
