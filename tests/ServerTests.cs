/*
 * xUnit tests that drive the server window and play participants from separate loopback addresses,
 * sending pipe-separated commands and checking both the replies and the window's control values.
 * xUnit builds a new class instance for each test, so every test gets its own server window, which
 * Dispose closes. The tests follow the game's order: entry, event setup, fixing the ladder,
 * choosing lines, drawing, reading results and saving them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class ServerTests : IDisposable
{
	readonly Window server = new Window("server");
	/// <summary>
	/// Each participant needs its own address because the server keys entries by address, and a
	/// second ENTRY from the same address renames that entry.
	/// </summary>
	readonly Participant alice = new Participant("127.0.0.2");
	readonly Participant bob = new Participant("127.0.0.3");
	readonly Participant carol = new Participant("127.0.0.4");

	public void Dispose()
	{
		server.Dispose();
	}

	/// <summary>
	/// Registers each participant under its own address as its name. A "True" reply means the entry
	/// was accepted; after fixing, entries get "False".
	/// </summary>
	void Join(params Participant[] who)
	{
		foreach (Participant p in who)
			Assert.Equal("True", p.Send("ENTRY|" + p.Address));
	}

	[Fact]
	public void StartListensAndSaysSo()
	{
		Assert.Equal("サーバ起動しました。", server.Get("sbp1.Text"));
		Assert.Equal("NotFound", alice.Send("EVENT"));
		Assert.Equal("127.0.0.2から接続されました。", server.Get("sbp1.Text"));
		// 64840 is the server's listening port throughout these tests.
		Assert.True(Participant.Closed(64840), "the server leaves answered connections open");

		// A participant that resets its connection before sending leaves the server running.
		var reset = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		// Binding to bob's address makes the status text name him, which the wait loop below uses
		// to know the server has accepted the socket before it is reset.
		reset.Bind(new IPEndPoint(IPAddress.Parse(bob.Address), 0));
		// Zero linger makes Close send a reset instead of a normal shutdown.
		reset.LingerState = new LingerOption(true, 0);
		reset.Connect(IPAddress.Loopback, 64840);
		while (server.Get("sbp1.Text") != bob.Address + "から接続されました。")
			Thread.Sleep(50);
		reset.Close();
		Assert.False(server.Ended(1000));
		Assert.Equal("NotFound", alice.Send("EVENT"));
	}

	[Fact]
	public void EntryAddsOrRenamesByAddress()
	{
		Assert.Equal("True", alice.Send("ENTRY|Alice"));
		// With one participant btnFix stays disabled; it is enabled at three participants.
		Assert.False(server.Is("btnFix.Enabled"));
		Assert.Equal("True", bob.Send("ENTRY|Bob"));
		Assert.Equal("True", carol.Send("ENTRY|Carol"));
		Assert.Equal("True", alice.Send("ENTRY|Alicia"));
		// Four entries from three addresses leave three rows, because "Alicia" replaces "Alice" in
		// row 0.
		Assert.Equal("現在の参加者＝ 3 人", server.Get("lblParticipantsCount.Text"));
		Assert.True(server.Is("btnFix.Enabled"));
		Assert.Equal("未選択 127.0.0.2 Alicia", server.Get("dgParticipants[0,0]") + " " + server.Get("dgParticipants[0,1]") + " " + server.Get("dgParticipants[0,2]"));
		Assert.Equal("Carol", server.Get("dgParticipants[2,2]"));
	}

	[Fact]
	public void EventsAreAddedAndRemoved()
	{
		// The blank "   " entry is not added, and the text box is cleared.
		Games.AddEvents(server, "Prize", "   ", "Chores");
		Assert.Equal("Prize|Chores", server.Get("lbEvent.Items"));
		Assert.Equal("", server.Get("txtEvent.Text"));
		// Remove with nothing selected leaves the list unchanged.
		server.ClickAndWait("btnRemove");
		Assert.Equal("Prize|Chores", server.Get("lbEvent.Items"));
		server.Set("lbEvent.SelectedIndex", 0);
		server.ClickAndWait("btnRemove");
		Assert.Equal("Chores", server.Get("lbEvent.Items"));
	}

	[Fact]
	public void ClearEmptiesParticipantsAfterYes()
	{
		Join(alice, bob);
		server.Click("btnDisconnect");
		// Answer returns the dialog's message and presses the given button; "No" keeps both rows.
		Assert.Equal("参加者情報をクリアします。よろしいですか？", server.Answer("No"));
		Assert.Equal("2", server.Get("dsP.PARTICIPANT.Count"));
		server.Click("btnDisconnect");
		server.Answer("Yes");
		Assert.Equal("0", server.Get("dsP.PARTICIPANT.Count"));
		Assert.Equal("現在の参加者＝ 0 人", server.Get("lblParticipantsCount.Text"));
		Assert.False(server.Is("btnFix.Enabled"));
	}

	[Fact]
	public void ReloadKeepsOnlyParticipantsWhoseClientAnswers()
	{
		// A listener on alice's address at port 64841 answers the reload check, and bob has none,
		// so reload keeps only alice.
		var client = new TcpListener(IPAddress.Parse(alice.Address), 64841);
		client.Start();
		try
		{
			Join(alice, bob);
			server.ClickAndWait("btnReload");
		}
		finally
		{
			client.Stop();
		}
		Assert.Equal(alice.Address, alice.Send("CONINFO"));
		Assert.Equal("現在の参加者＝ 1 人", server.Get("lblParticipantsCount.Text"));
		Assert.False(server.Is("btnFix.Enabled"));
	}

	[Fact]
	public void FixAsksWithoutEventsRefusesTooManyElseBuildsTheLadder()
	{
		Join(alice, bob);
		server.Click("btnFix");
		Assert.Equal("イベントが設定されていませんが、確定しても良いですか？", server.Answer("No"));
		// Declining the prompt fixes nothing, so LOTS is still NotFound.
		Assert.Equal("NotFound", alice.Send("LOTS"));

		Games.AddEvents(server, "Prize", "Chores", "Extra");
		server.Click("btnFix");
		// Three events for two participants are refused.
		Assert.Equal("イベントの設定が参加者数をオーバーしています。", server.Answer());
		Assert.Equal("NotFound", alice.Send("LOTS"));

		server.Set("lbEvent.SelectedIndex", 2);
		server.ClickAndWait("btnRemove");
		server.ClickAndWait("btnFix");
		// The LOTS reply holds a count before '?' and pipe-separated T/F flags after it.
		string[] lots = alice.Send("LOTS").Split('?');
		Assert.Equal(2, lots.Length);
		Assert.Equal("2", lots[0]);
		Assert.Equal(33, lots[1].Split('|').Count(f => f == "T" || f == "F"));
		Assert.Equal("1-Prize|2-Chores", bob.Send("EVENT"));
		Assert.Equal("False", carol.Send("ENTRY|Carol"));
		Assert.Equal(alice.Address + "|" + bob.Address, carol.Send("CONINFO"));
		Assert.True(server.Is("btnGo.Enabled"));
		Assert.False(server.Is("btnFix.Enabled"));
	}

	[Fact]
	public void AnswersBeforeAndAfterFixing()
	{
		Join(alice, bob);
		Assert.Equal("NotFound", alice.Send("EVENT"));
		Assert.Equal("NotFound", alice.Send("LOTS"));
		Assert.Equal(alice.Address + "|" + bob.Address, alice.Send("CONINFO"));
		Games.Fix(server, "Prize");
		Assert.Equal("1-Prize", alice.Send("EVENT"));
		Assert.Equal("OK|F|T", alice.Send("SELECT|1"));
		Assert.Equal("NG|F|T", alice.Send("SELECT|2"));
		Assert.Equal("NG|F|T", bob.Send("SELECT|1"));
		Assert.Equal("NG|F|T", bob.Send("SELECT|3"));
		Assert.Equal("OK|F|F", bob.Send("SELECT|2"));
		Assert.Equal("NG", alice.Send("RESULT"));
		Assert.Equal("NG", alice.Send("RESULTALL"));
	}

	[Fact]
	public void DrawRecordsTheEventAtTheFootOfEachWalk()
	{
		server.Call("SetHBarRatio", 6);
		Participant[] all = { alice, bob, carol };
		Join(all);
		Games.Fix(server, "Prize", "Chores");
		var ladder = new Ladder(alice.Send("LOTS"));
		// Lines chosen by alice, bob and carol in that order. They are 1-based, while Walk takes a
		// 0-based index.
		int[] lines = { 2, 3, 1 };
		alice.Send("SELECT|2");
		bob.Send("SELECT|3");
		server.Click("btnGo");
		Assert.Equal("全ての参加者が選択するまで、くじ引きは実行できません。", server.Answer());
		Assert.Equal("NG", carol.Send("RESULT"));
		carol.Send("SELECT|1");

		server.Click("btnGo");
		Assert.Equal("くじ引きが終わりました。", server.Answer());
		var feet = new int[3];
		var events = new string[3];
		for (int i = 0; i < 3; i++)
		{
			string[] result = all[i].Send("RESULT").Split('|');
			feet[i] = ladder.Walk(lines[i] - 1);
			Assert.Equal(result[1 + feet[i]], result[0]);
			events[i] = result[0];
		}
		Assert.Equal(3, feet.Distinct().Count());
		// Three participants and two events give codes 1 and 2 for the events and 0 for whoever
		// gets none.
		Assert.Equal(new[] { "0", "1", "2" }, events.OrderBy(e => e));
		Assert.StartsWith("NotFound|", new Participant("127.0.0.5").Send("RESULT"));
		// Ordering on the "Chores" prefix puts the Prize line first, whatever order the server
		// sends.
		Assert.Equal(new[] { "Prize -> " + all[Array.IndexOf(events, "1")].Address + " 様", "Chores -> " + all[Array.IndexOf(events, "2")].Address + " 様" },
			alice.Send("RESULTALL").Split('|').OrderBy(r => r.StartsWith("Chores")));
		Assert.True(server.Is("menuItem7.Enabled"));
	}

	[Fact]
	public void SaveWritesEveryResultInShiftJis()
	{
		Join(alice, bob);
		Games.Fix(server, "賞品");
		alice.Send("SELECT|1");
		bob.Send("SELECT|2");
		server.Click("btnGo");
		server.Answer();
		string winner = alice.Send("RESULTALL");
		Assert.StartsWith("賞品 -> ", winner);

		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		server.Click("menuItem7");
		Assert.Equal("AmidaResult.txt", server.Get("DialogForm.Controls[7].Text"));
		server.Set("DialogForm.Controls[7].Text", file);
		server.Click("DialogForm.Controls[2]");
		server.Done();
		// The event name is Japanese, so the file is read back as Shift_JIS. Its first line
		// matches RESULTALL, followed by a dashed separator.
		string[] saved = File.ReadAllLines(file, Encoding.GetEncoding("Shift_JIS"));
		File.Delete(file);
		Assert.Equal(winner, saved[0]);
		Assert.Equal("------------------", saved[1]);
	}

	[Fact]
	public void OptionRatioSetsTheDensityOfTheNextLadder()
	{
		Join(alice, bob);
		// Option returns the ratio shown before the new value is applied, so 3 is the starting
		// value.
		Assert.Equal(3, server.Option("menuItem1", "tbRatio", 5, "btnOK"));
		Games.Fix(server);
		int dense = new Ladder(alice.Send("LOTS")).Rungs;
		Assert.Equal(5, server.Option("menuItem1", "tbRatio", 0, "btnCancel"));
		Assert.Equal(5, server.Option("menuItem1", "tbRatio", 0, "btnOK"));
		// Cancel kept 5, and confirming 0 stores 1.
		Assert.Equal("1", server.Call("GetHBarRatio"));
		// Rebuilding a two-line ladder at ratio 1 must give fewer rungs than the ladder built at
		// ratio 5.
		server.Call("InitializeLots", 2);
		server.Call("AddHBar");
		Assert.True(dense > new Ladder(alice.Send("LOTS")).Rungs);
	}
}
