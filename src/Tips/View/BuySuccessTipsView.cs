/*
 * Short-lived confirmation popup that shows a fixed purchase-success message and closes itself
 * once duration seconds have passed. Start records the opening time, and Update compares unscaled
 * real time against it on each frame.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;


namespace Zenlavio.Tips.View
{
    public class BuySuccessTipsView : MonoBehaviour
    {
        public const string PrefabPath = "ui/alert/buy_success_tips_view";
        //提示文本
        public UILabel contentLabel;

        /// <summary>
        /// Real time at which the popup opened, set in Start.
        /// </summary>
        float time;
        //界面停留时间
        public float duration = 1.0f;
        // Use this for initialization
        void Start()
        {
            contentLabel.text = GameBase.Language.Language.GetLanguageById(136000014);
            // realtimeSinceStartup ignores Time.timeScale, so the popup still closes while the
            // game is paused.
            time = Time.realtimeSinceStartup;
        }

        // Update is called once per frame
        void Update()
        {
            // With the default duration of 1.0 and a start at 10.0 s, the first frame after 11.0 s
            // closes the view.
            if (Time.realtimeSinceStartup - time > duration)
            {
                RealClose();
            }
        }

        //真正关闭自己 负责调用Destord
        void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }

}
