// The engine's stand-in: particle systems keep their settings and play state (a one-shot by default, as missing art gives no looping flag); no particle is made.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_Playing = true, m_Paused;
        float m_Start = Time.time, m_Elapsed;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startLifetime { get; set; } = 5f;
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; } = 1000;
        public float duration { get; set; } = 5f;
        public bool loop { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float simulationSpeed { get { return playbackSpeed; } set { playbackSpeed = value; } }
        /// <summary>
        /// Always 0 in this stub, because no particle is ever made. Unity returns the number of
        /// particles that are alive.
        /// </summary>
        public int particleCount { get { return 0; } }
        public float time { get { return m_Playing && !m_Paused ? (Time.time - m_Start) * playbackSpeed + m_Elapsed : m_Elapsed; } }
        public bool isPlaying { get { return m_Playing && !m_Paused && (loop || time < duration + startLifetime); } }
        public bool isStopped { get { return !m_Playing; } }
        ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { if (!p.m_Playing) p.m_Elapsed = 0f; p.m_Playing = true; p.m_Paused = false; p.m_Start = Time.time; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.m_Elapsed = p.time; p.m_Playing = false; p.m_Paused = false; } }
        public void Clear() { }
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Family(withChildren)) { p.m_Elapsed = (restart ? 0f : p.time) + t; p.m_Start = Time.time; p.m_Paused = true; p.m_Playing = true; }
        }
    }

    public sealed class ParticleEmitter : Component
    {
        /// <summary>
        /// Does nothing in this stub. Unity's legacy emitter moves its particles forward by
        /// deltaTime.
        /// </summary>
        public void Simulate(float deltaTime) { }
    }
}
