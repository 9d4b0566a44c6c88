/*
 * Walks a home-scene character with a NavMeshAgent and reports the outcome once through a stored
 * callback. MoveTo saves the target, the squared stop distance and the callback, then asks the
 * agent for a path. Update calls CheckMoveComplete each frame, which ends the move with success
 * inside that distance on the x/z plane, or with failure when the position stops changing. MoveTo
 * uses the agent directly, so EnableNavMeshAgent(true) must have run before it.
 */
namespace Zenlavio.Home
{
    using Zenlavio.Battle.Soldier;
    using Zenlavio.Game;
    using UnityEngine;
    public class HomeSoldierInstance : MonoBehaviour
    {
        public delegate void MoveCompleteHandler(bool succ, params object[] values);

        private Transform _transform;

        private NavMeshAgent _navMeshAgent;

        private bool _isMoving;

        private Vector3 _moveTarget;

        /// <summary>
        /// Squared so that it compares with the squared x/z distance without a square root.
        /// </summary>
        private float _moveSpanSquare;

        private MoveCompleteHandler _moveCompleteHandler;

        /// <summary>
        /// The handler and its arguments are cleared after they are called, so a later frame does
        /// not report the same move again.
        /// </summary>
        private object[] _moveCompleteHandlerParams;

        /// <summary>
        /// 移动到该NPC时跳转至NPC对应UI
        /// </summary>
        public Vector3 moveToTargetNpcPos = Vector3.zero;

        private SoldierInstance _soldierInstance;


        /// <summary>
        /// Starts at float.MaxValue so that the first stuck check never matches the current
        /// position.
        /// </summary>
        private Vector3 _lastPos = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        private bool _moveErr = false;
        private sbyte _moveErrTime = 0;

        #region 属性
        public bool IsMoving
        {
            get
            {
                return _isMoving;
            }
        }

        public SoldierInstance SoldierInstance
        {
            get
            {
                if (_soldierInstance == null)
                {
                    _soldierInstance = this.gameObject.GetComponent<SoldierInstance>();
                }
                return _soldierInstance;
            }
        }
        #endregion 属性

        #region 摄像机移动相关
        #region Unity3D
        void Awake()
        {
            _transform = this.transform;
        }

        void Update()
        {
            CheckMoveComplete();
        }

        #endregion Unity3D
        /// <summary>
        /// 在进入战斗的时候,把navmeshagent禁用掉
        /// </summary>
        /// <param name="enable"></param>
        public void EnableNavMeshAgent(bool enable)
        {
            if (Home.Model.HomeProxy.instance == null)
            {
                return;
            }

            if (enable)
            {
                if (_navMeshAgent == null)
                {
                    // The agent is added once; maximum acceleration and angular speed let it reach
                    // full speed and face its path at once.
                    _navMeshAgent = this.gameObject.AddComponent<NavMeshAgent>();
                    _navMeshAgent.acceleration = float.MaxValue;
                    _navMeshAgent.angularSpeed = float.MaxValue;
                    _navMeshAgent.speed = 20;
                    _navMeshAgent.radius = 0;
                }

                _navMeshAgent.enabled = true;
            }
            else if (_navMeshAgent != null)
            {
                _navMeshAgent.enabled = false;
            }

        }

        /// <summary>
        /// 检查移动是否到达目的地
        /// </summary>
        private bool CheckMoveComplete()
        {
            if (!_isMoving)
            {
                return false;
            }

            // The stuck check runs every sixth frame: if the position has not changed since the
            // last check, the move fails unless it is a ground move (span zero) whose agent has
            // reached the end of a complete path.
            _moveErrTime++;

            // Example: the counter runs from 1 to 5 without checking, then reaches 6, checks and
            // resets to 0, so the check runs every sixth frame.
            if (_moveErrTime > 5)
            {
                _moveErrTime = 0;
                if (_lastPos == _transform.localPosition)
                {
                    // On a ground move a stopped agent at the end of a complete path counts as
                    // arrived.
                    if (_moveSpanSquare == 0 && !_navMeshAgent.pathPending && _navMeshAgent.pathStatus == NavMeshPathStatus.PathComplete
                        && _navMeshAgent.remainingDistance <= _navMeshAgent.stoppingDistance)
                    {
                        // Moving the target to the current position makes the distance test below
                        // pass even with a span of 0, since dx and dz become 0.
                        _moveTarget = _transform.localPosition;
                    }
                    else
                    {
                        this._moveErr = true;
                    }
                }
                else
                {
                    // Any movement clears the error and records the new position for the next
                    // check.
                    this._moveErr = false;
                    _lastPos = _transform.localPosition;
                }

                if (this._moveErr)
                {
                    // A stuck move stops the agent, plays the idle animation and reports false to
                    // the handler.
                    this._moveErrTime = 0;
                    //移动因为出现问题而停止移动
                    _isMoving = false;

                    _navMeshAgent.ResetPath();

                    SoldierInstance.PlayAni("idle_attack");

                    if (_moveCompleteHandler != null)
                    {
                        _moveCompleteHandler(false, _moveCompleteHandlerParams);
                        _moveCompleteHandler = null;
                        _moveCompleteHandlerParams = null;
                    }

                    return false;
                }
            }

            float dx, dz;
            dx = _transform.localPosition.x - _moveTarget.x;
            dz = _transform.localPosition.z - _moveTarget.z;
            // Example: a span of 2 gives 4; with dx 1 and dz 1.5 the sum is 3.25, so the move
            // completes.
            if (dx * dx + dz * dz <= _moveSpanSquare)
            {
                _isMoving = false;

                _navMeshAgent.ResetPath();

                SoldierInstance.PlayAni("idle_attack"); //idle_attack

                if (_moveCompleteHandler != null)
                {
                    _moveCompleteHandler(true, _moveCompleteHandlerParams);
                    _moveCompleteHandler = null;
                    _moveCompleteHandlerParams = null;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 移动到指定位置，移动完成后调用回调;
        /// moveSpan用于规定主角与指定x,z坐标的距离;
        /// 如果主角已在指定位置的moveSpan范围内，那么不移动，直接回调并返回false
        /// </summary>
        /// <param name="moveTarget">Move target.</param>
        /// <param name="moveSpan">Move span.</param>
        /// <param name="moveCompleteHandler">Move complete handler.</param>
        /// <param name="moveCompleteHandlerParams">Move complete handler params.</param>
        public bool MoveTo(Vector3 moveTarget, float moveSpan, MoveCompleteHandler moveCompleteHandler
                , params object[] moveCompleteHandlerParams)
        {
            // moveToTargetNpcPos is kept only for moves with a positive span, as NPC moves use;
            // ground moves with a span of 0 clear it.
            if (moveSpan > 0)
            {
                moveToTargetNpcPos = moveTarget;
            }
            else
            {
                moveToTargetNpcPos = Vector3.zero;
            }

            // Resetting the counter puts the first stuck check six frames after the move starts.
            _moveErrTime = 0;
            _moveTarget = moveTarget;
            _moveSpanSquare = moveSpan * moveSpan;
            _moveCompleteHandler = moveCompleteHandler;
            _moveCompleteHandlerParams = moveCompleteHandlerParams;

            // _isMoving must be true before the check, which otherwise returns at once; if the
            // character is already in range, the handler fires with true right here and MoveTo
            // returns false.
            _isMoving = true;
            //已经在移动的范围内，则移动完成
            if (CheckMoveComplete())
            {
                return false;
            }

            _navMeshAgent.ResetPath();

            bool b = _navMeshAgent.SetDestination(_moveTarget);

            // When no destination can be set, the handler is not called; the caller learns of the
            // failure only from the return value.
            if (!b)
            {
                _isMoving = false;

                SoldierInstance.PlayAni("idle_attack"); //idle_attack
            }
            else
            {
                SoldierInstance.PlayAni("run"); //run
            }
            return b;
        }
        #endregion 摄像机移动相关
    }
}
