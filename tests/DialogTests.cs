using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

/// <summary>ヘルプ, バージョン情報 and 終了, the same in both programs.</summary>
public class DialogTests
{
	[Theory]
	[InlineData("server", "menuItem6", "menuItem5")]
	[InlineData("client", "menuItem16", "menuItem15")]
	public void VersionAndHelpOpen(string program, string versionMenu, string helpMenu)
	{
		// The help viewer is a stand-in command that writes down the file it is handed.
		string viewer = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid());
		string handed = viewer + ".txt";
		File.WriteAllText(viewer, "#!/bin/sh\necho \"$PWD/$1\" > " + handed + "\n");
		System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
		Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
		using (var window = new Window(program))
		{
			window.Click(versionMenu);
			Assert.Equal(window.Get("Text"), window.Get("frmVersion.lblTitle.Text"));
			// The program's version number and nothing after it (the host, standing in as the entry assembly, is built alike).
			Type form = program == "server" ? typeof(Server.frmSMain) : typeof(Client.frmCMain);
			string version = window.Get("frmVersion.lblVersion.Text");
			Assert.Equal("バージョン " + form.Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, version);
			Assert.Matches(@"^バージョン \d+(\.\d+)+$", version);
			window.Close("frmVersion");
			window.Done();

			window.ClickAndWait(helpMenu);
			for (int i = 0; i < 100 && !File.Exists(handed); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
		}
		string chm = File.ReadAllText(handed).Trim();
		File.Delete(viewer);
		File.Delete(handed);
		Assert.Equal(Path.Combine(Window.Folder, "AmidaV3.chm"), chm);
		Assert.True(File.Exists(chm));
	}

	[Theory]
	[InlineData("server", "menuItem9")]
	[InlineData("client", "menuItem4")]
	public void ExitEndsTheProgram(string program, string exitMenu)
	{
		using (var window = new Window(program))
		{
			window.Click(exitMenu);
			Assert.True(window.Ended());
		}
	}
}
