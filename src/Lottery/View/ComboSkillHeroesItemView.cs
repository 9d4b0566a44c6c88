/*
 * Shows the heroes of a combo skill in fixed avatar slots, with a combination sign between each
 * pair of neighbouring heroes and unused slots hidden. Clicking an avatar opens the access-way
 * window for the hero in that slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Hero.Model;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.AccessWay.Model;
using Zenlavio.AccessWay.View;
using Zenlavio.UI.Component;

namespace Zenlavio.Lottery.View
{
	public class ComboSkillHeroesItemView : MonoBehaviour
	{

		private List<uint> _heroIDList;

		public List<Transform> heroAvatarList;
		public List<UISprite> combinationSignList;

		public void SetData (List<uint> heroIDList)
		{
			_heroIDList = heroIDList;
			int count = _heroIDList.Count;
			int heroAvatarListCount = heroAvatarList.Count;
			int combinationSignListCount = combinationSignList.Count;
			// More heroes than avatar slots is rejected before any slot is changed.
			if (count > heroAvatarListCount) {
				throw new System.Exception ("incorrect hero data");
			}
			// With 3 ids, 5 slots and 4 signs, slots 0 to 2 are shown and 3 to 4 hidden, while
			// signs 0 to 1 are shown and 2 to 3 hidden. combinationSignList must therefore hold at
			// least count − 1 entries.
			for (int i=0; i<heroAvatarListCount; ++i) {
				if(i < count){
					HeroData heroData = HeroData.GetHeroData(_heroIDList[i]);
					GameResData gameResData = new GameResData();
					gameResData.eGameResType = EGameResType.HERO;
					gameResData.subId = heroData.id;
					gameResData.count = 1;

					// A big view is obtained for the slot on every call.
					GameResBigView resBigView = GameResUtil.GetBaseResBigView(heroAvatarList[i], true);
					resBigView.isShowCount = true;
					resBigView.isShowResDrop = true;
					resBigView.isEnabledCollider = true;
					resBigView.Scale = 60f;
					resBigView.GameResData = gameResData;
					heroAvatarList[i].gameObject.SetActive(true);
				}else{
					heroAvatarList[i].gameObject.SetActive(false);
				}
				if(i < count - 1){
					combinationSignList[i].gameObject.SetActive(true);
				}else if(i < combinationSignListCount){
					combinationSignList[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// The slot's position in heroAvatarList is used as the index into the hero ids, so the
		/// transform must be one of the listed slots and hold a hero.
		/// </summary>
		public void ClickHeroAvatar (Transform heroAvatar)
		{
			int index = heroAvatarList.IndexOf (heroAvatar);
			uint heroId = _heroIDList [index];
			GameResData gameResData = new GameResData ();
			gameResData.eGameResType = EGameResType.HERO;
			gameResData.subId = heroId;
			gameResData.count = 0;
			AccessWayData accessWayData = AccessWayData.GetAccessWayData (gameResData.subId, gameResData.eGameResType);
			AccessWayView accessWayView = UIMgr.instance.Open<AccessWayView> (AccessWayView.PrefabPath);
			accessWayView.SetData (gameResData, accessWayData);
			accessWayView.title = Language.GetLanguageById (136000001);
		}
	}
}
