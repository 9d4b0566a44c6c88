// Login part of the stand-in server: the platform login, the server list from the settings, the server choice.
using System;
using System.Collections.Generic;
using GameBase.Protocol;
using Zenlavio.Startup;

namespace GameServer
{
	public class LoginServer
	{
		private readonly Settings _settings;
		public readonly Dictionary<uint, Action<Connection, byte[]>> handlers = new Dictionary<uint, Action<Connection, byte[]>>();

		public LoginServer(Settings settings)
		{
			_settings = settings;
			handlers[(uint)EProtocolId.PLATFORM_LOGIN_REQ] = PlatformLogin;
			handlers[(uint)EProtocolId.SERVER_LIST_REQ] = ServerList;
			handlers[(uint)EProtocolId.SERVER_CHOOSE_REQ] = ServerChoose;
		}

		private static void Reply(Connection conn, EProtocolId id, MBinaryWriter body)
		{
			conn.Send((uint)id, body.ToArray());
			body.Close();
		}

		// uid (the device), platform token (the signed-in user), platform id, device name and version, two udids.
		private void PlatformLogin(Connection conn, byte[] body)
		{
			MBinaryReader req = new MBinaryReader(body);
			string uid = req.ReadStringC();
			string token = req.ReadStringC();
			ushort platformId = req.ReadUInt16();
			conn.account = string.IsNullOrEmpty(token) ? uid : token;
			conn.accountId = AccountId(conn.account);
			Console.WriteLine("[login] {0} platform {1} -> account {2}", conn.account, platformId, conn.accountId);
			MBinaryWriter ret = new MBinaryWriter();
			ret.Write((byte)0);
			Reply(conn, EProtocolId.LOGIN_RET, ret);
		}

		private void ServerList(Connection conn, byte[] body)
		{
			MBinaryWriter ret = new MBinaryWriter();
			ret.Write((byte)_settings.servers.Count);
			foreach (ServerEntry server in _settings.servers)
			{
				ret.Write(server.id);
				ret.WriteStringC(server.name);
				ret.Write(server.canLogin);
				ret.Write(server.status);
			}
			ret.WriteStringC(_settings.note);
			ret.Write(_settings.lastServerId);
			Reply(conn, EProtocolId.SERVER_LIST_RET, ret);
		}

		// Result 0 with the game server's address; 4 for an unknown server, 5 for one under maintenance.
		private void ServerChoose(Connection conn, byte[] body)
		{
			ushort serverId = new MBinaryReader(body).ReadUInt16();
			ServerEntry server = _settings.servers.Find(s => s.id == serverId);
			MBinaryWriter ret = new MBinaryWriter();
			if (server == null)
				ret.Write((byte)4);
			else if (server.status == (byte)EServerStatus.Maintain)
				ret.Write((byte)5);
			else
			{
				ret.Write((byte)0);
				ret.WriteStringC("127.0.0.1");
				ret.Write(server.gamePort);
				ret.Write(conn.accountId);
				ret.WriteStringC(_settings.resBasePath);
				ret.WriteStringC(_settings.resVer);
			}
			Reply(conn, EProtocolId.SERVER_CHOOSE_RET, ret);
		}

		// A stable id for an account name (FNV-1a), positive as an int since the client keeps it in one.
		private static uint AccountId(string account)
		{
			uint hash = 2166136261;
			foreach (char c in account)
				hash = (hash ^ c) * 16777619;
			return (hash & 0x7FFFFFFF) | 1;
		}
	}
}
