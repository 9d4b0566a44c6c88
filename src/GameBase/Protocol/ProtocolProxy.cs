using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;
using UnityEngine;
using Observers;

namespace GameBase.Protocol
{
    /// <summary>
    /// The one TCP link, to the login server (IsLoginServer) or to the game server. Packets are read and decoded on the
    /// socket's thread and published on Observers.Facade in Update, on the main thread: a login reply under its class
    /// name (ProtocolEnum), a game message under its id in decimal. Creates itself on first use and lives across scenes.
    /// </summary>
    public class ProtocolProxy : MonoBehaviour
    {
        private static ProtocolProxy _instance;

        public static ProtocolProxy Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("ProtocolProxy");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<ProtocolProxy>();
                }
                return _instance;
            }
        }

        public Action<bool> connectedHandler;

        private TcpClient _client;
        private NetworkStream _stream;
        private string _host;
        private int _port;
        // Counts links: work queued by an older link's thread is dropped.
        private int _link;
        private readonly Queue<KeyValuePair<int, Action>> _mainThreadQueue = new Queue<KeyValuePair<int, Action>>();

        public bool IsLoginServer { get; set; }

        /// <summary>
        /// True from an unasked loss of the game server until ReConnLoginSucc: the link is remade to the same server.
        /// </summary>
        public bool IsReConnect { get; private set; }

        public ENetStatus NetStatus { get; set; }

        public bool Connected
        {
            get { return _stream != null; }
        }

        private void Awake()
        {
            _instance = this;
        }

        public void Connect(string host, int port)
        {
            Close();
            _host = host;
            _port = port;
            int link = ++_link;
            bool login = IsLoginServer;
            TcpClient client = new TcpClient();
            client.NoDelay = true;
            _client = client;
            Thread thread = new Thread(() => Receive(client, host, port, link, login));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Closes the link. initiative: the game closes it on purpose, so no reconnect follows.
        /// </summary>
        public void DisConnect(bool initiative)
        {
            if (initiative)
                IsReConnect = false;
            Close();
        }

        public void ReConnLoginSucc()
        {
            IsReConnect = false;
        }

        public void SendProtocol(IExtensible msg)
        {
            if (_stream == null)
            {
                MDebug.LogWarning("ProtocolProxy not connected, dropped " + msg.GetType().Name);
                return;
            }
            IProtocol loginMsg = msg as IProtocol;
            byte[] packet = loginMsg != null
                ? ProtocolPacket.Pack(ProtocolConf.GetLoginServerIdByType(msg.GetType()), loginMsg.ToBytes())
                : ProtocolPacket.Pack(ProtocolConf.GetIdByType(msg.GetType()), ProtocolPacket.Serialize(msg));
            try
            {
                _stream.Write(packet, 0, packet.Length);
            }
            catch (Exception e)
            {
                MDebug.LogError("ProtocolProxy send " + msg.GetType().Name + ": " + e.Message);
                Lost(_link);
            }
        }

        private void Update()
        {
            while (true)
            {
                KeyValuePair<int, Action> work;
                lock (_mainThreadQueue)
                {
                    if (_mainThreadQueue.Count == 0)
                        return;
                    work = _mainThreadQueue.Dequeue();
                }
                if (work.Key == _link)
                    work.Value();
            }
        }

        private void Post(int link, Action action)
        {
            lock (_mainThreadQueue)
                _mainThreadQueue.Enqueue(new KeyValuePair<int, Action>(link, action));
        }

        private void Receive(TcpClient client, string host, int port, int link, bool login)
        {
            NetworkStream stream;
            try
            {
                client.Connect(host, port);
                stream = client.GetStream();
            }
            catch (Exception e)
            {
                MDebug.LogWarning("ProtocolProxy connect " + host + ":" + port + ": " + e.Message);
                Post(link, () => OnConnect(null));
                return;
            }
            Post(link, () => OnConnect(stream));
            try
            {
                uint id;
                byte[] body;
                while (ProtocolPacket.Read(stream, out id, out body))
                {
                    Type type = login ? ProtocolConf.GetLoginServerTypeByID(id) : ProtocolConf.GetTypeByID(id);
                    if (type == null)
                        continue;
                    object msg = login ? ProtocolPacket.FromBytes(type, body) : ProtocolPacket.Deserialize(type, body);
                    string name = login ? type.Name : id.ToString();
                    Post(link, () => Facade.Instance.SendNotification(name, msg));
                }
            }
            catch (Exception e)
            {
                if (link == _link)
                    MDebug.LogWarning("ProtocolProxy receive: " + e.Message);
            }
            Post(link, () => Lost(link));
        }

        private void OnConnect(NetworkStream stream)
        {
            _stream = stream;
            if (stream == null)
            {
                Close();
                IsReConnect = false;
            }
            // The proxy outlives a reloaded game (a logout): the handlers of objects destroyed since are dropped, not told.
            if (connectedHandler != null)
                foreach (Action<bool> handler in connectedHandler.GetInvocationList())
                    if (handler.Target is UnityEngine.Object target && target == null)
                        connectedHandler -= handler;
            if (connectedHandler != null)
                connectedHandler(stream != null);
        }

        // The server closed the link or it broke. A game-server link is made again once; if that fails too,
        // connectedHandler hears false. A login-server link is left closed.
        private void Lost(int link)
        {
            if (link != _link || _client == null)
                return;
            Close();
            if (IsLoginServer)
                return;
            if (!IsReConnect)
            {
                IsReConnect = true;
                Connect(_host, _port);
                return;
            }
            IsReConnect = false;
            if (connectedHandler != null)
                connectedHandler(false);
        }

        private void Close()
        {
            ++_link;
            if (_client != null)
                _client.Close();
            _client = null;
            _stream = null;
        }
    }
}
