// The engine's stand-in: audio keeps its state and play time; no sound is made.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object
    {
        float[] m_Data = new float[44100];
        AudioClip() { }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public int samples { get { return m_Data.Length / channels; } }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, channels = channels, frequency = frequency, m_Data = new float[lengthSamples * channels] };
        }
        public bool GetData(float[] data, int offsetSamples) { Copy(m_Data, offsetSamples * channels, data, 0); return true; }
        public bool SetData(float[] data, int offsetSamples) { Copy(data, 0, m_Data, offsetSamples * channels); return true; }
        static void Copy(float[] from, int fi, float[] to, int ti) { if (fi < from.Length && ti < to.Length) System.Array.Copy(from, fi, to, ti, System.Math.Min(from.Length - fi, to.Length - ti)); }
    }

    // The device's microphone records silence.
    public sealed class Microphone
    {
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) { return AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false); }
        public static void End(string deviceName) { }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_Start;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        float Elapsed { get { return Time.unscaledTime - m_Start; } }
        public float time
        {
            get { return !m_Playing || clip == null ? 0f : loop ? Mathf.Repeat(Elapsed, clip.length) : Mathf.Min(Elapsed, clip.length); }
            set { m_Start = Time.unscaledTime - value; }
        }
        public bool isPlaying { get { return m_Playing && clip != null && isActiveAndEnabled && (loop || Elapsed < clip.length); } }
        public void Play() { if (clip == null || !isActiveAndEnabled) return; m_Playing = true; m_Start = Time.unscaledTime; }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// Does nothing here; Unity's PlayOneShot plays the clip once without replacing clip or
        /// stopping the current sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }
}
