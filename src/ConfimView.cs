/*
 * A confirmation popup that shows a title, a message and one resource icon with its count, and can
 * run a caller-supplied action. It plays an open animation on start, and on confirm it runs the
 * action and then animates closed before UIMgr removes it.
 */
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using System;
using GameBase;
using Language = GameBase.Language;

public class ConfimView : MonoBehaviour
{
    public static string PrefabPath = "ui/hero/confim_view";

    public GameObject core;
    public UILabel titleLabel;

    public UISprite resIcon;
    public UILabel contentLabel;
    public UILabel resCount;
    public UILabel lbConfirmBtn;

    public Action confirmAction;

	void Start () {
        lbConfirmBtn.text = Language.Language.GetLanguageById(10010001u);
        core.PlayOpenViewAni(UIUtil.EViewAniType.NormalView);
	}
	
    /// <summary>
    /// Fills every label and the icon from the arguments, and keeps the callback until the confirm
    /// button is pressed.
    /// </summary>
    public void SetInfo(string title,string content,GameResData res,Action confirm)
    {
        titleLabel.text = title;
        contentLabel.text = content;
        resIcon.atlas = GameResUtil.GetGameResAtlas(res, false);
        resIcon.spriteName = GameResUtil.GetGameResIcon(res, false);
        confirmAction = confirm;

        resCount.text = res.count.ToString();
    }

    public void ClickConfirmBtn()
    {
        if (confirmAction != null)
        {
            confirmAction();
        }
        // Closing happens whether or not a callback was supplied.
        ReadyClose();
    }

    public void ReadyClose()
    {
        // The close animation calls RealClose back by name, so renaming that method breaks the
        // close.
        core.PlayCloseViewAni(gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
    }

    void RealClose()
    {
        UIMgr.instance.Close(ConfimView.PrefabPath);
    }

}
