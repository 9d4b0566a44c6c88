/*
 * Fills MailProxy.instance with three mails and checks how the box orders, replaces, reads and
 * removes them, and how it reports the unread count through unReadMailChangeHandler. The
 * constructor clears both handlers before SetMailInfoList and attaches the unread recorder only
 * afterwards. As a result, _unread holds only the counts raised by each test's own calls.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;
using Zenlavio.Game.Model;
using Zenlavio.Mail.Model;
using Zenlavio.Protocol;

namespace Game.Tests
{
	// The mailbox that the mail job reads: its order, the unread count and the mails' texts.
	public class MailTests
	{
		readonly MailProxy _box;
		readonly List<int> _unread = new List<int>();

		public MailTests()
		{
			InProcess.Ready();
			_box = MailProxy.instance;
			_box.Event_RemoveMailHandler = null;
			_box.unReadMailChangeHandler = null;
			_box.SetMailInfoList(new List<MailInfo> { Mail(1, 100), Mail(2, 300), Mail(3, 200) });
			_box.unReadMailChangeHandler = n => _unread.Add(n);
		}

		static MailInfo Mail(ulong id, uint time) =>
			new MailInfo(new ClientMailInfo { instanceId = id, createtime = time, subjectStr = Encoding.UTF8.GetBytes("t" + id) });

		ulong[] Ids() => _box.GetMailInfoList().ConvertAll(m => m.mailId).ToArray();

		[Fact]
		public void List_IsNewestFirst_AndANewMailWithAKnownIdReplacesIt()
		{
			// Order is by createtime, newest first: times 100, 300, 200 give ids 2, 3, 1.
			// Re-adding id 1 at time 400 moves it to the front, keeps three mails and reports 3
			// unread.
			Assert.Equal(new ulong[] { 2, 3, 1 }, Ids());
			_box.AddMail(Mail(1, 400));
			Assert.Equal(new ulong[] { 1, 2, 3 }, Ids());
			Assert.Equal(new[] { 3 }, _unread);
		}

		[Fact]
		public void Reading_LowersTheUnreadCount()
		{
			_box.ReadMail(3, new List<GameResData>());
			_box.ReadMail(3, new List<GameResData>());
			Assert.True(_box.GetMailInfo(3).isRead);
			// Reading mail 3 a second time still raises the handler, again with 2.
			Assert.Equal(new[] { 2, 2 }, _unread);
		}

		[Fact]
		public void Removing_AnUnknownMailTellsNobody()
		{
			var removed = new List<ulong>();
			_box.Event_RemoveMailHandler = id => removed.Add(id);
			// Id 9 is not in the box, so only the removal of 2 reaches the handler, and the unread
			// count drops from 3 to 2.
			_box.RemoveMail(9);
			_box.RemoveMail(2);
			Assert.Equal(new ulong[] { 2 }, removed);
			Assert.Equal(new[] { 2 }, _unread);
			Assert.Null(_box.GetMailInfo(2));
		}

		[Fact]
		public void Texts_PreferTheLanguageFormOverTheBytes()
		{
			var mi = new MailInfo(new ClientMailInfo { subjectStr = Encoding.UTF8.GetBytes("raw"),
				subjectStr_l = new LString { str = "Reward" }, contextStr = Encoding.UTF8.GetBytes("body") });
			Assert.Equal(("Reward", "body", ""), (mi.title, mi.content, mi.from));
		}
	}
}
