// One account's character as the stand-in server keeps it: state/<charId>.json beside the program, written once the character is created.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenlavio.Protocol;

namespace GameServer
{
	public class HeroState
	{
		public uint templateId;
		public uint level = 1;
		public uint exp;
		public uint star = 1;
		public uint wings;
	}

	// A campaign stage: best stars, tries today, resets bought today.
	public class StageState
	{
		public uint stars;
		public uint times;
		public uint resets;
	}

	public class PlayerState
	{
		private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Converters = { new JsonStringEnumConverter() } };
		private static readonly object SaveLock = new object();
		private static readonly string Dir = Path.Combine(AppContext.BaseDirectory, "state");

		public ulong charId;
		public string name = "";
		// Zenlavio.Game.EGender: 0 while the account has no character.
		public uint gender;
		// The avatar: a hero id.
		public uint photo;
		public uint level = 1;
		public uint exp;
		public uint vipLevel;
		public uint vipExp;
		// The new-hand step the client last reported.
		public uint progress;
		public uint position = 1;
		public uint createTime;
		public uint worldChatTimes;
		public uint renameTimes;
		// The last sign-in day (yyyyMMdd) and the month's sign-ins (EsignInType each).
		public string signDate = "";
		public List<uint> signDays = new List<uint>();
		public Dictionary<CoinType, uint> coins = new Dictionary<CoinType, uint>();
		public List<HeroState> heroes = new List<HeroState>();
		public List<uint> formation = new List<uint>();
		// Hero awakenings done (config/heroawake ids).
		public List<uint> awakened = new List<uint>();
		// Bag items: item id -> count.
		public Dictionary<uint, uint> items = new Dictionary<uint, uint>();
		// Players who asked to be friends.
		public List<ulong> friendApplies = new List<ulong>();
		// The uncharted chapter being run (0: none).
		public uint secretHole;
		// Campaign stages played, by map id; the stage being fought (0: none) and the rewards it was promised.
		public Dictionary<uint, StageState> stages = new Dictionary<uint, StageState>();
		public uint stageFighting;
		public string stageReward = "";
		public uint stageExp;

		[JsonIgnore]
		public bool HasCharacter
		{
			get { return gender != 0; }
		}

		private static string PathOf(ulong charId)
		{
			return Path.Combine(Dir, charId + ".json");
		}

		// The saved character, or a fresh account without one.
		public static PlayerState Load(ulong charId, NewCharacter start)
		{
			string path = PathOf(charId);
			if (File.Exists(path))
				return JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(path), Json);
			PlayerState s = new PlayerState();
			s.charId = charId;
			s.level = start.level;
			s.worldChatTimes = start.worldChatTimes;
			s.coins = new Dictionary<CoinType, uint>(start.coins);
			s.items = new Dictionary<uint, uint>(start.items);
			return s;
		}

		public static bool NameTaken(string name)
		{
			if (!Directory.Exists(Dir))
				return false;
			foreach (string file in Directory.GetFiles(Dir, "*.json"))
				if (JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(file), Json).name == name)
					return true;
			return false;
		}

		public void Save()
		{
			if (!HasCharacter)
				return;
			lock (SaveLock)
			{
				Directory.CreateDirectory(Dir);
				File.WriteAllText(PathOf(charId), JsonSerializer.Serialize(this, Json));
			}
		}
	}
}
