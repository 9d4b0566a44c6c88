// The engine's stand-in: Screen, SystemInfo, Input (no touches, no keys; the pointer where the start puts it), Touch, KeyCode.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public sealed class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 in this stub, while Unity reports the real screen or
        /// window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout { get; set; } = -2;
    }

    public sealed class SystemInfo
    {
        static string s_Uid;
        public static int systemMemorySize { get { return 4096; } }
        public static string deviceModel { get { return "PC"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [headless]"; } }
        public static string deviceUniqueIdentifier
        {
            get { return s_Uid ?? (s_Uid = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant()); }
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class Input
    {
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        // where the finger is: the start's `point` line moves it
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Keys, key presses and axes never register in this stub, while Unity reads the keyboard
        /// and input axes.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static float GetAxis(string name) { return 0f; }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }
}
