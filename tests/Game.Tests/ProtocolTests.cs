/*
 * Tests the packet layer: ProtocolPacket frames a body behind a four-byte total length and a
 * four-byte id, both little-endian. Read rebuilds frames from a stream however it is chunked, and
 * Serialize, Deserialize and FromBytes turn bodies into game and login-server messages.
 * ProtocolConf keeps one id table for login-server messages and another for game messages, and
 * each lookup answers only from its own table. The last test drives ProtocolProxy through a real
 * connect and waits with InProcess.RunUntil until connectedHandler has run or the wait times out.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GameBase.Protocol;
using Xunit;
using Zenlavio.Net;
using Zenlavio.Protocol;

namespace Game.Tests
{
	// The framing, the login-server bodies, the id tables and the client's link that every job's messages go through.
	public class ProtocolTests
	{
		// A socket that hands over one byte per read, as a slow link does.
		class Trickle : MemoryStream
		{
			public Trickle(byte[] data) : base(data) { }
			/// <summary>
			/// Capping every read at one byte breaks any framing that expects a whole header or
			/// body from a single read.
			/// </summary>
			public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 1)); }
		}

		[Fact]
		public void Pack_WritesWholeLengthThenIdLittleEndian()
		{
			byte[] packet = ProtocolPacket.Pack(0x01020304, new byte[] { 9, 9 });
			// The length 10 covers the 8 header bytes plus the 2-byte body, and the id 0x01020304
			// is written low byte first as 4, 3, 2, 1.
			Assert.Equal(new byte[] { 10, 0, 0, 0, 4, 3, 2, 1, 9, 9 }, packet);
		}

		[Fact]
		public void Read_JoinsAPacketSplitAcrossReadsAndSeparatesTwoPackets()
		{
			var stream = new Trickle(ProtocolPacket.Pack(7, new byte[] { 1, 2, 3 }).Concat(ProtocolPacket.Pack(8, new byte[0])).ToArray());
			Assert.True(ProtocolPacket.Read(stream, out uint id, out byte[] body));
			Assert.Equal((7u, "1,2,3"), (id, string.Join(",", body)));
			Assert.True(ProtocolPacket.Read(stream, out id, out body));
			Assert.Equal((8u, 0), (id, body.Length));
			// Both frames have been read and the stream is at its end, so Read reports false
			// instead of throwing.
			Assert.False(ProtocolPacket.Read(stream, out id, out body));
		}

		[Fact]
		public void Read_FailsOnACutBodyAndThrowsOnALengthShorterThanTheHeader()
		{
			byte[] packet = ProtocolPacket.Pack(7, new byte[] { 1, 2, 3 });
			// A body one byte short yields false. Setting the length to 4, below the 8-byte
			// header, makes Read throw instead.
			Assert.False(ProtocolPacket.Read(new MemoryStream(packet, 0, packet.Length - 1), out _, out _));
			packet[0] = 4;
			Assert.Throws<InvalidDataException>(() => ProtocolPacket.Read(new MemoryStream(packet), out _, out _));
		}

		[Fact]
		public void GameMessage_RoundTripsThroughProtobuf()
		{
			var sent = new LOBBY2CLIENT_LoginFailed { error = 3, bCreateChar = true };
			var got = (LOBBY2CLIENT_LoginFailed)ProtocolPacket.Deserialize(typeof(LOBBY2CLIENT_LoginFailed), ProtocolPacket.Serialize(sent));
			// cmdId is checked as well, so the received message carries its own id from the game
			// table.
			Assert.Equal((3u, true, PacketDef.LOBBY2CLIENT_LOGIN_FAILED), (got.error, got.bCreateChar, got.cmdId));
		}

		[Fact]
		public void PlatformLoginReq_WritesNulTerminatedStringsAroundThePlatformId()
		{
			byte[] bytes = new PPlateformLoginReq("ab", "", 0x0102, "dév", null, "o", "a").ToBytes();
			// Strings are UTF-8 followed by a NUL. The empty string and null each write a single
			// NUL, and the ushort 0x0102 after the first two strings is written as 2, 1.
			Assert.Equal(Encoding.UTF8.GetBytes("ab\0\0\u0002\u0001dév\0\0o\0a\0"), bytes);
			// ReadStringC stops at the first NUL and leaves the bytes after it unread.
			Assert.Equal("dév", new MBinaryReader(Encoding.UTF8.GetBytes("dév\0x")).ReadStringC());
		}

		[Fact]
		public void ServerChooseRet_ReadsTheAddressOnSuccessAndTheNewVersionOnResult2()
		{
			var w = new MBinaryWriter();
			// After result byte 0 the body holds the host, port, account id, a path and the
			// resource version.
			w.Write((byte)0); w.WriteStringC("127.0.0.1"); w.Write(9101); w.Write(42u); w.WriteStringC("http://r/"); w.WriteStringC("7");
			var ok = (PServerChooseRet)ProtocolPacket.FromBytes(typeof(PServerChooseRet), w.ToArray());
			Assert.Equal(("127.0.0.1", 9101, 42u, "7"), (ok.Host, ok.Port, ok.AccountId, ok.ResVer));
			w = new MBinaryWriter();
			w.Write((byte)2); w.WriteStringC("2.0"); w.WriteStringC("http://d/");
			var old = (PServerChooseRet)ProtocolPacket.FromBytes(typeof(PServerChooseRet), w.ToArray());
			// With result 2, only the server version and download path are read, so Host stays
			// null and Port stays 0.
			Assert.Equal(("2.0", "http://d/", "none", 0), (old.ServerVer, old.ClientDownLoadPath, old.Host ?? "none", old.Port));
		}

		/// <summary>
		/// Builds a list body: count 2, then for each server an id, a name, a bool and a byte, then
		/// the notice and the last-login id.
		/// </summary>
		static PServerListRet ServerList(ushort lastId)
		{
			var w = new MBinaryWriter();
			w.Write((byte)2);
			foreach (ushort id in new ushort[] { 3, 9 }) { w.Write(id); w.WriteStringC("s" + id); w.Write(true); w.Write((byte)1); }
			w.WriteStringC("notice"); w.Write(lastId);
			return (PServerListRet)ProtocolPacket.FromBytes(typeof(PServerListRet), w.ToArray());
		}

		[Fact]
		public void ServerListRet_PreselectsTheLastServerOnlyWhenNoneWasUsed()
		{
			PServerListRet list = ServerList(0);
			Assert.Equal(new[] { "s3", "s9" }, list.ServerDataList.ConvertAll(s => s.serverName));
			// With last id 0 the list preselects 9, the last server in the list; a nonzero last id
			// such as 3 is kept as sent.
			Assert.Equal(("notice", 9), (list.Note, (int)list.LastLoginServerId));
			Assert.Equal(3, ServerList(3).LastLoginServerId);
		}

		[Fact]
		public void ProtocolConf_KeepsLoginAndGameIdsInSeparateTables()
		{
			InProcess.Ready();
			Assert.Equal(typeof(PLoginRet), ProtocolConf.GetLoginServerTypeByID((uint)EProtocolId.LOGIN_RET));
			Assert.Equal((uint)EProtocolId.SERVER_CHOOSE_REQ, ProtocolConf.GetLoginServerIdByType(typeof(PServerChooseReq)));
			Assert.Equal(typeof(LOBBY2CLIENT_LoginFailed), ProtocolConf.GetTypeByID((uint)PacketDef.LOBBY2CLIENT_LOGIN_FAILED));
			Assert.Equal((uint)PacketDef.CLIENT2LOBBY_LOGIN_REQ, ProtocolConf.GetIdByType(typeof(CLIENT2LOBBY_LoginReq)));
			// A login-server id looked up in the game table gives null, and a game type looked up
			// in the login table gives 0.
			Assert.Null(ProtocolConf.GetTypeByID((uint)EProtocolId.LOGIN_RET));
			Assert.Equal(0u, ProtocolConf.GetLoginServerIdByType(typeof(LOBBY2CLIENT_LoginFailed)));
		}

		[Fact]
		public void Proxy_ReportsARefusedLinkOnTheMainThreadAndDropsAnAbandonedOne()
		{
			InProcess.Ready();
			ProtocolProxy proxy = ProtocolProxy.Instance;
			bool? result = null;
			proxy.connectedHandler = ok => result = ok;
			proxy.Connect("127.0.0.1", 1);
			Assert.True(InProcess.RunUntil(() => result.HasValue, 5000));
			Assert.False(result.Value);
			Assert.False(proxy.Connected);
			result = null;
			proxy.Connect("127.0.0.1", 1);
			// Disconnecting right after Connect must keep the refused result from ever reaching
			// the handler, which the 500 ms wait confirms.
			proxy.DisConnect(true);
			Assert.False(InProcess.RunUntil(() => result.HasValue, 500));
			// The proxy is a shared instance, so the handler is cleared to keep it out of later
			// tests.
			proxy.connectedHandler = null;
		}
	}
}
