/*
 * Shows an error popup. Start plays the open animation, loads a hero body model under
 * m_heroModelRoot at widget depth 11 on core's layer, and sets the confirm text. InitUI supplies
 * the message. Confirm plays the close animation, which calls CloseHandler by name so that UIMgr
 * closes the prefab.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Hero;
using Zenlavio.Game;

namespace Zenlavio.Game.CommonComponents
{
    public class AlertErrorView : MonoBehaviour
    {
        public const string prefabPath = "ui/alert/alert_error_view";

        public GameObject core;
		public Transform m_heroModelRoot;
        public UILabel m_lbCannotOpenTips;
        public UILabel m_lbConfirm;
		// Use this for initialization
		void Start ()
        {
            UIUtil.PlayOpenViewAni(core);

			GameObject go = HeroUtil.LoadHeroBodyB2("body_zhaoyun");
			go.transform.SetParent(m_heroModelRoot,false);
		    UIWidget widget = go.GetComponent<UIWidget>();
		    widget.depth = 11;
			// Applies core's layer to the loaded model so that it draws with the rest of the
			// popup.
			TransformUtil.SetLayerRecursion(m_heroModelRoot,core.layer);
            m_lbConfirm.text = Language.GetLanguageById(14500206);
		}
		
        public void InitUI(string msg)
        {
            m_lbCannotOpenTips.text = msg;
        }
        public void ClickConfirmHandler()
        {
            UIUtil.PlayCloseViewAni(core, this.gameObject, "CloseHandler");
        }

        private void CloseHandler()
        {
            UIMgr.instance.Close(prefabPath);
        }
	}
}
