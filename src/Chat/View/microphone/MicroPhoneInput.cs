/*
 * Singleton component that captures one microphone clip at a fixed sample rate and converts
 * samples between Unity's float form and 16-bit integers. getInstance creates a persistent object
 * with an AudioSource on first use. StartRecord notes the start time and begins capture on the
 * default device, and StopRecord turns the elapsed time into whole seconds and ends capture.
 * GetClipData returns null until StopRecord has set a nonzero length. PlayClipData goes the other
 * way, building a clip at the same rate and playing it on that AudioSource.
 */
using System;
using UnityEngine;

namespace Zenlavio.Chat.View.microphone
{
    /// <summary>
    /// Records a voice message from the device microphone as 16-bit PCM, and plays received ones.
    /// </summary>
    public class MicroPhoneInput : MonoBehaviour
    {
        /// <summary>
        /// Samples per second for both recording and playback, so Time seconds of audio is Time *
        /// 8000 samples.
        /// </summary>
        private const int FREQUENCY = 8000;
        /// <summary>
        /// Capture limit in seconds; the clip does not loop, and StopRecord clamps the reported
        /// length to this.
        /// </summary>
        private const int MAX_RECORD_TIME = 30;

        private static MicroPhoneInput _instance;

        private AudioClip _recordClip;
        private float _recordStartTime;

        // Length of the last recording in seconds.
        public int Time { get; private set; }

        public static MicroPhoneInput getInstance()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("MicroPhoneInput");
                DontDestroyOnLoad(go);
                go.AddComponent<AudioSource>();
                _instance = go.AddComponent<MicroPhoneInput>();
            }
            return _instance;
        }

        public void StartRecord()
        {
            Time = 0;
            _recordStartTime = UnityEngine.Time.realtimeSinceStartup;
            // Null selects the default microphone.
            _recordClip = Microphone.Start(null, false, MAX_RECORD_TIME, FREQUENCY);
        }

        public void StopRecord()
        {
            // Rounds up, so 2.1 s of recording reports 3; the number of samples read later is
            // still capped by the clip's length.
            Time = Mathf.Clamp(Mathf.CeilToInt(UnityEngine.Time.realtimeSinceStartup - _recordStartTime), 0, MAX_RECORD_TIME);
            Microphone.End(null);
        }

        /// <summary>
        /// The samples of the last recording, two bytes each in machine order, or null when
        /// nothing was recorded.
        /// </summary>
        public byte[] GetClipData()
        {
            if (_recordClip == null || Time == 0) return null;
            // Reads the samples for the reported seconds but never more than the clip holds: 3 s
            // gives min(samples, 24000).
            int count = Mathf.Min(_recordClip.samples, Time * FREQUENCY);
            float[] samples = new float[count];
            _recordClip.GetData(samples, 0);
            byte[] data = new byte[count * 2];
            for (int i = 0; i < count; i++)
            {
                // Each float is clamped to -1..1 and scaled to a short, e.g. 0.5 becomes 16383,
                // and its two bytes land at offset i * 2.
                BitConverter.GetBytes((short)(Mathf.Clamp(samples[i], -1f, 1f) * short.MaxValue)).CopyTo(data, i * 2);
            }
            return data;
        }

        public void PlayClipData(short[] clip)
        {
            float[] samples = new float[clip.Length];
            for (int i = 0; i < clip.Length; i++)
            {
                // Reverses the scaling in GetClipData, mapping 32767 back to 1.0.
                samples[i] = clip[i] / (float)short.MaxValue;
            }
            // Mono and not streamed, at the recording rate, so playback speed matches capture.
            AudioClip audioClip = AudioClip.Create("voice", samples.Length, 1, FREQUENCY, false);
            audioClip.SetData(samples, 0);
            AudioSource source = GetComponent<AudioSource>();
            source.clip = audioClip;
            source.Play();
        }
    }
}
