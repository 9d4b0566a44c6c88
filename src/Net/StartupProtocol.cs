/*
 * Builds and parses the binary messages exchanged before entering a server. The login, server-list
 * and server-choose requests serialize their constructor arguments with MBinaryWriter, and the
 * matching replies fill read-only properties from an MBinaryReader. Each class reports its message
 * id through GetProtocolId so a payload can be matched to its type. The direction a class does not
 * handle throws NotSupportedException. The order of calls in each ToBytes and FromBytes is the
 * wire layout, read field after field with no tags, so both ends must agree on it exactly.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Zenlavio.Startup;
using GameBase.Language;

namespace Zenlavio.Net
{
    /// <summary>
    /// Outgoing login request: every value is fixed at construction and only serialized, never read
    /// back.
    /// </summary>
    public class PPlateformLoginReq : IExtensible, IProtocol
    {
        private string _uid;
        private string _platformToken;
        private ushort _platformId;
        private string _deviceName;
        private string _deviceVer;
        private string _openUdid;
        private string _appleUdid;

        public PPlateformLoginReq(string uid, string platformToken, ushort platformId, string deviceName, string deviceVer, string openUdid, string appleUdid)
        {
            _uid = uid;
            _platformToken = platformToken;
            _platformId = platformId;
            _deviceName = deviceName;
            _deviceVer = deviceVer;
            _openUdid = openUdid;
            _appleUdid = appleUdid;
        }

        /// <summary>
        /// Writes the seven fields in constructor order, with the platform id as a ushort between
        /// the token and the device name. Moving any write shifts every later field for the reader.
        /// </summary>
        public byte[] ToBytes()
        {
            var mbw = new MBinaryWriter();
            mbw.WriteStringC(_uid);
            mbw.WriteStringC(_platformToken);
            mbw.Write(_platformId);
            mbw.WriteStringC(_deviceName);
            mbw.WriteStringC(_deviceVer);
            mbw.WriteStringC(_openUdid);
            mbw.WriteStringC(_appleUdid);
            byte[] buf = mbw.ToArray();

            // The bytes are taken with ToArray before Close, so the writer is released only after
            // its content has been copied out.
            mbw.Close();
            mbw = null;

            return buf;
        }

        public void FromBytes(MBinaryReader mbr)
        {
            throw new NotSupportedException();
        }

        public EProtocolId GetProtocolId()
        {
            return EProtocolId.PLATFORM_LOGIN_REQ;
        }

        /// <summary>
        /// Throws instead of returning an extension store, so protobuf-net extension data cannot be
        /// used with this message.
        /// </summary>
        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Outgoing request carrying the chosen server id and the client version string.
    /// </summary>
    public class PServerChooseReq : IExtensible, IProtocol
    {
        private ushort _serverId;
        private string _clientVer;

        public PServerChooseReq(ushort serverId, string clientVer)
        {
            _serverId = serverId;
            _clientVer = clientVer;
        }

        /// <summary>
        /// The server id goes first as a ushort, followed by the version string.
        /// </summary>
        public byte[] ToBytes()
        {
            var mbw = new MBinaryWriter();
            mbw.Write(_serverId);
            mbw.WriteStringC(_clientVer);

            byte[] buf = mbw.ToArray();

            mbw.Close();
            mbw = null;

            return buf;
        }

        public void FromBytes(MBinaryReader mbr)
        {
            throw new NotSupportedException();
        }

        public EProtocolId GetProtocolId()
        {
            return EProtocolId.SERVER_CHOOSE_REQ;
        }

        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reply to PServerChooseReq. Which properties carry data depends on Result; the others keep
    /// their defaults of null strings and zero numbers.
    /// </summary>
    public class PServerChooseRet : IExtensible, IProtocol
    {
        private byte _result;
        private string _host;
        private int _port;
        private uint _accountId;
        private string _resBasePath;
        private string _resVer;
        private string _serverVer;
        private string _clientDownLoadPath;

        public PServerChooseRet()
        {
        }

        public byte Result
        {
            get { return _result; }
        }

        public string Host
        {
            get { return _host; }
        }

        public int Port
        {
            get { return _port; }
        }

        public uint AccountId
        {
            get { return _accountId; }
        }

        public string ResBasePath
        {
            get { return _resBasePath; }
        }

        public string ResVer
        {
            get { return _resVer; }
        }

        public string ServerVer
        {
            get { return _serverVer; }
        }

        public string ClientDownLoadPath
        {
            get { return _clientDownLoadPath; }
        }

        public byte[] ToBytes()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads the result byte, then branches. A result of 0 reads host, port, account id,
        /// resource base path and resource version. A result of 2 reads only the server version and
        /// the client download path. Any other value reads nothing more: a reply with result 1
        /// leaves Host null and Port 0, so callers must check Result before using the other
        /// properties.
        /// </summary>
        public void FromBytes(MBinaryReader mbr)
        {
            _result = mbr.ReadByte();
            if (_result == 0)
            {
                _host = mbr.ReadStringC();
                _port = mbr.ReadInt32();
                _accountId = mbr.ReadUInt32();
                _resBasePath = mbr.ReadStringC();
                _resVer = mbr.ReadStringC();
            }
            else if (_result == 2)
            {
                _serverVer = mbr.ReadStringC();
                _clientDownLoadPath = mbr.ReadStringC();
            }
        }

        public EProtocolId GetProtocolId()
        {
            return EProtocolId.SERVER_CHOOSE_RET;
        }

        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }

    public class PServerListReq : IExtensible, IProtocol
    {
        private string _clientVer;
        private string _svnVer;

        public PServerListReq(string clientVer, string svnVer)
        {
            _clientVer = clientVer;
            _svnVer = svnVer;
        }

        public byte[] ToBytes()
        {
            var mbw = new MBinaryWriter();
            mbw.WriteStringC(_clientVer);
            mbw.WriteStringC(_svnVer);

            byte[] buf = mbw.ToArray();

            mbw.Close();
            mbw = null;

            return buf;
        }

        public void FromBytes(MBinaryReader mbr)
        {
            throw new NotSupportedException();
        }

        public EProtocolId GetProtocolId()
        {
            return EProtocolId.SERVER_LIST_REQ;
        }

        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Reply listing servers; ServerDataList stays null until FromBytes runs.
    /// </summary>
    public class PServerListRet : IExtensible, IProtocol
    {
        private List<ServerData> _serverDataList;
        private string _note;
        private ushort _lastLoginServerId;

        public PServerListRet()
        {
        }

        public List<ServerData> ServerDataList
        {
            get { return _serverDataList; }
        }

        public string Note
        {
            get { return _note; }
        }

        public ushort LastLoginServerId
        {
            get { return _lastLoginServerId; }
        }

        public byte[] ToBytes()
        {
            throw new NotSupportedException();
        }

        public void FromBytes(MBinaryReader mbr)
        {
            // A new list is created on each call, so reading a second reply replaces the old
            // entries instead of appending to them.
            _serverDataList = new List<ServerData>();
            // The entry count is one byte, so at most 255 servers are read. It is widened to short
            // only to drive the countdown loop.
            short size = mbr.ReadByte();
            while (size-- > 0)
            {
                var serverData = new ServerData();
                serverData.serverId = mbr.ReadUInt16();
                serverData.serverName = mbr.ReadStringC();
                serverData.canLogin = mbr.ReadBoolean();
                // The raw byte is cast to EServerStatus with no range check, so an unknown value
                // passes through as an unnamed enum value.
                serverData.eServerStatus = (EServerStatus)mbr.ReadByte();
                _serverDataList.Add(serverData);

            }
            // The note arrives as a plain string and is wrapped in an LString with type 1 before
            // Language.GetLanguageFromI18N produces the text stored in Note.
            var lstring = new LString();
            lstring.type = 1;
            lstring.str = mbr.ReadStringC();
            _note = Language.GetLanguageFromI18N(lstring);
            _lastLoginServerId = mbr.ReadUInt16();
            // A zero on the wire falls back to the id of the last list entry. With entries 5, 7
            // and 9, LastLoginServerId becomes 9; with an empty list it stays 0.
            if (_lastLoginServerId == 0)
            {
                int count = _serverDataList.Count;
                if (count > 0)
                {
                    _lastLoginServerId = _serverDataList[count - 1].serverId;
                }
            }
        }

        public EProtocolId GetProtocolId()
        {
            return EProtocolId.SERVER_LIST_RET;
        }

        public IExtension GetExtensionObject(bool createIfMissing)
        {
            throw new NotSupportedException();
        }
    }
}
