/*
 * Shows one way to obtain a resource as a row with an icon, a title, a description and a go
 * button. SetData takes a (function id, value) pair and reads the function's config and the
 * player's VIP and player levels. For the rune functions, a nonzero value is treated as a map id
 * that must also be unlocked. The result goes to isOpen, which switches between the go controls
 * and the not-open label. ClickGotoBtn opens the function window with the same pair and then runs
 * clickAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.AccessWay.Model;
using Zenlavio.Map.Model;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Map;

namespace Zenlavio.AccessWay.View
{
	public class AccessWayItem : MonoBehaviour
	{
		public UISprite m_BGSprite;
		public UISprite m_iconSprite;
		public UILabel m_itemNameLabel;
		public UILabel m_itemContentLabel;
		public UISprite m_gotoSprite;
		public UILabel m_gotoLabel;
		public UILabel m_unopenLabel;
		public Animation anim;
		public UISprite stateSprite;

		void Start()
		{
			m_gotoLabel.text = Language.GetLanguageById(136000003);
			m_unopenLabel.text = Language.GetLanguageById(136000004);
		}
		

		/// <summary>
		/// Changing this backing field alone leaves the labels and state sprite unchanged; only the
		/// property setter updates them.
		/// </summary>
		private bool _isOpen = false;
		public bool isOpen {
			get {
				return _isOpen;
			}
			set {
				// The go label and sprite are shown only when open, and the not-open label only
				// when closed, so exactly one state is visible.
				m_gotoLabel.gameObject.SetActive(value);
				m_gotoSprite.gameObject.SetActive(value);
				m_unopenLabel.gameObject.SetActive(!value);

				_isOpen = value;

				stateSprite.spriteName = UIUtil.GetStatusSpriteName (value ? StatusType.Enable : StatusType.Disable);
			}
		}

		public string atlasName {
			set { m_iconSprite.atlas = UIMgr.instance.GetAtlas(value); }
		}

		public string iconName {
			set { m_iconSprite.spriteName = value; }
		}

		public string title {
			set { m_itemNameLabel.text = value; }
		}

		public string content {
			set { m_itemContentLabel.text = value; }
		}

		private Action _clickAction;
		public Action clickAction {
			get {
				return _clickAction;
			}
			set {
				_clickAction = value;
			}
		}

		private KeyValuePair<UInt32, UInt32> _produce;

		public void SetData(KeyValuePair<UInt32, UInt32> produce)
		{
			_produce = produce;

			FunctionData fd = FunctionData.GetFunctionData(_produce.Key);
			atlasName = fd.iconAtlas;
			iconName = fd.iconName;
			// A local that shadows the isOpen property; each check below ANDs into it, and the
			// property is set from it only at the end.
			bool isOpen = true;
			
			title = Language.GetLanguageById(fd.descriptionTitleWordsId);

			UInt32 vipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
			UInt32 playerLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Level);

			// Both requirements must be met: with VIP 3 against a required 5, the row is closed
			// whatever the player level.
			isOpen &= (vipLevel >= fd.vipLevel) && (playerLevel >= fd.playerLevel);
			
			switch (_produce.Key)
			{
			case (UInt32)FunctionType.RuneFuse://符文
			case (UInt32)FunctionType.RuneAflame://符文祭炼
			case (UInt32)FunctionType.RuneEngrave://符文铭文
			case (UInt32)FunctionType.RuneExchange://符文铭文兑换
			case (UInt32)FunctionType.RuneReplace://符文替换
			case (UInt32)FunctionType.RuneCrack:
			case (UInt32)FunctionType.RuneExcute:
			case (UInt32)FunctionType.RuneCollect:
			case (UInt32)FunctionType.RuneTag:
			case (UInt32)FunctionType.RuneCast:
			case (UInt32)FunctionType.RuneCarve:
				
				// A value of 0 means no map is attached, so a fixed text is chosen per rune
				// function and no map check is made.
				if(_produce.Value == 0 )
				{
					switch (_produce.Key) {
						case (UInt32)FunctionType.RuneFuse://符文
							content = Language.GetLanguageById(136000013);
							break;
						case (UInt32)FunctionType.RuneTag:
							content = Language.GetLanguageById(136000030);
							break;
						case (UInt32)FunctionType.RuneCast:
							content = Language.GetLanguageById(136000029);
							break;
						case (UInt32)FunctionType.RuneAflame://符文祭炼
						case (UInt32)FunctionType.RuneEngrave://符文铭文
						case (UInt32)FunctionType.RuneExchange://符文铭文兑换
						case (UInt32)FunctionType.RuneReplace://符文替换
						case (UInt32)FunctionType.RuneCrack:
						case (UInt32)FunctionType.RuneExcute:
						case (UInt32)FunctionType.RuneCollect:
							content = Language.GetLanguageById(136000012);
							break;
						case (UInt32)FunctionType.RuneCarve:
							content = Language.GetLanguageById(136000011);
							break;
					}	
				}else {
					// Any other value is used as a map id, and the row also stays closed until
					// that map is unlocked.
					MapInfo map = MapProxy.instance.GetMapInfo(_produce.Value);
					
					isOpen &= MapUtil.IsMapUnclocked(map);
					
					ChapterInfo chapter = MapProxy.instance.GetChapterInfo(map.data.chapterID);
					
					// The config text is formatted with the chapter id and the map's localized
					// name.
					content = Language.GetLanguageById(fd.descriptionContentWordsId, chapter.data.chapterID, Language.GetLanguageById(map.data.nameWordsID));
				}
				break;
			default:
				content = Language.GetLanguageById(fd.descriptionContentWordsId);
				break;
			}			
			
			// Setting the property last applies the combined level and map result to the visible
			// controls.
			this.isOpen = isOpen;
		}

		public void PlayEasyInEffect(Vector2 startPos, Vector2 endPos, Vector2 offset, float length)
		{
			// The second timing argument is length minus 0.05; with length 0.3 the call gets 0.25
			// and 0.3.
			AnimationUtil.PlayEasyInAnimation(anim, startPos, endPos, offset, length - 0.05f, length);
		}

		public void ClickGotoBtn()
		{
			// Only closed rows go through this check. A closed rune row whose function is open,
			// but whose map is still locked, shows an error and stops here.
			if (!isOpen) {
				switch (_produce.Key) {
					case (UInt32)FunctionType.RuneCarve:
					case (UInt32)FunctionType.RuneTag:
					case (UInt32)FunctionType.RuneCast:
					case (UInt32)FunctionType.RuneFuse://符文
					case (UInt32)FunctionType.RuneAflame://符文祭炼
					case (UInt32)FunctionType.RuneEngrave://符文铭文
					case (UInt32)FunctionType.RuneExchange://符文铭文兑换
					case (UInt32)FunctionType.RuneReplace://符文替换
					case (UInt32)FunctionType.RuneCrack:
					case (UInt32)FunctionType.RuneExcute:
					case (UInt32)FunctionType.RuneCollect:

						if(GameProxy.instance.FunctionIsOpen((FunctionType)(int)_produce.Key)) {
							MapInfo map = MapProxy.instance.GetMapInfo(_produce.Value);
							if (!MapUtil.IsMapUnclocked(map)) {
								Alert.FlyWordErr(Language.GetLanguageById(136000016));
								return;
							}
						}

						break;
					default:
						break;
				}
			}
			// Closed rows that did not return above still reach this call.
			GameProxy.instance.OpenFunctionWindow((FunctionType)(int)_produce.Key, _produce.Value);
			if (clickAction != null) {
				clickAction();
			}
		}
	}
}
