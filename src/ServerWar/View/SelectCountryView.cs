/*
 * Lets the player choose one of four countries for the server war. Start fills the tab captions
 * and country labels, gives all four backgrounds one shared texture and a hero body material each,
 * then plays the open animation. Each country button stores its country in _selectedCountry and
 * shows a confirmation alert. The alert's callback, SelectCountryConfirm, sends that stored choice
 * to ServerWarController, starts the close animation and opens the jifen view. Closing happens in
 * two steps: the close animation is handed the method name "RealClose", and RealClose is the
 * method that removes the view from UIMgr by PREFAB_PATH.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.ServerWar.Controller;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Task;
using Zenlavio.Protocol;
using UnityEngine;

namespace Zenlavio.ServerWar.View
{
    public class SelectCountryView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/server_war/select_country_view";
        public GameObject core;
        public UILabel titleLabel;
        public UILabel labelWei;
        public UILabel labelShu;
        public UILabel labelWu;
        public UILabel labelQunxiong;
        public Transform labelWeiT;
		public Transform labelShuT;
		public Transform labelWuT;
		public Transform labelQunxiongT;
		public UITexture bgWei;
		public UITexture bgShu;
		public UITexture bgWu;
		public UITexture bgQunxiong;
		public UITexture avatarWei;
		public UITexture avatarShu;
		public UITexture avatarWu;
		public UITexture avatarQunxiong;

		private void Start()
        {
            UIUtil.SetText(labelWeiT, Language.GetLanguageById(100100511));
            UIUtil.SetText(labelShuT, Language.GetLanguageById(100100512));
            UIUtil.SetText(labelWuT, Language.GetLanguageById(100100513));
            UIUtil.SetText(labelQunxiongT, Language.GetLanguageById(100100514));

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            // The texture is loaded once and the same instance is assigned to all four background
            // textures.
            var bgMat = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/juntuan_bg");
            bgWei.mainTexture = bgMat ;
            bgShu.mainTexture = bgMat ;
            bgWu.mainTexture = bgMat ;
            bgQunxiong.mainTexture = bgMat ;

            avatarWei.material = HeroUtil.LoadHeroBodyMat("body_zhangliao");
            avatarShu.material = HeroUtil.LoadHeroBodyMat("body_zhaoyun");
            avatarWu.material = HeroUtil.LoadHeroBodyMat("body_ganning");
            avatarQunxiong.material = HeroUtil.LoadHeroBodyMat("body_lvbu");

            titleLabel.text =  Language.GetLanguageById(14810020);

            // GetComponentInChildren also searches the object itself, so the text may land on the
            // label field's own UILabel rather than a nested one.
            labelWei.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(14810021);
            labelShu.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(14810022);
            labelWu.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(14810023);
            labelQunxiong.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(14810024);
        }

        /// <summary>
        /// Holds the country of the most recent button click. The confirm callback reads it later,
        /// so a second click before confirming replaces the choice that gets sent.
        /// </summary>
        private ECountry _selectedCountry;

        public void ClickBtnWei()
        {
            _selectedCountry = ECountry.Wei;
            // The alert has an empty title. Its message is text 14810026 formatted with the
            // country's display name, and SelectCountryConfirm runs only when the player confirms.
            var v = Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14810026,GameUtil.GetCountryName(_selectedCountry)), SelectCountryConfirm);
		    // Forces the returned alert's message text to white.
		    v.contentLabel.color = Color.white;
        }

        public void ClickBtnShu()
        {
            _selectedCountry = ECountry.Shu;
            var v = Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14810026,GameUtil.GetCountryName(_selectedCountry)), SelectCountryConfirm);
		    v.contentLabel.color = Color.white;
        }

        public void ClickBtnWu()
        {
            _selectedCountry = ECountry.Wu;
            var v = Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14810026, GameUtil.GetCountryName(_selectedCountry)), SelectCountryConfirm);
		    v.contentLabel.color = Color.white;
        }

        public void ClickBtnQunxiong()
        {
            _selectedCountry = ECountry.QunXiong;
            var v = Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14810026, GameUtil.GetCountryName(_selectedCountry)), SelectCountryConfirm);
		    v.contentLabel.color = Color.white;
        }

		private void SelectCountryConfirm()
        {
            // The selection is sent first. Then this view starts closing, and only after that is
            // the jifen view opened.
            ServerWarController.instance.DoSelectCountry(_selectedCountry);
            ClickClose();
            UIMgr.instance.Open("ui/server_war/jifen_view");
        }

		public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        /// <summary>
        /// Invoked by name through the "RealClose" string given to PlayCloseViewAni.
        /// </summary>
        private void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
