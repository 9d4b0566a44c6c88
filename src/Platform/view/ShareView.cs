/*
 * Share panel that shows only the share channels GameProxy enables and passes the player's choice
 * to PlatformController. If every channel is off, Start reports result 200 to the delegate, marks
 * the share as succeeded and closes itself at once. Clicking an item shares shareMsg on that
 * item's platform with the same delegate, then closes. Closing reports -1 with "player_cancel".
 */
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using UnityEngine;

namespace Zenlavio.Platform.view
{
	public class ShareView : MonoBehaviour{
        public const string PrefabPath = "ui/platform/share_view";
		public UIGrid parentGrid;
        public UILabel descLabel;
        public ShareItemView sivWeiXin;
		public ShareItemView sivWeiXinCircle;
		public ShareItemView sivSinaWeiBo;
		public ShareItemView sivFaceBook;

		[HideInInspector]
		public string shareMsg;

		public Social.ShareDelegate shareDelegate;
	    void Start ()
	    {
	        // With no channel enabled, the share counts as done instead of showing an empty panel.
	        // The callback names SINA even though no channel was used.
	        if (!GameProxy.instance.ShowShareWeiXin && !GameProxy.instance.ShowShareWeiXinCircle && !GameProxy.instance.ShowShareSinaWeiBo && !GameProxy.instance.ShowShareFaceBook)
	        {
                if (shareDelegate != null) {
                    shareDelegate(Platform.SINA, 200, "no share channel");
                }
                PlatformController.instance.ShareGameSucc(string.Empty);
                UIMgr.instance.Close(PrefabPath);
				return;
	        }

		    descLabel.text = Language.GetLanguageById(10040303);

            sivWeiXin.namelabel.text = Language.GetLanguageById(10040351);
            sivWeiXinCircle.namelabel.text = Language.GetLanguageById(10040352);
            sivSinaWeiBo.namelabel.text = Language.GetLanguageById(10040353);
            sivFaceBook.namelabel.text = Language.GetLanguageById(10040354);

            if (!GameProxy.instance.ShowShareWeiXin)
            {
                sivWeiXin.gameObject.SetActive(false);
		    }
		    if (!GameProxy.instance.ShowShareWeiXinCircle)
		    {
                sivWeiXinCircle.gameObject.SetActive(false);
		    }
		    if (!GameProxy.instance.ShowShareSinaWeiBo)
		    {
                sivSinaWeiBo.gameObject.SetActive(false);
		    }
		    if (!GameProxy.instance.ShowShareFaceBook)
		    {
                sivFaceBook.gameObject.SetActive(false);
		    }
            // This runs after the SetActive calls so the grid lays out the final set of visible
            // items.
            parentGrid.Reposition();
	    }

		public void ClickShareGameBtn(ShareItemView siv){
			PlatformController.instance.ShareGame(siv.ePlatform, shareMsg,shareDelegate);
			UIMgr.instance.Close(PrefabPath);
		}
		public void ClickClose(){
			UIMgr.instance.Close(PrefabPath);
			if(shareDelegate != null){
                shareDelegate.Invoke(Platform.SINA, -1, "player_cancel");
			}
		}

		
	}
}
