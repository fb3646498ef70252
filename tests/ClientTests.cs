/*
 * Drives a client window against a server window, each in its own process, plus windowless
 * participants that speak the protocol from other loopback addresses. The helpers join as Me, fix
 * the participants through the server window, and open dialogs by menu item. The tests check the
 * client's messages, which controls are enabled, and what the server answers a participant. Each
 * test gets fresh windows, ended in Dispose.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class ClientTests : IDisposable
{
	/// <summary>
	/// Field initializers start both programs for every test, since xUnit builds one instance per
	/// test.
	/// </summary>
	readonly Window server = new Window("server");
	readonly Window client = new Window("client");
	/// <summary>
	/// Distinct loopback addresses let the server tell Alice and Bob apart from the client at
	/// 127.0.0.1.
	/// </summary>
	readonly Participant alice = new Participant("127.0.0.2");
	readonly Participant bob = new Participant("127.0.0.3");

	public void Dispose()
	{
		client.Dispose();
		server.Dispose();
	}

	/// <summary>Fills the open 接続 dialog and clicks 接続; the dialog stays open when refused.</summary>
	void Connect(string address, string name)
	{
		client.Set("frmConnect.txtServerAddress.Text", address);
		client.Set("frmConnect.txtUserName.Text", name);
		client.Click("frmConnect.btnOK");
	}

	/// <summary>接続 > サーバに接続 as "Me", then Alice joins.</summary>
	void Join()
	{
		client.Click("menuItem7");
		Connect("127.0.0.1", "Me");
		// Done waits for both clicks' handlers, so the dialog has closed before Alice joins,
		// making Me the first participant.
		client.Done();
		alice.Send("ENTRY|Alice");
	}

	/// <summary>Joins, fixes with these events, and asks for the ladder.</summary>
	void Lots(params string[] events)
	{
		Join();
		Games.Fix(server, events);
		client.ClickAndWait("menuItem8");
	}

	string[] Listed(string menu, string dialog)
	{
		client.Click(menu);
		// Host joins the list items with a bar, which the split below undoes.
		string items = client.Get(dialog + ".lbInfo.Items");
		client.Close(dialog);
		client.Done();
		return items.Split('|');
	}

	bool[] Enabled(params string[] controls)
	{
		return controls.Select(c => client.Is(c + ".Enabled")).ToArray();
	}

	[Fact]
	public void StartListensForTheServer()
	{
		// Connect throws if nothing listens on the port, so reaching the assert is half the check.
		using (var tcp = new TcpClient())
			tcp.Connect("127.0.0.1", 64841);
		Assert.True(client.Is("Visible"));
	}

	[Fact]
	public void ConnectRefusesBadInputAndClosedEntryElseJoins()
	{
		client.Click("menuItem7");
		Connect("", "Me");
		Assert.Equal("サーバアドレスとユーザ名を入力してください。", client.Answer());
		Connect("server", "Me");
		Assert.Equal("サーバアドレスにはIPアドレスを入力してください。", client.Answer());
		Connect("127.0.0.9", "Me");
		Assert.Equal("サーバに接続できません。サーバが起動しているか確認してください。", client.Answer());
		// A server that stops between the client's check and its command: its queue takes the check's
		// connection only, and it is gone when the command's connection tries again.
		var stopping = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		stopping.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.8"), 64840));
		stopping.Listen(0);
		Connect("127.0.0.8", "Me");
		Thread.Sleep(500);
		stopping.Close();
		Assert.StartsWith("ネットワーク接続に問題がありました。", client.Answer());
		Assert.True(client.Is("frmConnect.Visible"));
		Assert.False(client.Is("menuItem8.Enabled"));

		// With a valid address and entry still open, the dialog closes and the main window keeps
		// the address and name.
		Connect("127.0.0.1", "Me");
		client.Done();
		Assert.Equal("127.0.0.1", client.Call("GetServerAddress"));
		Assert.Equal("Me", client.Call("GetUserName"));
		Assert.Equal(new[] { true, true, true }, Enabled("menuItem8", "menuItem11", "menuItem12"));
		// Only Me has joined so far, so the participant list is a single name.
		Assert.Equal("Me", alice.Send("CONINFO"));
		// The client still listens after its commands: the server's 最新 keeps it every time.
		for (int i = 0; i < 4; i++)
		{
			server.ClickAndWait("btnReload");
			Assert.Equal("Me", alice.Send("CONINFO"));
		}

		// Fixing closes entry, so a second join by the same client is refused and the stored name
		// stays Me.
		alice.Send("ENTRY|Alice");
		Games.Fix(server);
		client.Click("menuItem7");
		Connect("127.0.0.1", "Late");
		Assert.Equal("参加者が確定しているため、参加登録は締め切られました。", client.Answer());
		client.Close("frmConnect");
		client.Done();
		Assert.Equal("Me", client.Call("GetUserName"));
	}

	[Fact]
	public void LotsShowsOneButtonAndLabelPerParticipant()
	{
		Join();
		client.Click("menuItem8");
		Assert.Equal("まだメンバーが確定していません。", client.Answer());
		Games.Fix(server, "Prize");
		client.ClickAndWait("menuItem8");
		// Two participants with one event still get two lines, numbered 01 and 02.
		Assert.True(client.Is("btnSel02.Visible") && client.Is("lblEvent02.Visible"));
		Assert.False(client.Is("btnSel03.Visible") || client.Is("lblEvent03.Visible"));
		Assert.False(client.Is("menuItem8.Enabled"));
	}

	[Fact]
	public void SelectTakesAFreeLineAndRefusesATakenOne()
	{
		Join();
		bob.Send("ENTRY|Bob");
		Games.Fix(server, "Prize");
		client.ClickAndWait("menuItem8");
		alice.Send("SELECT|1");
		client.Click("btnSel01");
		Assert.Equal("既に他ユーザに選択されていました。再度選択してください。", client.Answer());
		Assert.Equal(new[] { false, true, true }, Enabled("btnSel01", "btnSel02", "btnSel03"));
		Assert.False(client.Is("menuItem13.Enabled"));

		client.ClickAndWait("btnSel02");
		Assert.Equal(Color.Red.ToString(), client.Get("lblBack02.BackColor"));
		Assert.Equal(new[] { false, false, false }, Enabled("btnSel01", "btnSel02", "btnSel03"));
		Assert.Equal(new[] { true, true }, Enabled("menuItem13", "menuItem9"));
		// Bob asks for the line the client now holds and is answered NG.
		Assert.Equal("NG|F|F|T", bob.Send("SELECT|2"));
	}

	[Fact]
	public void ConnectionInfoListsTheParticipants()
	{
		Join();
		Assert.Equal(new[] { "Me", "Alice" }, Listed("menuItem11", "frmConInfo"));
	}

	[Fact]
	public void EventListShowsFixedEventsOrNone()
	{
		Join();
		Assert.Equal(new[] { "イベントは登録されていません。" }, Listed("menuItem12", "frmEventInfo"));
		Games.Fix(server, "Prize", "Chores");
		Assert.Equal(new[] { "1-Prize", "2-Chores" }, Listed("menuItem12", "frmEventInfo"));
	}

	[Fact]
	public void OwnDrawShowsTheEventsAndGoReachesTheRecordedFoot()
	{
		Lots("Prize", "Chores");
		client.ClickAndWait("btnSel01");
		client.Click("menuItem13");
		Assert.Equal("まだくじ引きが実施されていません。", client.Answer());
		alice.Send("SELECT|2");
		server.Click("btnGo");
		server.Answer();

		// After the draw, the reply's first field must match the label highlighted yellow at the
		// end of the walk, and the remaining fields must match the event labels in order.
		client.ClickAndWait("menuItem13");
		string[] result = client.Call("GetReceiveData").Split('|');
		Assert.Equal(result.Skip(1), new[] { client.Get("lblEvent01.Text"), client.Get("lblEvent02.Text") });
		Assert.True(client.Is("btnGo.Visible"));
		// Zero wait per pixel lets the walk finish without pauses.
		client.Call("SetSleepTime", 0);
		client.ClickAndWait("btnGo");
		string yellow = new[] { "lblEvent01", "lblEvent02" }.Single(l => client.Get(l + ".BackColor") == Color.Yellow.ToString());
		Assert.Equal(result[0], client.Get(yellow + ".Text"));
	}

	[Fact]
	public void ResultsListEveryoneOrSayTheDrawIsPending()
	{
		Lots("Prize", "Chores");
		client.ClickAndWait("btnSel01");
		Assert.Equal(new[] { "まだくじ引きが実施されていません。" }, Listed("menuItem9", "frmResult"));
		alice.Send("SELECT|2");
		server.Click("btnGo");
		server.Answer();
		// Once the draw has run, the dialog shows exactly the rows that RESULTALL gives a
		// participant.
		Assert.Equal(alice.Send("RESULTALL").Split('|'), Listed("menuItem9", "frmResult"));
	}

	[Fact]
	public void OptionSetsTheDrawingSpeedOnOkOnly()
	{
		// The bar first shows the default 7; OK stores 0, and Cancel then leaves 0 in place even
		// with 14 on the bar.
		Assert.Equal(7, client.Option("menuItem3", "tbSpeed", 0, "btnOK"));
		Assert.Equal("0", client.Call("GetSleepTime"));
		Assert.Equal(0, client.Option("menuItem3", "tbSpeed", 14, "btnCancel"));
		Assert.Equal("0", client.Call("GetSleepTime"));
	}
}
