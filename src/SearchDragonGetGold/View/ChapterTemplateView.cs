/*
 * Fills one chapter entry. It records the chapter id, loads the background from the texture folder
 * and sets the name. A masked entry is grayed out with no progress text, and an unmasked entry is
 * shown in normal color with the progress text.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System;
using UnityEngine;
namespace Zenlavio.SearchDragonGetGold.View
{
    public class ChapterTemplateView : MonoBehaviour
    {
        public UITexture bg;
        public UILabel chapterProgress;
        public UILabel chapterName;
        public UISprite mask;
        public uint xunLongChapterId;
        
        public void SetInfo(uint chapterID, string path, uint nameId, string progress,bool isActiveMask)
        {
            this.xunLongChapterId = chapterID;
            // Trim removes stray spaces from the configured name before it becomes part of the
            // resource path.
            this.bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + path.Trim());
            chapterName.text = Language.GetLanguageById(nameId);
            if (isActiveMask)
            {
                chapterProgress.text = string.Empty;
                bg.color = UIUtil.GrayColor;
            }
            else
            {
                bg.color = UIUtil.NormalColor;
                // The progress string is inserted into language text 10100590.
                chapterProgress.text = Language.GetLanguageById(10100590,progress);
            }
            mask.gameObject.SetActive(isActiveMask);
        }
    }
}
