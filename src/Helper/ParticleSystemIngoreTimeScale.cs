/*
 * Drives child particle effects from unscaled time so they keep playing when Time.timeScale is
 * slowed or zero. OnEnable caches every ParticleSystem and legacy ParticleEmitter underneath,
 * including inactive ones, and stops the systems; Update then advances each active one by hand
 * with Time.unscaledDeltaTime. Objects added after enabling are not picked up until the component
 * is enabled again.
 */
using UnityEngine;

namespace Zenlavio.Helper
{
    public class ParticleSystemIngoreTimeScale : MonoBehaviour
    {
        //子物体间有时间差，会导致子物体暂时被隐藏问题
        private ParticleSystem[] _particleSystemArr;

        private ParticleEmitter[] _particleEmitterArr;

        private int _particleSystemNum;

        private int _particleEmitterNum;

        //第一次时，需要play particle
        private bool _restart = true;

        public bool MEnable
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public void OnEnable()
        {
            _particleSystemArr = GetComponentsInChildren<ParticleSystem>(true);
            _particleSystemNum = _particleSystemArr.Length;
            _particleEmitterArr = GetComponentsInChildren<ParticleEmitter>(true);
            _particleEmitterNum = _particleEmitterArr.Length;
            _restart = true;
            for (int i = 0; i < _particleSystemNum; i++)
            {
                ParticleSystem particleSystem = _particleSystemArr[i];

                particleSystem.Stop(false);
            }
        }

        private void OnDisable()
        {
            _restart = true;
        }

        private void Update()
        {
            for (int i = 0; i < _particleSystemNum; i++)
            {
                ParticleSystem particleSystem = _particleSystemArr[i];
                if (!particleSystem.gameObject.activeInHierarchy)
                {
                    continue;
                }
                // withChildren is false because the cached array already holds every descendant,
                // so nesting would otherwise advance a child twice; restart is true only on the
                // first frame after enabling, rewinding each system before it is simulated.
                particleSystem.Simulate(Time.unscaledDeltaTime, false, _restart);
            }

            for (int i = 0; i < _particleEmitterNum; i++)
            {
                ParticleEmitter particleEmitter = _particleEmitterArr[i];
                if (!particleEmitter.gameObject.activeInHierarchy)
                {
                    continue;
                }

                particleEmitter.Simulate(Time.unscaledDeltaTime);
            }

            if (_restart)
            {
                _restart = false;
            }
        }
    }
}
