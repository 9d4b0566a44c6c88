/*
 * Holds one face entry in the chat face picker, showing a "chat" atlas sprite and keeping its
 * name.
 */
using UnityEngine;
using Zenlavio.UI;

namespace Zenlavio.Chat.View.face
{
	public class ChatFaceTempletView : MonoBehaviour
	{
		public UISprite spriteFace;
		public string faceName;


		public void SetData(UISpriteData uISpriteData)
		{
			faceName = uISpriteData.name;
			spriteFace.atlas = UIMgr.instance.GetAtlas ("chat");
			spriteFace.spriteName = uISpriteData.name;
		}

	}
}
