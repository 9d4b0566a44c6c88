/*
 * Shows the frame rate and the device memory size in an on-screen label. Update counts frames and
 * refreshes the rate about once a second, and OnGUI draws the label.
 */
using UnityEngine;

namespace GameBase.Util
{
    public class FPSCounter : MonoBehaviour
    {
        private const float _updateInterval = 1.0f;
        private float _last;
        private int _frames;
        private int _fps;
        private int _systemMemorySize;

        private Rect _posRect = new Rect(0, 0, 500, 20);

        private void Start()
        {
            _last = Time.realtimeSinceStartup;
            // Read once, so the label shows the device's total memory in MB rather than a changing
            // usage figure.
            _systemMemorySize = SystemInfo.systemMemorySize;
        }

        private void Update()
        {
            float now = Time.realtimeSinceStartup;
            _frames++;
            if (now > _last + _updateInterval)
            {
                // The rate is frames divided by the real seconds elapsed: 58 frames over 1.02 s
                // gives 56.
                _fps = (int)(_frames / (now - _last));
                _last = now;
                _frames = 0;
            }
        }

        private void OnGUI()
        {
            GUI.Label(_posRect, string.Format("fps:{0} mem:{1}MB", _fps, _systemMemorySize));
        }
    }
}
