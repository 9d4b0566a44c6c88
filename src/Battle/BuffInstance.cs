/*
 * Runs one buff on a soldier's GameObject. InitData must be called before Unity's Start; Start
 * then looks up the SoldierInstance on the same object, records the start time and plays the buff
 * sound. Each Update removes the buff through that soldier once totalTime has passed since the
 * start or the last ResetTime. Otherwise, for buffs with a positive interval, it applies periodic
 * HP and anger changes read from the buff's accumulated BuffEffect, which AddBuffEffect can stack
 * further.
 */
using UnityEngine;

namespace Zenlavio.Battle
{
	/// <summary>
	/// 已加入的战斗中的buff
	/// </summary>
	public class BuffInstance : MonoBehaviour
	{
		//buff数据信息
		private Zenlavio.Battle.Model.BuffData _buffData;
		[SerializeField]
		public Zenlavio.Battle.Model.BuffData BuffData
		{
			get { return _buffData; }
		}

		private ushort _skillLevel;
		public ushort SkillLevel
		{
			get { return _skillLevel; }
		}

		//buff效果
		private Zenlavio.Battle.Model.BuffEffect _buffEffect;
		public Zenlavio.Battle.Model.BuffEffect BuffEffect
		{
			get { return _buffEffect; }
		}

		public GameObject effGo;

		private Zenlavio.Battle.Soldier.SoldierInstance _soldierInstance;

		private float _startTime;
		private float _intervalTime;

		/// <summary>
		/// Set only by InitData; Start throws while it is still false, so InitData has to run
		/// before the first frame of this component.
		/// </summary>
		private bool _initData = false;

		/// <summary>
		/// Flat HP amount applied on each tick: added when the effect has hpPlus, otherwise
		/// subtracted when it has hpMinus; zero applies nothing.
		/// </summary>
		public int changedHp = 0;

		#region logic methods

		public void InitData(Zenlavio.Battle.Model.BuffData buffData, ushort skillLevel)
		{
			_initData = true;

			_buffData = buffData;
			_skillLevel = skillLevel;

			_buffEffect = new Zenlavio.Battle.Model.BuffEffect(buffData.buffResultList, skillLevel);
		}

		private void Start()
		{
			if (_initData == false) {
				throw new System.Exception("you must call InitData() first");
			}

			_soldierInstance = gameObject.GetComponent<Zenlavio.Battle.Soldier.SoldierInstance>();

			_startTime = Time.time;
			// Starting the counter at the full interval makes the first periodic tick fire on the
			// first Update, then once per intervalTime seconds.
			_intervalTime = _buffData.intervalTime;

			Zenlavio.Mgr.SoundMgr.PlayEff(gameObject, _buffData.buffSound);
		}

		/// <summary>
		/// 重置时间 用于追加buff是时间计算的重置
		/// </summary>
		public void ResetTime()
		{
			_startTime = Time.time;
			// As in Start, the counter is set to the full interval, so a refreshed buff ticks
			// again on the next frame.
			_intervalTime = _buffData.intervalTime;
		}

		/// <summary>
		/// 将自身的buff效果加到传入的，挂在武将身上的buff上面: one more layer (the buff's effect at
		/// its skill level) goes to the passed effect and to this buff's own, so removing the buff
		/// takes every layer off again.
		/// </summary>
		public void AddBuffEffect(Zenlavio.Battle.Model.BuffEffect buffEffect)
		{
			Zenlavio.Battle.Model.BuffEffect layer = new Zenlavio.Battle.Model.BuffEffect(_buffData.buffResultList, _skillLevel);
			buffEffect.AddBuffEffect(layer);
			_buffEffect.AddBuffEffect(layer);
		}

		private void Update()
		{
			float passTime = Time.time - _startTime;
			// Expiry hands the buff back to the soldier and skips any tick on that same frame.
			if (passTime >= _buffData.totalTime) {
				_soldierInstance.RemoveBuff(this);
				return;
			}

			if (_buffData.intervalTime > 0) {
				_intervalTime += Time.deltaTime;
				if (_intervalTime >= _buffData.intervalTime) {
					_intervalTime = 0;

					//每间隔时间执行一次的效果逻辑

					//个体生命改变 pvHp
					int pvHp = _buffEffect.GetBuffResultByType(Model.EBuffResultType.pvHp);
					//个体怒气改变 pvAnger
					int pvAnger = _buffEffect.GetBuffResultByType(Model.EBuffResultType.pvAnger);
					//个体为基准生命比 ppHp
					int ppHp = _buffEffect.GetBuffResultByType(Model.EBuffResultType.ppHp);
					//个体为基准怒气比 ppAnger
					int ppAnger = _buffEffect.GetBuffResultByType(Model.EBuffResultType.ppAnger);

					if (pvHp != 0) {
						_soldierInstance.ChangeHp(pvHp, true);
					}
					if (pvAnger != 0) {
						_soldierInstance.ChangeAnger(pvAnger, true);
					}

					if (ppHp != 0) {
						// Percent of the soldier's current Hp, truncated toward zero: Hp 200 with
						// ppHp -10 gives -20, while Hp 15 with ppHp 5 gives 0.75, cast to 0 and
						// skipped.
						int ppValue = (int)(_soldierInstance.BattleSoldierInfo.Hp * ppHp / 100f);
						if (ppValue != 0) {
							_soldierInstance.ChangeHp(ppValue, true);
						}
					}
					if (ppAnger != 0) {
						int ppValue = (int)(_soldierInstance.BattleSoldierInfo.Anger * ppAnger / 100f);
						if (ppValue != 0) {
							_soldierInstance.ChangeAnger(ppValue, true);
						}
					}

					if (changedHp != 0) {
						int hpPlus = _buffEffect.GetBuffResultByType(Model.EBuffResultType.hpPlus);
						if (hpPlus != 0) {
							_soldierInstance.ChangeHp(changedHp, true);
						} else {
							int hpMinus = _buffEffect.GetBuffResultByType(Model.EBuffResultType.hpMinus);
							if (hpMinus != 0) {
								_soldierInstance.ChangeHp(-changedHp, true);
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
