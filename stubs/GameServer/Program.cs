// Stand-in login and game server on 127.0.0.1: `dotnet run --project stubs/GameServer` (settings in settings.json).
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
			Settings settings = Settings.Load(path);
			LoginServer login = new LoginServer(settings);
			LobbyServer lobby = new LobbyServer(settings);
			List<Thread> listeners = new List<Thread>();
			listeners.Add(Listen("login", settings.loginPort, login.handlers));
			HashSet<int> gamePorts = new HashSet<int>();
			foreach (ServerEntry server in settings.servers)
				if (gamePorts.Add(server.gamePort))
					listeners.Add(Listen("game", server.gamePort, lobby.handlers));
			foreach (Thread listener in listeners)
				listener.Join();
		}

		private static Thread Listen(string name, int port, IDictionary<uint, Action<Connection, byte[]>> handlers)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("[{0}] listening on 127.0.0.1:{1}", name, port);
			Thread thread = new Thread(() =>
			{
				while (true)
				{
					Connection conn = new Connection(listener.AcceptTcpClient(), name);
					Thread client = new Thread(() => conn.Run(handlers));
					client.IsBackground = true;
					client.Start();
				}
			});
			thread.Start();
			return thread;
		}
	}
}
