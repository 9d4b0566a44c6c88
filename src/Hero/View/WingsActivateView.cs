/*
 * Shows a wings activation prompt with its cost item and sends the activation request. It closes
 * itself once the wings level reaches 1. Awake sets the fixed texts and subscribes to HeroProxy's
 * wings-level event, and OnDestroy unsubscribes. Assigning CurrentHeroInfo draws the cost display.
 * ActivateWings checks the first cost entry against what the player holds before asking
 * HeroController to send the request. On success the handler opens HeroWingsView for the same hero
 * and closes this view without animation.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Hero.View
{
	/// <summary>
	/// 翅膀激活界面
	/// </summary>
	public class WingsActivateView : MonoBehaviour
	{
		public static string PrefabPath = "ui/hero/wings_activate_view";
		
		public GameObject core;

		public UILabel titleLabel;
		public UILabel contentLabel;
		public UILabel lbConfirmBtn;
		public Transform resRoot;

		HeroInfo _currentHeroInfo;
        /// <summary>
        /// The setter calls SetInfo every time, so the cost view is redrawn on each assignment.
        /// </summary>
        public HeroInfo CurrentHeroInfo
        {
			get
            {
				return _currentHeroInfo;
            }
			set
            {
				_currentHeroInfo = value;
				SetInfo();
			}
        }

		void Awake()
        {
			titleLabel.text = GameBase.Language.Language.GetLanguageById(10100700);
			contentLabel.text = GameBase.Language.Language.GetLanguageById(10110709);
			lbConfirmBtn.text = GameBase.Language.Language.GetLanguageById(10810006);

			RegisterChange();
		}

        void OnDestroy()
        {
			UnRegisterChange();
		}

		public void SetInfo()
        {
			// Only the first entry of wingsNeedResList is shown. A null or empty list leaves
			// resRoot untouched.
			var resList = GameData.GetGameData().wingsNeedResList;
			if(resList != null && resList.Count > 0)
            {
				// Each flag is set through an as-cast to GameResBigView, so GetBaseResBigView must
				// return that type here.
				var baseResBigView = GameResUtil.GetBaseResBigView(resRoot, true);
				(baseResBigView as UI.Component.GameResBigView).isShowResDrop = true;
				(baseResBigView as UI.Component.GameResBigView).isShowName = true;
				(baseResBigView as UI.Component.GameResBigView).isShowCount = true;
				(baseResBigView as UI.Component.GameResBigView).isEnabledCollider = true;
				(baseResBigView as UI.Component.GameResBigView).GameResData = resList[0];

                // The cost display is grayed when ItemProxy has no info for the cost item.
                var itemInfo = ItemProxy.instance.GetItemInfo(resList[0].subId);
                if (itemInfo == null)
                {
					(baseResBigView as UI.Component.GameResBigView).SetGray();
				}
			}
		}

		void RegisterChange()
        {
			HeroProxy.instance.setWingsLevelHandler += SetWingsLevelHandler;
		}

		void UnRegisterChange()
		{
			HeroProxy.instance.setWingsLevelHandler -= SetWingsLevelHandler;
		}

		/// <summary>
		/// Reacts to any wings-level change whose new level is 1, whatever guid is given.
		/// </summary>
		void SetWingsLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
        {
            if (newLevel == 1)
            {
				//设置成功
				//直接关闭
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10110713));
				// Open returns the new view, so the hero can be handed over before this view
				// closes. RealClose skips the close animation.
				UIMgr.instance.Open<HeroWingsView>(HeroWingsView.PrefabPath).CurrentHeroInfo = CurrentHeroInfo;
				RealClose();
			}
        }

		#region 事件

		/// <summary>
		/// Only the first cost entry is checked; with a null or empty cost list the request goes
		/// out unchecked. For example, needing 3 while holding 2 shows a lack tip and sends
		/// nothing.
		/// </summary>
		public void ActivateWings()
        {
			var resList = GameData.GetGameData().wingsNeedResList;
			if (resList != null && resList.Count > 0)
			{
				var itemcount = GameResUtil.GetGameResCount(resList[0]);
				if (itemcount < resList[0].count)
				{
					ResSystemTips.ResSystemTips.ShowResTips(resList[0], ResTipsType.Lack);
					return;
				}
			}

			HeroController.instance.DoUpWings(CurrentHeroInfo.data.id);
		}

		public void ResTipHandler()
		{
			var resList = GameData.GetGameData().wingsNeedResList;
			if (resList == null || resList.Count == 0)
			{
				return;
			}
			ResSystemTips.ResSystemTips.ShowResTips(resList[0], ResTipsType.Normal);
		}

		/// <summary>
		/// Always plays the close animation, passing RealClose by name for it to call.
		/// </summary>
		public void CloseHandler()
        {			
			UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");
		}

		void RealClose()
        {
			UIMgr.instance.Close(PrefabPath);
		}

		#endregion
	}
}
