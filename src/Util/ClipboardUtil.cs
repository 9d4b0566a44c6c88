/*
 * Copies text to the Android clipboard by passing the current Unity activity and the text to a
 * Java helper object's copy method.
 */
using UnityEngine;

namespace Zenlavio.Util
{
    public class ClipboardUtil
    {
        public static void CopyToClipboard(string input)
        {
            AndroidJavaObject ovo = new AndroidJavaObject("com.test.ClipboardTools");
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo == null)
                return;
            ovo.Call("copyTextToClipboard", jo, input);
        }
    }

}
