// One client of the stand-in server: reads packets with the game's framing and hands each to the handler of its id.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using GameBase.Protocol;

namespace GameServer
{
	public class Connection
	{
		private readonly TcpClient _client;
		private readonly NetworkStream _stream;
		private readonly string _name;
		private readonly object _sendLock = new object();

		// The account named by the platform login, and its id.
		public string account;
		public uint accountId;
		// The game server's character of this link, from the auth request on; closed once the link ends.
		public PlayerState player;
		public volatile bool closed;
		// The guild whose news list the game of this link asked for (0 none): new items reach it as they come.
		public uint newsGuild;
		// Called on the link's thread as it ends.
		public Action<Connection> left;

		public Connection(TcpClient client, string name)
		{
			_client = client;
			_stream = client.GetStream();
			_name = name;
		}

		public void Send(uint id, byte[] body)
		{
			byte[] packet = ProtocolPacket.Pack(id, body);
			lock (_sendLock)
				_stream.Write(packet, 0, packet.Length);
		}

		public void Run(IDictionary<uint, Action<Connection, byte[]>> handlers)
		{
			Console.WriteLine("[{0}] {1} connected", _name, _client.Client.RemoteEndPoint);
			try
			{
				uint id;
				byte[] body;
				while (ProtocolPacket.Read(_stream, out id, out body))
				{
					Action<Connection, byte[]> handler;
					if (handlers.TryGetValue(id, out handler))
						handler(this, body);
					else
						Console.WriteLine("[{0}] no handler for {1}", _name, id);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[{0}] {1}", _name, e.Message);
			}
			closed = true;
			if (left != null)
				left(this);
			_client.Close();
			Console.WriteLine("[{0}] closed", _name);
		}
	}
}
