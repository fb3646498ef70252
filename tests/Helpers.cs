using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The test assembly doubles as the host of one program's main window, in a process of its own
/// as the user runs it (under Mono, two windows' threads in one process hang in Xlib). It reads
/// commands on standard input, carries them out on the window's thread, and answers one line
/// each: get/set PATH (fields and properties by name, a dialog's type name first, [i,j] for an
/// indexer), click PATH, call METHOD A|B, answer BUTTON (the latest message box), done (every
/// click's handler has returned), close DIALOG.
/// </summary>
public static class Host
{
	static Form main;
	static readonly Stack<IAsyncResult> pending = new Stack<IAsyncResult>();

	// Every window stays referenced: fonts that the finalizer frees while the window thread
	// uses fontconfig crash Mono's libgdiplus (double free).
	static readonly List<Form> seen = new List<Form>();

	[STAThread]
	public static void Main(string[] args)
	{
		main = args[1] == "server" ? (Form)new Server.frmSMain() : new Client.frmCMain();
		seen.Add(main);
		main.Shown += (s, e) => new Thread(Serve) { IsBackground = true }.Start();
		Application.Run(main);
	}

	static void Serve()
	{
		Console.WriteLine("ready");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string reply;
			try { reply = "ok " + Run(line.Split(new[] { ' ' }, 3)); }
			catch (Exception e) { reply = "error " + (e.InnerException ?? e).Message; }
			Console.WriteLine(reply.Replace("\r", "").Replace("\n", "\\n"));
		}
	}

	static string Run(string[] words)
	{
		switch (words[0])
		{
			case "get":
				object root = Root(ref words[1]);
				return Text(On(() => Eval(root, words[1])));
			case "set":
				object parent = Root(ref words[1]);
				On(() => Set(parent, words[1], words[2]));
				return "";
			case "click":
				object owner = Root(ref words[1]);
				pending.Push(main.BeginInvoke(new MethodInvoker(() => { object c = Eval(owner, words[1]); c.GetType().GetMethod("PerformClick").Invoke(c, null); })));
				return "";
			case "call":
				return Text(On(() => Call(words[1], words.Length > 2 ? words[2].Split('|') : new string[0])));
			case "answer":
				Form box = Dialog("MessageBoxForm");
				string text = (string)On(() => Eval(box, "msgbox_text"));
				On(() => { box.Controls.OfType<Button>().First(b => b.Text == words[1]).PerformClick(); return null; });
				Returned();
				return text;
			case "done":
				while (pending.Count > 0)
					Returned();
				return "";
			case "close":
				Form dialog = Dialog(words[1]);
				On(() => { dialog.Close(); return null; });
				return "";
		}
		throw new ArgumentException(words[0]);
	}

	static object On(Func<object> f)
	{
		IAsyncResult r = main.BeginInvoke(f);
		if (!r.AsyncWaitHandle.WaitOne(30000))
			throw new TimeoutException("the window does not respond");
		return main.EndInvoke(r);
	}

	static void Returned()
	{
		IAsyncResult click = pending.Pop();
		if (!click.AsyncWaitHandle.WaitOne(30000))
			throw new TimeoutException("the handler did not return");
		main.EndInvoke(click);
	}

	/// <summary>The main window, or the open dialog that the path names first (then cut from the path).</summary>
	static object Root(ref string path)
	{
		string first = path.Split('.', '[')[0];
		if (Member(main.GetType(), first) != null)
			return main;
		path = path.Substring(Math.Min(path.Length, first.Length + 1));
		return Dialog(first);
	}

	static Form Dialog(string type)
	{
		for (int i = 0; i < 300; i++)
		{
			Form f = On(() => Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && x.GetType().Name == type)) as Form;
			if (f != null)
			{
				seen.Add(f);
				return f;
			}
			Thread.Sleep(100);
		}
		throw new TimeoutException("no " + type + " opened");
	}

	static MemberInfo Member(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			MemberInfo m = (MemberInfo)t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
				?? t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (m != null)
				return m;
		}
		return null;
	}

	static object Eval(object o, string path)
	{
		foreach (string segment in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = segment.TrimEnd(']').Split('[');
			if (parts[0] != "")
				o = Value(o, Member(o.GetType(), parts[0]));
			if (parts.Length > 1)
				o = o.GetType().GetProperty("Item", parts[1].Split(',').Select(a => typeof(int)).ToArray()).GetValue(o, parts[1].Split(',').Select(a => (object)int.Parse(a)).ToArray());
		}
		return o;
	}

	static object Value(object o, MemberInfo m)
	{
		return m is FieldInfo ? ((FieldInfo)m).GetValue(o) : ((PropertyInfo)m).GetValue(o);
	}

	static object Set(object root, string path, string value)
	{
		int dot = path.LastIndexOf('.');
		object o = dot < 0 ? root : Eval(root, path.Substring(0, dot));
		PropertyInfo p = (PropertyInfo)Member(o.GetType(), path.Substring(dot + 1));
		p.SetValue(o, Convert.ChangeType(value, p.PropertyType));
		return null;
	}

	static object Call(string name, string[] args)
	{
		MethodInfo m = main.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).First(x => x.Name == name && x.GetParameters().Length == args.Length);
		return m.Invoke(main, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
	}

	static string Text(object v)
	{
		if (v == null || v is string)
			return (string)v ?? "";
		if (v is IEnumerable)
			return string.Join("|", ((IEnumerable)v).Cast<object>().Select(Text));
		return v.ToString();
	}
}

/// <summary>One program's window in a process of its own, reached through Host's commands.</summary>
public class Window : IDisposable
{
	public static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(Window).Assembly.CodeBase).LocalPath);
	readonly Process process;

	public Window(string program)
	{
		var start = new ProcessStartInfo("mono", "Tests.exe host " + program)
		{
			WorkingDirectory = Folder,
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		process = Process.Start(start);
		Assert.Equal("ready", Read());
	}

	string Read()
	{
		while (true)
		{
			var line = process.StandardOutput.ReadLineAsync();
			Assert.True(line.Wait(60000), "the window does not respond");
			if (line.Result == null || line.Result == "ready" || line.Result.StartsWith("ok ") || line.Result.StartsWith("error "))
				return line.Result;
		}
	}

	public string Send(string command)
	{
		process.StandardInput.WriteLine(command);
		string reply = Read();
		if (reply == null || reply.StartsWith("error "))
			throw new Xunit.Sdk.XunitException(command + ": " + (reply ?? "the program ended"));
		return reply.Substring(3).Replace("\\n", "\n");
	}

	public string Get(string path)
	{
		return Send("get " + path);
	}

	public bool Is(string path)
	{
		return bool.Parse(Get(path));
	}

	public void Set(string path, object value)
	{
		Send("set " + path + " " + value);
	}

	/// <summary>Clicks a button or menu item, of the window or of an open dialog; returns at once.</summary>
	public void Click(string path)
	{
		Send("click " + path);
	}

	public void ClickAndWait(string path)
	{
		Click(path);
		Done();
	}

	public string Call(string method, params object[] args)
	{
		return Send("call " + method + (args.Length > 0 ? " " + string.Join("|", args) : ""));
	}

	/// <summary>Answers the message box that the latest click opened; returns its message once that click's handler has returned.</summary>
	public string Answer(string button = "OK")
	{
		return Send("answer " + button);
	}

	/// <summary>Waits until the handler of every click has returned.</summary>
	public void Done()
	{
		Send("done");
	}

	public void Close(string dialog)
	{
		Send("close " + dialog);
	}

	/// <summary>ファイル > オプション: moves the track bar and clicks a button; returns where the bar stood.</summary>
	public int Option(string menu, string trackBar, int value, string button)
	{
		Click(menu);
		int shown = int.Parse(Get("frmOption." + trackBar + ".Value"));
		Set("frmOption." + trackBar + ".Value", value);
		Click("frmOption." + button);
		Done();
		return shown;
	}

	/// <summary>Whether the program has ended (waits for it a while).</summary>
	public bool Ended(int wait = 30000)
	{
		return process.WaitForExit(wait);
	}

	public void Dispose()
	{
		if (!process.HasExited)
			process.Kill();
		process.WaitForExit();
	}
}

/// <summary>A participant without a window: speaks the protocol from its own loopback address.</summary>
public class Participant
{
	public readonly string Address;

	public Participant(string address)
	{
		Address = address;
	}

	public string Send(string command)
	{
		using (var tcp = new TcpClient(new IPEndPoint(IPAddress.Parse(Address), 0)))
		{
			tcp.Connect(IPAddress.Loopback, 64840);
			NetworkStream s = tcp.GetStream();
			byte[] data = Encoding.UTF8.GetBytes(command);
			s.Write(data, 0, data.Length);
			s.ReadTimeout = 30000;
			byte[] buffer = new byte[2048];
			return Encoding.UTF8.GetString(buffer, 0, s.Read(buffer, 0, buffer.Length));
		}
	}

	/// <summary>Whether no connection to or from this port is left open by one end after the other closed it (CLOSE_WAIT), waiting a little.</summary>
	public static bool Closed(int port)
	{
		string hex = ":" + port.ToString("X4");
		for (int i = 0; i < 50; i++)
		{
			if (!File.ReadLines("/proc/net/tcp").Skip(1).Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				.Any(f => f[3] == "08" && (f[1].EndsWith(hex) || f[2].EndsWith(hex))))
				return true;
			Thread.Sleep(100);
		}
		return false;
	}
}

/// <summary>The ladder that LOTS sends, walked row by row from the top.</summary>
public class Ladder
{
	public readonly int Count;
	readonly string[][] rungs;

	public Ladder(string lots)
	{
		string[] parts = lots.Split('?');
		Count = int.Parse(parts[0]);
		rungs = parts.Skip(1).Select(p => p.Split('|')).ToArray();
	}

	public int Rungs
	{
		get { return rungs.Sum(column => column.Count(r => r == "T")); }
	}

	/// <summary>The foot (0-based) reached from a line (0-based).</summary>
	public int Walk(int line)
	{
		for (int row = 0; row < 33; row++)
		{
			if (line < Count - 1 && rungs[line][row] == "T")
				line++;
			else if (line > 0 && rungs[line - 1][row] == "T")
				line--;
		}
		return line;
	}
}

/// <summary>Steps of a round that several tests share, taken through the server's window.</summary>
public static class Games
{
	public static void AddEvents(Window server, params string[] names)
	{
		foreach (string name in names)
		{
			server.Set("txtEvent.Text", name);
			server.ClickAndWait("btnAdd");
		}
	}

	/// <summary>参加者確定 with these events (none: answered Yes when asked).</summary>
	public static void Fix(Window server, params string[] events)
	{
		AddEvents(server, events);
		server.Click("btnFix");
		if (events.Length == 0)
			server.Answer("Yes");
		server.Done();
	}
}
