/*
 * Runs client-side debug commands typed as messages. A message with the command prefix has that
 * prefix removed and is lower-cased and trimmed. It is then matched to a command that toggles
 * logging or prints a diagnostic value. Printed values go to the Unity log and, when the chat view
 * exists, into its first input's label after a short delay. That label is looked up lazily and
 * cached in a static field.
 */
using System;
using System.Diagnostics;
using GameBase;
using Zenlavio.Platform;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Chat.View;

namespace Zenlavio.Util
{
    public class GMUtil
    {
        private const string gm_prefix = "";
        private static UILabel _outputLabel;

        /// <summary>
        /// 执行客户端自行的GM
        /// </summary>
        /// <param name="msg"></param>
        public static bool ExecuteClientGM(string msg)
        {
            // Returns false, leaving the message unhandled, when the prefix is empty or absent.
            if (gm_prefix.Length == 0 || !msg.StartsWith(gm_prefix))
            {
                return false;
            }
            msg = msg.Replace(gm_prefix, string.Empty).ToLower().Trim();
            switch (msg)
            {
                case "showlog":
                    MDebug.enableLog = true;
                    break;
                case "hidelog":
                    MDebug.enableLog = false;
                    break;
                case "apksignature":
                    PrintMsg(PlatformController.instance.apkSignature);
                    break;
                case "charid":
                    PrintMsg(GameProxy.instance.PlayerInfo.charId.ToString());
                    break;
                default:
                    break;
            }
            // Any prefixed message counts as handled, including an unrecognised command.
            return true;
        }

        private static void PrintMsg(string msg)
        {
            if (msg == null) return;

            if (OutputLabel != null)
            {
                Helper.DelayDoSomething.Begin(0.1f, OutputLabel.gameObject, PrintMsgLater, msg);
            }

            UnityEngine.Debug.Log(msg);
        }

        private static void PrintMsgLater(object obj)
        {
            OutputLabel.text = obj.ToString();
        }

        private static UILabel OutputLabel
        {
            get
            {
                if (_outputLabel != null)
                    return _outputLabel;

                ChatView chatView = UIMgr.instance.Get<ChatView>(ChatView.PrefabPath);

                if (chatView != null)
                {
                    // The label is cached only once a chat view exists, so later accesses retry
                    // until then.
                    _outputLabel = chatView.uiInputList[0].label;
                }
                return _outputLabel;
            }
        }
    }
}
