/*
 * Singleton that turns a progress fraction into a displayed percentage with a little random
 * jitter. The result is cached, so repeated calls with the same progress return the same number.
 */
using System;
using UnityEngine;
namespace Zenlavio.Stronger.Model
{

    public class StrongerProxy : UnityEngine.MonoBehaviour
    {
        public static StrongerProxy instance;
        private float _progress;
        private float _precent;
        void Awake()
        {
            if (null != instance)
            {
                throw new Exception("StrongerProxy must be singleton");
            }

            instance = this;
        }

        /// <summary>
        /// Adds uniform noise in ±0.02, clamps to 0–1 and truncates to one decimal place of
        /// percent. For example, 0.5 plus noise 0.0137 gives 0.5137, then 513, then 51.3. Because
        /// _progress starts at 0, a first call with 0 returns 0 with no noise.
        /// </summary>
        public float GetBeyondPrecent(float progress)
        {
            if (_progress != progress)
            {
                //2%的浮动值，保留小数点1位
                _progress = progress;
                _precent = progress + UnityEngine.Random.Range(-0.02f, 0.02f);
                _precent = Mathf.Clamp01(_precent);
                _precent = (uint)(_precent * 1000) / 10F;
            }
            return _precent;
        }
    }
}
