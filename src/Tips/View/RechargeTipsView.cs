/*
 * Alert popup that offers a recharge. On Start it loads the portrait texture, plays the opening
 * animation and sets the confirm caption from the language table. Confirm asks GameProxy to open
 * the recharge window and closes at once. The close button plays the closing animation first.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
namespace Zenlavio.Tips.View
{
    public class RechargeTipsView : MonoBehaviour
    {
        public const string CRY_GIRL = "tanchukuang_head";

        public GameObject core;
        public UIButton confirmBtn;
        public UIButton closeBtn;
        public UILabel cofirmLabel;
        public UILabel contentLabel;

        public UITexture cryGirl;

        public const string PrefabPath = "ui/alert/recharge_tips_view";

        public string content
        {
            set
            {
                contentLabel.text = value;
            }
        }

        /// <summary>
        /// Skips the closing animation: the recharge window is requested, then the view is closed
        /// immediately.
        /// </summary>
        public void ClickConfirmBtn()
        {
            GameProxy.instance.OpenFunctionWindow(FunctionType.Recharge);
            RealClose();
        }

        public void ClickCloseBtn()
        {
            ReadyClose();
        }

        private void Start()
        {
            cryGirl.mainTexture = global::GameBase.ResMgr.ResMgr.instance.Load<global::UnityEngine.Texture>("texture/tanchukuang_head");
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            cofirmLabel.text = Language.GetLanguageById(136000015);
        }


        private void ReadyClose()
        {
            // RealClose is handed over by name as a string, so renaming that method silently
            // breaks this close path.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");
        }
        private void RealClose()
        {

            // Both close paths end here, closing the view through UIMgr by its prefab path rather
            // than destroying this object directly.
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
