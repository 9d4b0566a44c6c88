/*
 * Loads NPC rows from the "config/npc" CSV on first use, keyed by NpcID, and caches them in a
 * static dictionary until Clear drops the cache. Position and Y rotation are assembled from
 * separate string columns through setter-only properties, and the Words column becomes an array
 * from which GetRandomWordsId picks one entry.
 */
using GameBase.Language;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Home.Model
{
	public class NpcData
	{
		private static Dictionary<uint, NpcData> _npcDataDic = null;

		[CSVElement("NpcID", null)]
		public uint id;

		[CSVElement("NpcName", null)]
		public uint npcNameWordsId;

		public Vector3 position;

		public Vector3 rotation;

		[CSVElement("NpcModel", null)]
		public string model;

		[CSVElement("WeaponMod", null)]
		public string weaponModel;

        [CSVElement("ModelHeight", null)]
        public float modelHeight;

        [CSVElement("ModelRadius", null)]
        public float modelRadius;

        [CSVElement("OpenPanel", null)]
        public byte openPanel;

        private uint[] randomWordsIdArr = null;

        /// <summary>
        /// float.Parse throws on a malformed cell, so one bad coordinate stops the whole parse.
        /// </summary>
        [CSVElement("NpcPosX", null)]
		public string posX
		{
			set
			{
				this.position.x = float.Parse(value);
			}
		}

		[CSVElement("NpcPosY", null)]
		public string posY
		{
			set
			{
				this.position.y = float.Parse(value);
			}
		}

		[CSVElement("NpcPosZ", null)]
		public string posZ
		{
			set
			{
				this.position.z = float.Parse(value);
			}
		}

		[CSVElement("NpcRotY", null)]
		public string rotY
		{
			set
			{
				this.rotation.y = float.Parse(value);
			}
		}

		public static Dictionary<uint, NpcData> GetNpcDataDic()
		{
			if (NpcData._npcDataDic == null)
			{
				NpcData._npcDataDic = CSVUtil.Parse<uint, NpcData>("config/npc", "NpcID");
			}
			return NpcData._npcDataDic;
		}

		/// <summary>
		/// Loads the cache if needed and returns null for an unknown id.
		/// </summary>
		public static NpcData GetNpcData(uint npcId)
		{
			NpcData.GetNpcDataDic();
			if (NpcData._npcDataDic.ContainsKey(npcId))
			{
				return NpcData._npcDataDic[npcId];
			}
			return null;
		}

		/// <summary>
		/// Returns 0 when the row had no words, otherwise a uniformly random entry.
		/// </summary>
		public uint GetRandomWordsId()
		{
			if (this.randomWordsIdArr == null || this.randomWordsIdArr.Length == 0)
			{
				return 0u;
			}
			return this.randomWordsIdArr[UnityEngine.Random.Range(0, this.randomWordsIdArr.Length)];
		}

		[CSVElement("Words", null)]
		public string WordsString
		{
			set
			{
				this.randomWordsIdArr = CSVUtil.GetArrayByString(value);
			}
		}

		/// <summary>
		/// The next GetNpcDataDic call parses the CSV again.
		/// </summary>
		public static void Clear()
		{
			NpcData._npcDataDic = null;
		}
	}
}
