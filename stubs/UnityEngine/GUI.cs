// The engine's stand-in: immediate-mode GUI draws nothing and no button is ever pressed.
namespace UnityEngine
{
    public class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    public class GUILayout
    {
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static bool Button(string text) { return false; }
    }
}
