/*
 * Rolls once per start and either skips its child by returning Success or runs the child for the
 * rest of that run.
 */
using System;
using UnityEngine;

namespace GameBase.BT.Decorators
{
    public class Random<T> : Decorator<T>
    {
        readonly Byte _odds;
        System.Random _sysRandom;
        public Random(Byte odds)
            :base()
        {
            _odds = odds;
        }

        #region implemented abstract members of Node

        protected override ENodeStatus OnStart()
        {
            // A fresh System.Random, seeded from Unity's random generator, is created on every
            // start.
            _sysRandom= new System.Random(UnityEngine.Random.Range(int.MinValue, int.MaxValue));
            // Next(0, 99) yields 0 to 98, and the child is skipped when odds is at or below the
            // roll. With odds 30, rolls 30..98 skip and rolls 0..29 run the child. Odds 0 always
            // skips; odds 99 or more never skips.
            return _odds <= _sysRandom.Next(0, 99)? ENodeStatus.Success : OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            return Child.Update(deltaTime);
        }

        protected override void OnReset()
        {
            _sysRandom = null;
            base.OnReset();
        }
        #endregion
    }
}
