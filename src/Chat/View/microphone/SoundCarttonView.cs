/*
 * Animates a row of sprites while a voice message records. PlayCartton hides sprites 1 and 2 and
 * starts a coroutine that reveals them in turn and then hides them again. StopCartton ends the
 * coroutine and shows every sprite, as Awake does.
 */
using GameBase.Language;
using Zenlavio.Chat.Controller;
using Zenlavio.Chat.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Chat.View.microphone
{
	public class SoundCarttonView : MonoBehaviour
	{
		public List<UISprite> spriteList;


		void Awake()
		{
			InitUI();
		}
		public void PlayCartton()
		{
			DefultStatus();
			// Started by name so StopCartton can stop it by the same name.
			StartCoroutine ("StartPlay");
		}

		IEnumerator StartPlay()
		{
			while (true) {
				// Each pass shows sprite 1 after 0.2 seconds and sprite 2 after 0.6 seconds, then
				// hides both at 1.2 seconds. The list needs at least three entries.
				int i = 1;
				yield return new WaitForSeconds (0.2f);
				spriteList [i].gameObject.SetActive (true);
				i++;
				yield return new WaitForSeconds (0.4f);
				spriteList [i].gameObject.SetActive (true);
				i++;
				yield return new WaitForSeconds (0.6f);
				DefultStatus ();
			}
		} 

		void DefultStatus()
		{
			spriteList[1].gameObject.SetActive (false);
			spriteList[2].gameObject.SetActive (false);
		}

		void InitUI()
		{
			for (int i = 0, imax = spriteList.Count; i < imax; i++) {
				spriteList [i].gameObject.SetActive (true);
			}
		}

		public void StopCartton()
		{
			StopCoroutine ("StartPlay");
			InitUI ();
		}
	}
}
