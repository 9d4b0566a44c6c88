/*
 * One card in the selection grid. It shows a resource through a GameResBigView created once under
 * equipIconRoot, plus a select icon and an optional fate-count label. SetInfo stores the data and
 * derives templetID from the resource type. SelectItemView then reads CurrRes and flips the icon
 * through SetSelect. isEnough defaults to true, and SelectItemView refuses cards whose flag is
 * false.
 */
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Hero;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.Recycle.View
{
	public class SelectItemTempletView : MonoBehaviour
	{
		public UISprite 	selectIcon;
		public UILabel 		fateCount;

		private GameResBigView resBigView;

		public Transform equipIconRoot;
		/// <summary>
		/// Items and heroes use subId here, while equipment uses guid.
		/// </summary>
		public ulong templetID;
		private RecycleResData _currRes;

		public bool isEnough = true;

		private void Awake() 
		{
			selectIcon.gameObject.SetActive(false);
			fateCount.text = string.Empty;
			fateCount.gameObject.SetActive(false);
		}

		public RecycleResData CurrRes {
			get {
				return _currRes;
			}
		}

		public void SetInfo(RecycleResData res)
		{
			_currRes = res;
			fateCount.gameObject.SetActive (false);
			// The big view is created on the first SetInfo only and reused on later calls.
			if (resBigView == null) {
				resBigView = GameResUtil.GetBaseResBigView (equipIconRoot, true);
			}

			switch (res.eGameResType) {
			case EGameResType.ITEM:
				resBigView.isShowCount = true;
				resBigView.isShowName = true;
				templetID = res.subId;
				break;
			case EGameResType.EQUIP:
				resBigView.IsShowDetail = true;
				resBigView.isShowName = true;
				templetID = res.guid;
				break;
			case EGameResType.HERO:
				resBigView.isShowName = true;
				resBigView.IsShowDetail = true;
				templetID = res.subId;
				break;
			}
			// The name offset and font size apply to every type, and the data is assigned only
			// after all display flags are set.
			resBigView.nameYOffset = -64;
			resBigView.nameLabel.fontSize = 20;
			resBigView.GameResData = res;
		}

		public void SetSelect(bool isSelect)
		{
			selectIcon.gameObject.SetActive(isSelect);
		}

		public void ShowFateCount(HeroInfo hero)
		{
			// Only equipment cards show a count; a count of 0 leaves the label hidden as SetInfo
			// left it.
			if (_currRes.eGameResType == EGameResType.EQUIP) {
				uint count = HeroUtil.GetFateCountByEquip (hero,_currRes.subId);
				if (count >0) {
					fateCount.gameObject.SetActive (true);
					fateCount.text = Language.GetLanguageById (13380204, count);
				}
			}
		}

		private void LoadGameResBigView()
		{
			if (resBigView == null) {
				equipIconRoot.ClearChildren(true);
				resBigView = GameResUtil.GetGameResBigView ();
				resBigView.transform.parent = equipIconRoot;
				resBigView.transform.localPosition = Vector3.zero;
				resBigView.transform.localRotation = Quaternion.identity;
				resBigView.transform.localScale = Vector3.one;
			}
		}
	}
}
