/*
 * Projectiles that carry a skill hit from a sender soldier to a receiver or, when receiver is
 * null, to the point recvPos. The spawner fills the public fields before Start; each subclass
 * moves the object in Update and calls OnHit, which reports the hit to the skill and hands the
 * object to BattleResMgr. LinearBullet homes in at a constant speed, while ParabolicBullet follows
 * a timed rise, level flight and fall.
 */
using UnityEngine;
using Zenlavio.Battle.Soldier;

namespace Zenlavio.Battle.Bullet
{
	public class Bullet : MonoBehaviour
	{
		public SoldierInstance sender;
		public SoldierInstance receiver;
		public Vector3 recvPos;
		public SkillInstance skillInstance;

		public bool ignoreTimeScale = false;

		protected float _distance;
		protected float _totalTime;
		protected float _elapsedTime;

		#region life

		protected virtual void Awake()
		{
			
		}

		protected virtual void Start()
		{
			
		}

		protected virtual void Update()
		{
			
		}

		protected virtual void OnHit()
		{
			skillInstance.HitFromBullet(receiver);
			BattleResMgr.instance.DestroyRescource(gameObject);
		}

		#endregion
	}



	public class LinearBullet : Bullet
	{
		/// <summary>
		/// Whether the target was at or to the right of the bullet on the previous frame; Start
		/// seeds it from the sender's body position.
		/// </summary>
		private bool _lastInLeft = false;

		private float defaultSpeedX;

	 
		private Transform _receiverT;
		private Transform _senderT;

		#region life

		protected override void Start()
		{
			if (receiver != null) {
				_receiverT = receiver.GetTransformByPos(Game.EModelPos.Body);
			}
			_senderT = sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body);

			defaultSpeedX = Zenlavio.Game.Model.GameData.GetGameData().battleBulletSpeed;

			//计算时间
			if (receiver != null) {
				_distance = _receiverT.position.x - _senderT.position.x;
			} else {
				_distance = recvPos.x - _senderT.position.x;
			}

			//计算是否在左边
			_lastInLeft = (receiver != null ? _receiverT.position.x : recvPos.x) >= _senderT.position.x;
		}

		protected override void Update()
		{
			//计算方向
			Vector3 directionVec;
			if (receiver != null) {
				directionVec = _receiverT.position - transform.position;
			} else {
				directionVec = recvPos - transform.position;
			}
			Vector3 normalVec = directionVec.normalized;
			// The direction is recomputed every frame, so the bullet follows a moving receiver;
			// ignoreTimeScale switches to unscaled time.
			Vector3 posMove = normalVec * defaultSpeedX * (!ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime);
			transform.position += posMove;

			//转向
			Vector3 position;
			if (receiver != null) {
				position = _receiverT.position;
			} else {
				position = recvPos;
			}
			bool inLeft = position.x >= transform.position.x;
			// A change of side since the last frame means the bullet reached or overshot the
			// target in x, which counts as the hit even if y or z still differ.
			if (inLeft != _lastInLeft) {
				OnHit();
			} else {
				_lastInLeft = inLeft;

				if (position != transform.position) {
					transform.rotation = Quaternion.LookRotation(position - transform.position) * Quaternion.Euler(0f, 0f, 0f);
				}
			}
		}
		#endregion

	}


	public class ParabolicBullet : Bullet
	{
		private float _topHeight;       //顶部高度
		private float _upDownTime;      //单程上浮/下降到顶点时间 = 上抛初速度/重力
		private float _levelFlyTime;    //水平飞行时间，有关于顶部高度的时间

		private Vector3 _speed;
		private Vector3 _acceleration;

		#region life

		protected override void Start()
		{
			//计算水平距离
			_speed = new Vector3(Game.Model.GameData.GetGameData().battleBulletSpeed, 7.5f, 0f);
			_acceleration = new Vector3(0, -9.8f, 0);

			//计算时间
			if (receiver != null) {
				_distance = receiver.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position.x -
					sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position.x;
			} else {
				_distance = recvPos.x - sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position.x;
			}

			_speed.x *= (_distance > 0f) ? 1f : -1f;

			// Flight time comes only from the horizontal distance: 20 units at speed 10 give 2
			// seconds.
			_totalTime = Mathf.Abs(_distance / _speed.x);

			// Time for the 7.5 upward speed to reach zero under 9.8 gravity, about 0.77 s, which
			// puts the apex _topHeight near 2.87.
			_upDownTime = Mathf.Abs(_speed.y / _acceleration.y);                   //上抛
			_topHeight = _speed.y * _upDownTime + 0.5f * _acceleration.y * _upDownTime * _upDownTime;
			_levelFlyTime = _totalTime - _upDownTime * 2f;

			_elapsedTime = 0f;
		}

		protected override void Update()
		{
			_elapsedTime += !ignoreTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
			if (_elapsedTime >= _totalTime) {
				// Every position is offset from the sender's current body transform, so the arc
				// moves with the sender; on arrival the bullet snaps to the end point before
				// reporting the hit.
				transform.position = sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position + Vector3.right * _distance;
				OnHit();
				return;
			} else {
				// The fall is checked first, so a flight shorter than two rise times starts
				// falling before the rise ends. Shifting time by _levelFlyTime makes the fall
				// start at _topHeight and reach the sender's height at _totalTime, while the tilt
				// goes from 0 to -45 degrees.
				if (_elapsedTime > _totalTime - _upDownTime) {
					transform.position = sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position +
						new Vector3(_speed.x * _elapsedTime,
						_speed.y * (_elapsedTime - _levelFlyTime) + 0.5f * _acceleration.y * (_elapsedTime - _levelFlyTime) * (_elapsedTime - _levelFlyTime),
						0);
					transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Lerp(-45f, 0f, (_totalTime - _elapsedTime) / _upDownTime)));
				} else if (_elapsedTime < _upDownTime) {
					transform.position = sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position + _speed * _elapsedTime + 0.5f * _acceleration * _elapsedTime * _elapsedTime;
					transform.localRotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Lerp(45f, 0f, _elapsedTime / _upDownTime)));
				} else {
					transform.position = sender.GetTransformByPos(Zenlavio.Game.EModelPos.Body).position + new Vector3(_speed.x * _elapsedTime, _topHeight, 0);
					transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				}
			}
		}
		#endregion
	}
}
