// The engine's stand-in for the device behind JNI: calls do nothing and return defaults, except the answers the game waits for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // Name of the GameObject that receives the device's UnitySendMessage calls (PlatformController sits on it).
        public static string unityMessageReceiver = "PlatformController";
        static readonly Dictionary<string, string> s_SavedData = new Dictionary<string, string>();
        protected readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public void Call(string methodName, params object[] args) { Device(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(Device(methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Device(methodName, args); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(null); }
        public void Dispose() { }

        static T Answer<T>(object value)
        {
            if (value is T t) return t;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
            return default(T);
        }

        static string Arg(object[] args, string key)
        {
            if (args == null || args.Length == 0 || !(args[0] is string json)) return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json))
                {
                    JsonElement e;
                    if (!doc.RootElement.TryGetProperty(key, out e)) return null;
                    return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
                }
            }
            catch (JsonException) { return null; }
        }

        static object Device(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "unityPlayVideo":
                    // No video is shown: the player reports the end at once, as the device does when a video finishes.
                    SendToUnity("DeviceCallUnity", JsonSerializer.Serialize(new Dictionary<string, string> { { "function", "play_video_end" }, { "path", Arg(args, "path") ?? "" } }));
                    return null;
                case "shareGame":
                    // Nothing is posted: the device reports the share done, as the platform does once the player has shared.
                    SendToUnity("DeviceCallUnity", JsonSerializer.Serialize(new Dictionary<string, string> { { "function", "share_complete" }, { "platform", Arg(args, "platform") ?? "0" }, { "err_code", "200" }, { "err_msg", "" } }));
                    return null;
                case "unitySaveData":
                    s_SavedData[Arg(args, "key") ?? ""] = Arg(args, "value") ?? "";
                    return null;
                case "unityGetData":
                    string v;
                    return s_SavedData.TryGetValue(Arg(args, "key") ?? "", out v) ? v : "";
                case "unityGetWindowVisibleDisplayFrame":
                    return JsonSerializer.Serialize(new Dictionary<string, int> { { "x", 0 }, { "y", 0 }, { "width", Screen.width }, { "height", Screen.height } });
            }
            return null;
        }

        // UnitySendMessage: delivered on the next frame to the receiver object, as the device's call arrives between frames.
        static void SendToUnity(string methodName, string message)
        {
            GameObject go = GameObject.Find(unityMessageReceiver);
            MonoBehaviour host = go != null ? go.GetComponent<MonoBehaviour>() : null;
            if (host == null || !host.isActiveAndEnabled)
            {
                Debug.LogError("UnitySendMessage: object " + unityMessageReceiver + " not found!");
                return;
            }
            host.StartCoroutine(NextFrame(go, methodName, message));
        }

        static IEnumerator NextFrame(GameObject go, string methodName, string message)
        {
            yield return null;
            if (go != null) go.SendMessage(methodName, message);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
