/*
 * Starts ScreenServer.exe under mono on a free loopback port with the description "Test Server",
 * finds it through Server > Find, and takes screenshot pages from it. Each screenshot is checked
 * to be the primary screen's size. The Find dialog and later messages are answered through queued
 * Ui answers before each click. A second test sends only non-beacon packets and checks that no
 * server gets set. Stop kills and disposes the process; both the test and Dispose call it, and it
 * returns at once when server is null.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SimpleNotesAndScreenshots.Tests
{
	// Finding the screenshot server stand-in by its beacon and taking screenshot pages from it
	public class ServerTests : IDisposable
	{
		readonly Form1 form;
		Process server;

		public ServerTests() { form = Ui.Start(); }

		public void Dispose()
		{
			Ui.Close(form);
			Stop();
		}

		int StartServer()
		{
			// Port 0 lets the OS choose a free port, which is read and then released so the server
			// can bind it.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ScreenServer.exe");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " Test Server");
			start.UseShellExecute = false;
			server = Process.Start(start);
			return port;
		}

		void Stop()
		{
			if (server == null)
				return;
			// Kill only if still running; the field is reset to null so a second Stop does
			// nothing.
			if (!server.HasExited)
				server.Kill();
			server.WaitForExit();
			server.Dispose();
			server = null;
		}

		NotesSerializationObjectV2 Doc { get { return Ui.Get<NotesSerializationObjectV2>(form, "NSO"); } }
		string Page { get { return Ui.Status(form, 1); } }
		void AssertScreenshot(int page)
		{
			using (Image image = Doc.getScreenIMAGE(page))
				Assert.Equal(Screen.PrimaryScreen.Bounds.Size, image.Size);
		}

		[Fact]
		public void FoundServerGivesScreenshotPagesUntilItStops()
		{
			string url = "http://127.0.0.1:" + StartServer();
			string ours = "Test Server   [ " + url + " ]";
			object listed = null;
			Ui.Answer(f =>   // Form8: picks ours, should other servers beacon too
			{
				// FindStringExact returns -1 when ours is missing, so Math.Max picks the first
				// entry. listed records what was chosen, so the assertion below shows any
				// mismatch.
				ListBox servers = Ui.Find<ListBox>(f, l => true);
				servers.SelectedIndex = Math.Max(0, servers.FindStringExact(ours));
				listed = servers.SelectedItem;
				Ui.Press("OK")(f);
			});
			Ui.Click(form, "menuServerFind");
			// The only dialog shown is the server list.
			Assert.Equal(new[] { "Available Servers" }, Ui.Titles);
			Assert.Equal(ours, listed);
			Assert.Equal(" Server is set.", Ui.Status(form, 0));
			Assert.Equal(url, Ui.Get<string>(form, "screenURL"));

			Ui.Click(form, "menuDocumentAppendScreenshot");
			Assert.Equal("Page 2 of 2", Page);
			AssertScreenshot(1);
			Ui.Call(form, "toolBar1_ButtonClick", form, new ToolBarButtonClickEventArgs(Ui.Get<ToolBarButton>(form, "appendScreenButton")));
			Assert.Equal("Page 3 of 3", Page);
			AssertScreenshot(2);

			// From page 1, Insert Screenshot puts the shot after it, making it page 2 of 4, and
			// page 1 keeps no image.
			Ui.Call(form, "gotoPage", 0);
			Ui.Click(form, "menuDocumentInsertScreenshot");
			Assert.Equal("Page 2 of 4", Page);
			AssertScreenshot(1);
			Assert.Null(Doc.getScreenIMAGE(0));
			Assert.Equal(" Ready", Ui.Status(form, 0));

			// With the server gone, appending shows "Server Not Available" and adds no page.
			Stop();
			Ui.Answer(Ui.Press("OK"));
			Ui.Click(form, "menuDocumentAppendScreenshot");
			Assert.EndsWith(": Server Not Available", Ui.Titles[1]);
			Assert.Equal("Page 2 of 4", Page);
		}

		[Fact]
		public void SearchWithoutBeaconLeavesTheServerNotSet()
		{
			// One OK is for "Server Not Found" after the search and one is for "Server Not Set" on
			// append.
			Ui.Answer(Ui.Press("OK"), Ui.Press("OK"));
			// Sends 20 one-byte packets 250 ms apart while the search runs on this thread; Join
			// waits for the sender to finish.
			Thread other = new Thread(() =>   // packets on the beacon port that are no beacon ("<port>,<description>")
			{
				using (UdpClient udp = new UdpClient())
					for (int i = 0; i < 20; i++, Thread.Sleep(250))
						udp.Send(new byte[] { (byte)'8' }, 1, "127.0.0.1", 17312);
			});
			other.Start();
			Ui.Click(form, "menuServerFind");
			other.Join();
			Ui.Click(form, "menuDocumentAppendScreenshot");
			Assert.Equal(2, Ui.Titles.Count);
			Assert.EndsWith(": Server Not Found", Ui.Titles[0]);
			Assert.EndsWith(": Server Not Set", Ui.Titles[1]);
			Assert.Equal(" Server not set...", Ui.Status(form, 0));
			Assert.Null(Ui.Get<string>(form, "screenURL"));
			Assert.Equal("Page 1 of 1", Page);
		}
	}
}
