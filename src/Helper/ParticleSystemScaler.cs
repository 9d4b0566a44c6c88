/*
 * Scales every particle system under an object by one factor. The static SetParticleSystemScale
 * adds or reuses this component, snapshots each system's current speed, size, gravity and particle
 * cap into ParticleData, then writes those snapshots multiplied by scale back onto the systems.
 */
using System.Collections.Generic;
using MDebug;
using UnityEngine;

namespace Zenlavio.Helper
{
    public class ParticleSystemScaler : MonoBehaviour
    {
        public float scale = 1;

        private List<ParticleData> _particleDataList;

        void FindParticleSystem()
        {
            _particleDataList = new List<ParticleData>();
            ParticleSystem[] systemArr = GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 0, icnt = systemArr.Length; i < icnt; i++)
            {
                _particleDataList.Add(new ParticleData(systemArr[i]));
            }
        }


        /// <summary>
        /// Multiplies the snapshot values, not the live ones, so it needs FindParticleSystem to
        /// have run first. maxParticles rounds up: a cap of 10 at scale 0.25 becomes 3.
        /// </summary>
        void SetScale(float value)
        {
            scale = value;
            for (int i = 0, icnt = _particleDataList.Count; i < icnt; i++)
            {
                ParticleData data = _particleDataList[i];
                data.particleSystem.startSpeed = data.startSpeed * scale;
                data.particleSystem.startSize = data.startSize * scale;
                data.particleSystem.gravityModifier = data.gravityModifier * scale;
                data.particleSystem.maxParticles = Mathf.CeilToInt(data.maxParticles * scale);
            }
        }

        public static void SetParticleSystemScale(GameObject go, float scale)
        {
            SetParticleSystemScale(go, scale, true);
        }

        /// <summary>
        /// With force false an existing scaler is left untouched; the public overload always
        /// forces. A new component is scaled once.
        /// </summary>
        private static void SetParticleSystemScale(GameObject go, float scale, bool force)
        {
            ParticleSystemScaler psScaler = go.GetComponent<ParticleSystemScaler>();
            if (psScaler == null)
            {
                psScaler = go.AddComponent<ParticleSystemScaler>();
                psScaler.scale = scale;
                psScaler.FindParticleSystem();
                psScaler.SetScale(psScaler.scale);
            }
            else if (force)
            {
                psScaler.scale = scale;
                // The snapshot is retaken from the already scaled values, so factors compound:
                // scaling by 2 and then forcing 2 again gives 4 times the authored size and speed.
                psScaler.FindParticleSystem();
                psScaler.SetScale(psScaler.scale);
            }
        }

        /// <summary>
        /// Holds the values read from one system when the snapshot was taken, the base that
        /// SetScale multiplies.
        /// </summary>
        private class ParticleData
        {
            public readonly ParticleSystem particleSystem;
            public readonly float startSpeed;
            public readonly float startSize;
            public readonly float gravityModifier;
            public readonly int maxParticles;

            public ParticleData(ParticleSystem ps)
            {
                this.particleSystem = ps;
                this.startSpeed = ps.startSpeed;
                this.startSize = ps.startSize;
                this.gravityModifier = ps.gravityModifier;
                this.maxParticles = ps.maxParticles;
            }
        }
    }
}
