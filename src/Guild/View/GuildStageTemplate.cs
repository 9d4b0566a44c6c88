/*
 * Displays one stage entry: its name and icon come from a MapData row, plus a cleared mark the
 * owner can toggle. SetData must run before MapID is read.
 */
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Map.Model;
using Zenlavio.Util;
using GameBase.Language;

namespace Zenlavio.Guild.View
{
	public class GuildStageTemplate: MonoBehaviour
	{
		public UILabel stageNameLabel;
		public UISprite stageIconSprite;
		public GameObject clearedMark;


		private MapData _data;
		public uint MapID
		{
			get { return _data.mapID;}
		}

		public  MapData GetMapData {
			get {
				return _data;
			}
		}

		public void SetData(MapData data)
		{
			_data = data;

			var atlasName = _data.mapMarkAtlas;
			// Only non-"Main" atlases replace the sprite's atlas, so "Main" icons keep the atlas
			// already set on the sprite.
			if (!atlasName.Equals("Main")) {
				stageIconSprite.atlas = UIMgr.instance.GetAtlas(atlasName);
			}
			// Depth is derived from the atlas name, with 10 as the base.
			stageIconSprite.depth = UIUtil.ArrangeIconDepthByAtlas(atlasName, 10);
			stageIconSprite.spriteName = _data.mapIcon;
		
			stageNameLabel.text = Language.GetLanguageById(_data.nameWordsID);
		}

		internal void ShowClearMark (bool show)
		{
			clearedMark.SetActive(show);
		}
	}
}
