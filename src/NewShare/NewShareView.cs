/*
 * Share window: labels are filled with localized text, a share link is built from the player's
 * character id, and that link is encoded as a QR code texture. Its two buttons copy the link to
 * the clipboard or save the QR texture to the gallery. GenerateQRCode reads the link from lbUrl,
 * so InitFixedObjects must set lbUrl before calling it.
 */
using UnityEngine;
using System.Collections.Generic;
using ZXing;
using ZXing.Common;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Game.Model;

namespace Zenlavio.NewShare
{
    /// <summary>
    /// Share Window.
    /// </summary>
    public class NewShareView : BaseView
    {
        public const string PrefabPath = "ui/new_share/new_share_view";

        public UITexture texQRCode;
        public UILabel lbTitle;
        public UILabel lbRules;
        public UILabel lbTodayRewards;
        public UILabel lbTotalRewards;
        public UILabel lbUrl;
        public UILabel lbCopyToGalleryBtn;
        public UILabel lbCopyToClipboardBtn;

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(17860001);
            lbRules.text = Language.GetLanguageById(17860902);
            lbCopyToClipboardBtn.text = Language.GetLanguageById(17860011);
            lbCopyToGalleryBtn.text = Language.GetLanguageById(17860010);
            // The link ends with the player's character id, so each player shares a link of their
            // own.
            lbUrl.text = "http://share.example/Share/index.html?uid=" + GameProxy.instance.PlayerInfo.charId;

            GenerateQRCode();
        }

        protected override void RegisterDelegates()
        {
            // Nothing to do
        }

        protected override void UnregisterDelegates()
        {
            // Nothing to do
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickCopyClipboard()
        {
            ClipboardUtil.CopyToClipboard(lbUrl.text);
            // Confirms the copy with a flying text message.
            Alert.FlyWordErr(Language.GetLanguageById(17860901));
        }

        public void ClickCopyToGallery()
        {
            // The cast holds because GenerateQRCode assigns a Texture2D to this widget.
            GalleryUtil.CopyToGallery((Texture2D)texQRCode.mainTexture);
        }

        private void RefreshGotRewardsTimes()
        {
            // Both reward labels are simply cleared.
            lbTodayRewards.text = string.Empty;
            lbTotalRewards.text = string.Empty;
        }
        
        private void GenerateQRCode()
        {
            // 创建二维码
            Texture2D tex = new Texture2D(256, 256);
            BitMatrix bitMatrix;
            Dictionary<EncodeHintType, object> dic = new Dictionary<EncodeHintType, object>();
            dic.Add(EncodeHintType.CHARACTER_SET, "UTF-8");
            // The link text is encoded as UTF-8 into a 256 by 256 QR matrix, which matches the
            // texture size.
            bitMatrix = (new MultiFormatWriter()).encode(lbUrl.text, BarcodeFormat.QR_CODE, 256, 256, dic);
            int w = bitMatrix.Width;
            int h = bitMatrix.Height;
            for (var i = 0; i < h; i++)
            {
                for (var j = 0; j < w; j++)
                {
                    // Set bits become black pixels and clear bits become white.
                    if (bitMatrix[i, j])
                    {
                        tex.SetPixel(j, i, Color.black);
                    }
                    else
                    {
                        tex.SetPixel(j, i, Color.white);
                    }
                }
            }
            // Apply uploads the SetPixel changes; without it the texture would not show the code.
            tex.Apply();
            texQRCode.mainTexture = tex;
        }
    }
}
