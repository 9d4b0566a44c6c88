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
		// The break level.
		public uint force;
		// The fashion worn (config/fashion id; 0: none).
		public uint fashion;
		// The deification level.
		public uint deification;
		// The talents by slot (config/equip ids), from config/hero Equip when the hero is first sent.
		public List<uint> talents = new List<uint>();
	}

	// A piece of equipment: its instance id, config/equipnew id, levels and the hero wearing it (0: none).
	public class EquipState
	{
		public ulong id;
		public uint templateId;
		public uint streng;
		public uint refine;
		public uint hero;
		// (heroes area) the awakening level (config/equipstar Equipstar).
		public uint star;
	}

	// A campaign stage: best stars, tries today, resets bought today, battles lost.
	public class StageState
	{
		public uint stars;
		public uint times;
		public uint resets;
		public uint fails;
	}

	// A letter of the mailbox: when it came, the copper it carries (0: none) and whether it was read.
	public class MailState
	{
		public ulong id;
		public string subject = "";
		public string text = "";
		public uint copper;
		public uint time;
		public bool read;
		// The diamonds it carries (0: none).
		public uint diamonds;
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
		public uint photoTimes;
		// The last sign-in day (yyyyMMdd) and the month's sign-ins (EsignInType each).
		public string signDate = "";
		public List<uint> signDays = new List<uint>();
		// The main screen's function rewards taken (function ids), and the day's score chests taken (their scores).
		public List<uint> functionRewards = new List<uint>();
		public string scoreChestDate = "";
		public List<uint> scoreChests = new List<uint>();
		// The day's shop refreshes (yyyyMMdd) by refresh kind (config/shop RefershType).
		public string shopRefreshDate = "";
		public Dictionary<uint, uint> shopRefreshes = new Dictionary<uint, uint>();
		// Quests (config/task ids): what each has counted, and those handed in; the daily ones' day (yyyyMMdd).
		public Dictionary<uint, uint> questCounts = new Dictionary<uint, uint>();
		public List<uint> questsHandedIn = new List<uint>();
		public string questDate = "";
		// The seven-day awards claimed and half-price goods bought (config/sevenday ids).
		public List<uint> sevenTaken = new List<uint>();
		// The times done of each kind that quests count (ETaskTarget), all days: the seven-day awards count them.
		public Dictionary<uint, uint> targetsDone = new Dictionary<uint, uint>();
		// The activity tiers taken ("activity id:tier").
		public List<string> activityTaken = new List<string>();
		// Activity area: the days (yyyyMMdd) the character logged in on.
		public List<string> loginDays = new List<string>();
		// The diamond shop's goods bought (goods id -> count), the potion's on chargeDate (yyyyMMdd).
		public string chargeDate = "";
		public Dictionary<uint, uint> chargeBought = new Dictionary<uint, uint>();
		// (activity area: the coins count the diamonds spent into diamondsSpent)
		public Coins coins { get { return _coins; } set { _coins = value; _coins.owner = this; } }
		private Coins _coins = new Coins();
		public List<HeroState> heroes = new List<HeroState>();
		public List<uint> formation = new List<uint>();
		// The support heroes of the campaign and arena line-ups, by line-up kind.
		public Dictionary<ChangeFormationType, List<uint>> assistFormations = new Dictionary<ChangeFormationType, List<uint>>();
		// Hero awakenings done (config/heroawake ids).
		public List<uint> awakened = new List<uint>();
		// Bag items: item id -> count.
		public Dictionary<uint, uint> items = new Dictionary<uint, uint>();
		// Equipment (the new system).
		public List<EquipState> equips = new List<EquipState>();
		// Players who asked to be friends.
		public List<ulong> friendApplies = new List<ulong>();
		public List<ulong> friends = new List<ulong>();
		public List<ulong> blackList = new List<ulong>();
		// Friends given energy, friends whose gift waits to be collected, and gifts collected.
		public List<ulong> energyGiven = new List<ulong>();
		public List<ulong> energyWaiting = new List<ulong>();
		public List<ulong> energyTaken = new List<ulong>();
		// The arena: the place (0 before the first visit), the best one, the defence line-up, the day's challenges, cooldown resets and purchases.
		public uint arenaRank;
		public uint arenaBest;
		public List<uint> arenaDefence = new List<uint>();
		public uint arenaTimes;
		public uint arenaCdResets;
		public uint arenaBuys;
		// The cross-server war: the faction (ECountryType, 0 before the choice), the score, the day's challenges and refreshes, and the
		// opponents beaten since the last refresh.
		public uint warCountry;
		public uint warScore;
		public uint warTimes;
		public uint warRefreshes;
		public List<ulong> warBeaten = new List<ulong>();
		// The honour won in the cross-server team war, and its fights rewarded (team war); its fights won, all days (its title).
		public uint teamHonor;
		public uint teamRewards;
		public uint teamWins;
		// God weapon levels: weapon id -> level.
		public Dictionary<uint, uint> godWeapons = new Dictionary<uint, uint>();
		// The uncharted chapter being run (0: none).
		public uint secretHole;
		// Crusade stages cleared since the last reset, and the most ever cleared.
		public uint crusade;
		public uint crusadeMax;
		// The uncharted chapter's floors cleared, its stars, and the difficulty of the attack begun (0: none).
		public uint holeFloor;
		public uint holeStars;
		public uint holeChoose;
		// Uncharted: the chests opened since the last floor won, and the floors a run cleared all with three stars.
		public uint holeBoxes;
		public uint holeBest;
		// Uncharted: the most stars a run has had, the history that the main view shows and the star ranking ranks.
		public uint holeStarsBest;
		// Uncharted: the most stars each floor of the chapter has had, its record.
		public List<uint> holeRecord = new List<uint>();
		// Uncharted: the buffs bought in the run, those offered after its last group of three floors, the stars spent on them,
		// and the chapter whose sale goods are offered (0: none).
		public List<uint> holeBuffs = new List<uint>();
		public List<uint> holeBuffOffer = new List<uint>();
		public uint holeStarsSpent;
		public uint holeGoods;
		// The world boss's damage and exploits of the day.
		public uint bossHarm;
		public uint bossExploits;
		// The world boss found: its level (0: none found yet), the health it has left (0: beaten) and whether it was shared.
		public uint bossLevel;
		public uint bossHealth;
		public bool bossShared;
		// Dragon hunt: the chapter's squares passed and the event waiting on the square (config/xunlongevent, 0: none).
		public uint tombRate;
		public uint tombEvent;
		// The treasure raid begun: its treasure (config/treasure), fragment, and raid kind (0 one, 1 five); 0: none.
		public uint robTreasure;
		public uint robItem;
		public uint robOpt;
		// The robot raided (config/playerrobot).
		public uint robFoe;
		// The box after a single raid, not yet opened.
		public bool robBox;
		// When the truce that the truce flags give ends (0: none).
		public uint avoidTime;
		// The day (yyyyMMdd) of the day's counts: the times used and bought per price type (config/refresh), the stages' tries and
		// resets, the arena's challenges, cooldown resets and purchases, the cross-server war's challenges and refreshes and the team
		// war's rewarded fights; a state read on a later day has them at 0.
		public string countsDate = DateTime.Now.ToString("yyyyMMdd");
		public Dictionary<eRefershType, uint> used = new Dictionary<eRefershType, uint>();
		public Dictionary<eRefershType, uint> bought = new Dictionary<eRefershType, uint>();
		// Campaign stages played, by map id; the stage being fought (0: none) and the rewards it was promised.
		public Dictionary<uint, StageState> stages = new Dictionary<uint, StageState>();
		public uint stageFighting;
		public string stageReward = "";
		// The elite stages won on eliteDate (yyyyMMdd).
		public string eliteDate = "";
		public uint eliteTimes;
		// Star chests claimed: "chapter copyType box".
		public List<string> chests = new List<string>();
		// Power area: the main line-up's power (sent as the team power) and all the heroes' power.
		public uint power;
		public uint allPower;
		// Activity area: the diamonds the player has spent, which the spending gift counts.
		public uint diamondsSpent;
		// When stamina and energy last recovered a point (or were last seen full), by coin.
		public Dictionary<CoinType, uint> recovered = new Dictionary<CoinType, uint>();
		// The mailbox; null until the new character's letters are given.
		public List<MailState> mails;
		// The online-time gifts' day (yyyyMMdd), the seconds online that day before this login, and the gifts taken that day.
		public string onlineDate = "";
		public uint onlineSeconds;
		public List<uint> onlineGot = new List<uint>();
		// When its last link ended, which its friends read while it is offline.
		public uint logoutTime;
		// The guild contribution given on devoteDate (yyyyMMdd).
		public string devoteDate = "";
		public uint devoteToday;
		// Function guides: the first weapon gained and the first rebel army (world boss) met, each told to the client once.
		public bool firstWeapon;
		public bool rebelArmyMet;

		public PlayerState()
		{
			_coins.owner = this;
		}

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
				return JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(path), Json).Day();
			PlayerState s = new PlayerState();
			s.charId = charId;
			// the account's time, from its first login on, which the character keeps (the seven-day event counts from it)
			s.createTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			s.level = start.level;
			s.exp = start.exp;
			foreach (KeyValuePair<uint, uint> st in start.stages)
				s.stages[st.Key] = new StageState { stars = st.Value, times = 1 };
			s.worldChatTimes = start.worldChatTimes;
			s.coins = new Coins(start.coins);
			s.items = new Dictionary<uint, uint>(start.items);
			foreach (uint e in start.equips)
				s.equips.Add(new EquipState { id = (ulong)s.equips.Count + 1, templateId = e });
			return s;
		}

		// Every saved character of the server.
		public static List<PlayerState> All()
		{
			List<PlayerState> all = new List<PlayerState>();
			if (Directory.Exists(Dir))
				foreach (string file in Directory.GetFiles(Dir, "*.json"))
					all.Add(JsonSerializer.Deserialize<PlayerState>(File.ReadAllText(file), Json));
			return all;
		}

		// The day's counts start again on a new day.
		private PlayerState Day()
		{
			if (countsDate == DateTime.Now.ToString("yyyyMMdd"))
				return this;
			countsDate = DateTime.Now.ToString("yyyyMMdd");
			used.Clear();
			bought.Clear();
			foreach (StageState stage in stages.Values)
				stage.times = stage.resets = 0;
			arenaTimes = arenaCdResets = arenaBuys = warTimes = warRefreshes = teamRewards = 0;
			return this;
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
				// Written beside and moved in whole: a link's last save (as it ends, HomeJobs.cs) may meet the server's stop.
				File.WriteAllText(PathOf(charId) + ".tmp", JsonSerializer.Serialize(this, Json));
				File.Move(PathOf(charId) + ".tmp", PathOf(charId), true);
			}
		}
	}

	// Activity area: the player's coins; a charge of diamonds (their count set lower) adds to the owner's diamondsSpent.
	public class Coins : Dictionary<CoinType, uint>
	{
		internal PlayerState owner;

		public Coins()
		{
		}

		public Coins(IDictionary<CoinType, uint> coins) : base(coins)
		{
		}

		public new uint this[CoinType coin]
		{
			get { return base[coin]; }
			set
			{
				uint had;
				if (coin == CoinType.CoinType_Diamonds && owner != null && TryGetValue(coin, out had) && value < had)
					owner.diamondsSpent += had - value;
				base[coin] = value;
			}
		}
	}
}
