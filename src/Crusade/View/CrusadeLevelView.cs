/*
 * Each instance is one level card on the crusade screen. Assigning Info fills the labels and role
 * portrait from a CrusadeInfo. It then styles the card by comparing its index with
 * CrusadeProxy.CurrLevelIndex: earlier levels are passed, the equal level is current, and later
 * levels are locked. On the current card, when the proxy's IsPlayEffect is set, a timed coroutine
 * opens the chest and shows the win awards, then calls back into the proxy. The card subscribes to
 * the proxy's effect event in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Crusade.Model;
using Zenlavio.Item.View;
using Zenlavio.Util;
using Object = System.Object;
using Zenlavio.Battle.Controller;
using Zenlavio.GetAward.Controller;
using Zenlavio.Crusade.Controller;
using System.Collections.Generic;
using Zenlavio.UI;
using Zenlavio.Tips.View;
using GameBase.Language;

namespace Zenlavio.Crusade.View
{
	/**
     * descirbe:闯关通关界面
     **/
	public class CrusadeLevelView : MonoBehaviour
	{
		/// <summary>
		/// Copied from info.Index in SetInfo; UpdateState compares it with the proxy's current
		/// level.
		/// </summary>
		private uint crusadeIndex;
		//visual state
		public GameObject masking;

		public GameObject effect;

		public GameObject resetEffect;

		/// <summary>
		/// Set only through the write-only Info property.
		/// </summary>
		private CrusadeInfo info;
		
		private Animator aniBox;
		
		//ui
		public UILabel levelIndex;

		public UILabel levelName;

		public UILabel fightValue;

		public UISprite levelBox;

		public Transform passSprite;
		
		public UITexture rolePhoto;
		
		public UITexture rolePhotoGray;

		/// <summary>
		/// Setting this redraws the whole card; UpdateState runs only for a non-null value.
		/// </summary>
		public CrusadeInfo Info
		{
			set
			{
				info = value;
				SetInfo ();
				if (info != null)
				{
					UpdateState ();
				}
			}
		}

		//---------------------------------------------------+
		// PRIVATE 
		// --------------------------------------------------+
		private void SetInfo ()
		{
			crusadeIndex = info.Index;
			string bodyName = string.Empty;
			// The portrait cycles every three levels by index remainder, e.g. level 4 gives 4 % 3
			// = 1, so "body_diaochan"; level 6 gives 0, so "body_zhurong".
			if (crusadeIndex % (uint)3 == (uint)1)
			{
				bodyName = "body_diaochan";
			} else if (crusadeIndex % (uint)3 == (uint)2)
			{
				bodyName = "body_zhengji";
			} else if (crusadeIndex % (uint)3 == (uint)0)
			{
				bodyName = "body_zhurong";
			}
			rolePhoto.material = Zenlavio.Hero.HeroUtil.LoadHeroBodyMat(bodyName);
			rolePhotoGray.material = Zenlavio.Hero.HeroUtil.LoadHeroBodyMat(bodyName);
			levelIndex.text = Language.GetLanguageById (10510004, crusadeIndex);
			// The card falls back to the player name when the level data carries no name of its
			// own.
			if (string.IsNullOrEmpty (info.Data.crusadeName))
			{
				levelName.text = info.PlayerName;
			}
			else
			{
				levelName.text = info.Data.crusadeName;
			}
			fightValue.text = string.Format(Language.GetLanguageById (10510001, UIUtil.ParseResCount (info.FightValue)));
		}

		/// <summary>
		/// Switching off before on restarts the effect even when it is already showing.
		/// </summary>
		public void PlayResetEffect ()
		{
			resetEffect.SetActive (false);
			resetEffect.SetActive (true);
		}
		/// <summary>
		/// All effects start hidden and the chest animator starts stopped; only PlayBoxAni turns
		/// them on.
		/// </summary>
		private void Awake ()
		{
			aniBox = levelBox.GetComponent<Animator> ();
			aniBox.enabled = false;
			masking.SetActive (false);
			effect.gameObject.SetActive (false);
			resetEffect.SetActive (false);
			UIUtil.SetText (passSprite, Language.GetLanguageById (10510021));
			CrusadeProxy.instance.updateEfffectHandler += UpdateEfffectHandler;
		}
		
		private void OnDestroy ()
		{
			CrusadeProxy.instance.updateEfffectHandler -= UpdateEfffectHandler;
		}

		/// <summary>
		/// Only the card whose robot id matches the event refreshes its fight value; the other
		/// cards ignore it.
		/// </summary>
		private void UpdateEfffectHandler (RobotEffect re)
		{
			if (info.Data.robotID == re.id)
			{
				fightValue.text = string.Format(Language.GetLanguageById (10510001, UIUtil.ParseResCount (info.FightValue)));
			}
		}

		public void ClickLevelHandler ()
		{
			// A tap on a later level shows an error naming the current level, e.g. current 3 with
			// a tap on 5. Once the current index passes TotalCount, such a tap does nothing.
			if (info.Index > CrusadeProxy.instance.CurrLevelIndex)
			{
				if (CrusadeProxy.instance.CurrLevelIndex <= CrusadeProxy.instance.TotalCount)
				{
					Alert.FlyWordErr (Language.GetLanguageById (10510015, CrusadeProxy.instance.CurrLevelIndex));
				}
				return;
			}
			// Levels already passed do nothing, so only the current level opens the defense view.
			if (info.Index < CrusadeProxy.instance.CurrLevelIndex)
			{
				return;
			}
			CrusadeDefenseView defense = UIMgr.instance.Open<CrusadeDefenseView> (CrusadeDefenseView.PrefabPath);
			if (info != null)
			{
				defense.Chapter = info;
			}
		}

		/// <summary>
		/// MakePixelPerfect runs after every branch so the chest resizes to whichever sprite was
		/// just set.
		/// </summary>
		private void UpdateState ()
		{
			if (crusadeIndex < CrusadeProxy.instance.CurrLevelIndex)
			{
				levelIndex.color = UIUtil.DarkColor;
				levelName.color = UIUtil.DarkColor;
				fightValue.color = UIUtil.DarkColor;
				passSprite.gameObject.SetActive (true);
				levelBox.color = UIUtil.GrayColor;
				rolePhoto.color = UIUtil.GrayColor;
				levelBox.spriteName = "icon_baoxiang_kai3";
			} else if (crusadeIndex == CrusadeProxy.instance.CurrLevelIndex)
			{
				levelIndex.color = UIUtil.NormalColor;
				levelName.color = UIUtil.NormalColor;
				fightValue.color = UIUtil.NormalColor;
				rolePhoto.color = UIUtil.NormalColor;
				passSprite.gameObject.SetActive (false);
				levelBox.spriteName = "icon_baoxiang_guan3";
				levelBox.color = UIUtil.NormalColor;
				if (CrusadeProxy.instance.IsPlayEffect)
				{
					masking.gameObject.SetActive (true);
					StartCoroutine ("PlayBoxAni");
				}
			} else
			{
				levelIndex.color = UIUtil.NormalColor;
				levelName.color = UIUtil.NormalColor;
				fightValue.color = UIUtil.NormalColor;
				rolePhoto.color = UIUtil.NormalColor;
				passSprite.gameObject.SetActive (false);
				levelBox.spriteName = "icon_baoxiang_guan3";
				levelBox.color = UIUtil.NormalColor;
			}

			levelBox.MakePixelPerfect ();
		}

		/// <summary>
		/// Runs for about 1.7 seconds: shake, burst effect, settle, swap to the open sprite, hand
		/// out awards, then hide the masking and notify the proxy.
		/// </summary>
		IEnumerator PlayBoxAni ()
		{
			aniBox.enabled = true;
			yield return new WaitForSeconds (0.3f);
			effect.gameObject.SetActive (false);
			effect.gameObject.SetActive (true);
			yield return new WaitForSeconds (0.15f);
			// Clearing the rotation before stopping the animator leaves the chest upright instead
			// of frozen mid-shake.
			aniBox.transform.localRotation = Quaternion.Euler (Vector3.zero);
			aniBox.enabled = false;
			yield return new WaitForSeconds (0.15f);
			levelBox.spriteName = "icon_baoxiang_kai3";
			levelBox.MakePixelPerfect ();
			yield return new WaitForSeconds (0.1f);
			GetAwardController.instance.SetAwardList(CrusadeProxy.instance.WinAwards);
			// Only the first hero among the awards gets the GetHeroView popup, because the loop
			// breaks after it.
			for (int i = 0, max = CrusadeProxy.instance.WinAwards.Count; i < max; i++)
			{
				if (CrusadeProxy.instance.WinAwards[i].eGameResType == EGameResType.HERO)
				{
					GetHeroView getView = UIMgr.instance.Open<GetHeroView> (GetHeroView.m_strPrefabPath);
					getView.ShowModelInterface(CrusadeProxy.instance.WinAwards[i].subId, EGameResType.HERO, 0); 
					break;
				}
			}
			yield return new WaitForSeconds (1f);
			masking.gameObject.SetActive (false);
			CrusadeProxy.instance.UpdateEffect ();
		}
	}
}
