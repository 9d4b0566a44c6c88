// The stand-in server's settings, read from settings.json beside the program.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenlavio.Protocol;

namespace GameServer
{
	public class ServerEntry
	{
		public ushort id;
		public string name;
		public int gamePort;
		// Zenlavio.Startup.EServerStatus: 0 normal, 1 latest, 2 hot, 3 maintain.
		public byte status;
		public bool canLogin = true;
	}

	// What a new account starts with. heroIds: the male and female starting heroes, as config/global CreatPlayerID.
	public class NewCharacter
	{
		public List<uint> heroIds = new List<uint>();
		public uint level = 1;
		public uint exp;
		public uint worldChatTimes;
		public Dictionary<CoinType, uint> coins = new Dictionary<CoinType, uint>();
		// Bag items: item id (config/item) -> count.
		public Dictionary<uint, uint> items = new Dictionary<uint, uint>();
		// Equipment: config/equipnew ids, one piece each.
		public List<uint> equips = new List<uint>();
	}

	// Activity area: a continue-charge first recharge (the Taiwan kind) that the server offers each player: its name, the top-up
	// sums of its tiers and the seconds it runs; each faction's rewards and combo skill are config/firstrecharge's rows.
	public class ContinueCharge
	{
		public string name = "";
		public List<uint> chargeValues = new List<uint>();
		public uint seconds;
	}

	public class Settings
	{
		public int loginPort = 9100;
		public ushort lastServerId;
		public string note = "";
		public string resBasePath = "";
		public string resVer = "";
		public List<ServerEntry> servers = new List<ServerEntry>();
		public NewCharacter newCharacter = new NewCharacter();
		// Activity area: none offered unless the settings name one.
		public ContinueCharge continueCharge;
		// Activity area: the eat event's meal windows (begin and end, hhmm on the server's clock); the event runs with two or more.
		public List<uint[]> mealTimes = new List<uint[]>();

		public static Settings Load(string path)
		{
			return JsonSerializer.Deserialize<Settings>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } });
		}
	}
}
