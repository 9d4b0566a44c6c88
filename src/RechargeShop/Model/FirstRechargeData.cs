/*
 * One row of the first-recharge config table, loaded on first use by CSVUtil into a static
 * dictionary keyed by the id column. The four reward columns are parsed into lists through
 * write-only properties. GetRewardsByPayCount maps pay counts 1 to 4 onto those lists.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace RechargeShop.Model
{
	public class FirstRechargeData
	{
		/// <summary>
		/// Null until first access; Clear drops it so the next call reloads the table.
		/// </summary>
		private static Dictionary<uint, FirstRechargeData> _firstRechargeDataDic;

		[CSVElement("id")]
		public uint id;
		public Dictionary<uint, List<GameResData>> RewardsDic;
		public List<GameResData> racharge_1;
		public List<GameResData> racharge_2;
		public List<GameResData> racharge_3;
		public List<GameResData> racharge_4;
		[CSVElement("comboskill")]
		public uint comboskill;

		public static Dictionary<uint, FirstRechargeData> GetFirstRechargeDataDic()
		{
			if(_firstRechargeDataDic == null)
			{
				_firstRechargeDataDic = CSVUtil.Parse<uint, FirstRechargeData>("config/firstrecharge", "id");
			}
			return _firstRechargeDataDic;
		}

		public static FirstRechargeData GetFirstRechargeByInfluence(uint influenceId)
		{
			GetFirstRechargeDataDic();
			// The influence id is looked up as the row id; an unknown id returns null.
			if (_firstRechargeDataDic.ContainsKey( influenceId) ) 
			{
				return _firstRechargeDataDic [influenceId];
			}
			return null;
		}

		public static void Clear()
		{
			_firstRechargeDataDic = null;
		}

		[CSVElement("racharge_1")]
		public string Racharge_1
		{
			set
			{
				// Each setter replaces its list with a new one built from the parsed column text.
				this.racharge_1 = new List<GameResData>(CSVUtil.ParseGameResData(value));
			}
		}

		[CSVElement("racharge_2")]
		public string Racharge_2
		{
			set
			{
				this.racharge_2 = new List<GameResData>(CSVUtil.ParseGameResData(value));
			}
		}

		[CSVElement("racharge_3")]
		public string Racharge_3
		{
			set
			{
				this.racharge_3 = new List<GameResData>(CSVUtil.ParseGameResData(value));
			}
		}

		[CSVElement("racharge_4")]
		public string Racharge_4
		{
			set
			{
				this.racharge_4 = new List<GameResData>(CSVUtil.ParseGameResData(value));
			}
		}

		public List<GameResData> GetRewardsByPayCount(uint payCount)
		{
			// The dictionary is built once and keeps the list objects current at that moment. Pay
			// count 3 returns racharge_3; 0 or 5 returns null.
			SetRewards();
			if (RewardsDic.ContainsKey(payCount)) 
			{
				return RewardsDic[payCount];
			}
			return null;
		}

		private void SetRewards()
		{
			if(RewardsDic == null)
			{
				RewardsDic = new Dictionary<uint, List<GameResData>>();
				RewardsDic.Add(1, racharge_1);
				RewardsDic.Add(2, racharge_2);
				RewardsDic.Add(3, racharge_3);
				RewardsDic.Add(4, racharge_4);
			}
		}
	}
}
