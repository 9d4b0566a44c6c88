/*
 * Shows a hero's fashion item: its icon, name and description, its stat bonuses for the hero and
 * for the collection, and a button whose action depends on ownership and activation. Assigning a
 * non-null HeroInfo blanks the bonus labels and calls SetInfo. SetInfo finds the FashionData row
 * for the hero's fashionID, fills the item texts, sets fashionType and the button text, writes the
 * bonus labels and loads the icon view. Between Awake and OnDestroy it listens to
 * HeroProxy.setFashionHandler. A matching event replays the activation effect and refreshes only
 * the button state.
 */
using System.Collections.Generic;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using UnityEngine;
using MDebug;
using Zenlavio.Game;

namespace Zenlavio.Hero.View
{
	public class HeroViewFashion : MonoBehaviour
	{
		//hero info
		private HeroInfo _heroInfo;
		public HeroInfo HeroInfo {
			set {
				_heroInfo = value;
				// A null value changes nothing on screen.
				if (_heroInfo != null) {
					// Blanking is needed because SetFashionProperty writes only as many labels as
					// there are non-zero stats, so a hero with fewer bonuses would otherwise show
					// the previous hero's extra lines.
					for (int i = 0, length = contentList.Count; i < length; i++) {
						contentList [i].text = string.Empty;
					}
					
					for (int i = 0, length = collectList.Count; i < length; i++) {
						collectList [i].text = string.Empty;
					}
					
					SetInfo ();
				}
			}
		}
		
		//view
		public UILabel tagName;
		
		//info
		private GameResBigView resBigView;
		public Transform iconRoot;
		public UILabel iconName;
		public UILabel desc;

		//效果
		public UILabel effectTitle;
		public UILabel effectDesc;
		public UILabel collectTitle;
		public UILabel collectDesc;
		public UILabel activateBtnLabel;
		public List<UILabel> contentList;
		public List<UILabel> collectList;
		/// <summary>
		/// Set by SetFashionState; ActivateFashionHandler reads it to choose the button's action.
		/// </summary>
		public EHeroFashionType fashionType;
		
		private FashionData fashionData;
		public GameObject fashionEffect;
		public GameObject fashionBornEffect;
		
		void Awake ()
		{
			tagName.text = GameBase.Language.Language.GetLanguageById (10810008);
			
			effectTitle.text = GameBase.Language.Language.GetLanguageById (10810001);
			effectDesc.text = GameBase.Language.Language.GetLanguageById (10810002);
			collectTitle.text = GameBase.Language.Language.GetLanguageById (10810003);
			collectDesc.text = GameBase.Language.Language.GetLanguageById (10810004);
			RegisterHeroChange ();
		}
		
		void OnDestroy ()
		{
			UnRegisterHeroChange ();
		}
		
		public void ActivateFashionHandler ()
		{
			// Get (item not owned) shows the lack-of-item tips for the fashion item. Activate
			// (currently worn) sends false to take it off. Unactivated (owned, not worn) sends
			// true to put it on.
			switch (fashionType) {
			case EHeroFashionType.Get:
					ResSystemTips.ResSystemTips.ShowResTips (EGameResType.ITEM, fashionData.itemID, ResTipsType.Lack, null);
					break;
				
			case EHeroFashionType.Activate:
					
					//卸除时光碎片
					HeroController.instance.DoActivateFashion ((uint)_heroInfo.guid, false);
					break;
				
			case EHeroFashionType.Unactivated:

					//佩戴时光碎片
					HeroController.instance.DoActivateFashion ((uint)_heroInfo.guid, true);
					break;
			}
		}
		
		public void SetInfo ()
		{
			fashionData = FashionData.GetFashionData (_heroInfo.data.fashionID);
			// Without a fashion row, the method stops with fashionData null; the name,
			// description, icon and fashionType keep their earlier values.
			if (fashionData == null) {
				return;
			}
			
			ItemData itemData = ItemData.GetItemData (fashionData.itemID);
			iconName.text = GameBase.Language.Language.GetLanguageById (itemData.nameUiWordsId);
			iconName.color = GameUtil.GetColorByQuality (itemData.quality);
			desc.text = GameBase.Language.Language.GetLanguageById (itemData.desUiWordsId);
			
			SetFashionState ();
			SetFashionProperty ();
			
			GameResData data = new GameResData ();
			data.eGameResType = EGameResType.ITEM;
			data.subId = fashionData.itemID;
            LoadGameResBigView(data);
		}

        private void LoadGameResBigView(GameResData res)
        {
            // The icon view is created once and then reused. iconRoot is cleared only at that
            // first creation, and later calls just swap its data.
            if (resBigView == null)
            {
                TransformUtil.ClearChildren(iconRoot);
                resBigView = GameResUtil.GetGameResBigView();
                resBigView.transform.parent = iconRoot;
                resBigView.transform.localPosition = Vector3.zero;
                resBigView.transform.localRotation = Quaternion.identity;
                resBigView.transform.localScale = Vector3.one;
            }
            resBigView.GameResData = res;
        }
		
		private void SetFashionState ()
		{
			ItemInfo info = ItemProxy.instance.GetItemInfo (fashionData.itemID);
			// Three states: activated gives Activate; not activated with no ItemInfo in the
			// inventory gives Get; not activated but owned gives Unactivated. fashionEffect is
			// switched off only in the non-activated branch.
			if (!_heroInfo.isActivateFashion) {
				//未激活
				fashionEffect.gameObject.SetActive (false);
				if (info == null) {
					fashionType = EHeroFashionType.Get;
					activateBtnLabel.text = GameBase.Language.Language.GetLanguageById (10810005);
				} else {
					fashionType = EHeroFashionType.Unactivated;
					activateBtnLabel.text = GameBase.Language.Language.GetLanguageById (10810006);
				}
				
			} else {
				fashionType = EHeroFashionType.Activate;
				activateBtnLabel.text = GameBase.Language.Language.GetLanguageById (10810007);
			}
		}
		
		private void SetFashionProperty ()
		{
			// Each bonus block combines base and added values through CalProperty with 0 as the
			// third argument and keeps only non-zero stats. UIUtil.GetPropertyValue then builds
			// two parallel string lists, and label i shows firstValue[i] with percentValue[i].
			List<string> firstValue = new List<string> ();
			List<string> percentValue = new List<string> ();
			
			//英雄效果
			Dictionary<EPropertyType, float> firstContentValue = PropertyData.CalProperty (fashionData.contentBaseValue, fashionData.contentAddValue, 0).GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> firstContentValueAdd = fashionData.contentAddValue.GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> percentContentValue = PropertyData.CalProperty (fashionData.contentBasePercent, fashionData.contentAddPercent, 0).GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> percentContentValueAdd = fashionData.contentAddPercent.GetPropertiesNotZero ();
			UIUtil.GetPropertyValue (firstContentValue, percentContentValue, firstContentValueAdd, percentContentValueAdd, out firstValue, out percentValue, false, 100000);
			for (int i = 0, length = firstValue.Count; i < length; i++) {
				// Extra values beyond the label count are dropped: with five non-zero stats and
				// four labels, only the first four are shown.
				if (i >= contentList.Count) {
					break;
				}
				contentList [i].text = GameBase.Language.Language.GetLanguageById (10410035, firstValue [i], percentValue [i]);
			}
			
			//集群效果
			firstValue.Clear ();
			percentValue.Clear ();
			Dictionary<EPropertyType, float> firstCollectValue = PropertyData.CalProperty (fashionData.collectBaseValue, fashionData.collectAddValue, 0).GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> firstCollectValueAdd = fashionData.collectAddValue.GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> percentCollectValue = PropertyData.CalProperty (fashionData.collectBasePercent, fashionData.collectAddPercent, 0).GetPropertiesNotZero ();
			Dictionary<EPropertyType, float> percentCollectValueAdd = fashionData.collectAddPercent.GetPropertiesNotZero ();
			UIUtil.GetPropertyValue (firstCollectValue, percentCollectValue, firstCollectValueAdd, percentCollectValueAdd, out firstValue, out percentValue, false, 100000);
			
			for (int i = 0, length = firstValue.Count; i < length; i++) {
				if (i >= collectList.Count) {
					break;
				}
				collectList [i].text = GameBase.Language.Language.GetLanguageById (10410035, firstValue [i], percentValue [i]);
			}
		}
		
		private void RegisterHeroChange ()
		{
			HeroProxy.instance.setFashionHandler += ActivateHandler;
		}
		
		private void UnRegisterHeroChange ()
		{
			HeroProxy.instance.setFashionHandler -= ActivateHandler;
		}
		
		private void ActivateHandler (uint heroID, bool isActive)
		{
			// The handler matches on data.id, which is the same id SetInfo uses to find the hero's
			// row.
			if (_heroInfo.data.id != heroID) {
				return;
			}
			
			
			//激活
			if (isActive) {
				// Turning the effect off and then on within one call restarts it even if it is
				// already showing.
				fashionBornEffect.gameObject.SetActive (false);
				fashionBornEffect.gameObject.SetActive (true);
			}
			
			// Only the button state is refreshed; the bonus texts do not depend on activation.
			SetFashionState ();
		}
	}
}
