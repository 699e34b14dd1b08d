using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using MeldeRix;
using MeldeRixCore;
using NUnit.Framework;

namespace Tests
{
	/// <summary>The client's windows, under Xvfb, against the sync service's stand-in.</summary>
	[TestFixture]
	public class ClientTests
	{
		[SetUp]
		public void Start()
		{
			ServiceTests.StartServer();
		}

		[TearDown]
		public void Stop()
		{
			ServiceTests.Server.Stop();
		}

		/// <summary>
		/// Shows the form and pumps the pending window messages once with DoEvents so the show
		/// takes effect. It then asserts Visible, using the form's Name as the failure text, and
		/// closes and disposes the form so nothing stays open into the next check.
		/// </summary>
		static void Opens(Form form)
		{
			form.Show();
			Application.DoEvents();
			Assert.IsTrue(form.Visible, form.Name);
			form.Close();
			form.Dispose();
		}

		[Test]
		public void EveryWindowOpensWithItsResources()
		{
			string fav;
			MeldeRixCore.MeldeRix sky = ServiceTests.Computer("alice", "secret1", out fav);
			// Fresh MessageBox instances are created throughout, and the test relies on them
			// sharing stored messages. Clearing first means the window sees only the single type
			// 201 message loaded next, whose custom1 "bob" is expected in labFrom.
			new MeldeRixCore.MessageBox().ClearAll();
			new MeldeRixCore.MessageBox().ProcessMessages("<?xml version=\"1.0\"?><skymark><transaction/><messages><message id=\"1\" type=\"201\" status=\"new\" timestamp=\"638000000000000000\">"
				+ "<title>Invite</title><text>Join</text><custom1>bob</custom1><custom2>4</custom2></message></messages></skymark>");
			MessageWin messages = new MessageWin(sky);
			Assert.AreEqual("bob", Ui.Get<Label>(messages, "labFrom").Text);
			Assert.IsNotNull(Ui.Get<PictureBox>(messages, "picBtnNext").Image);
			Opens(messages);
			// With the box emptied again, a new window has no message to act on, so the accept,
			// decline and install buttons and the navigation panel are expected to stay hidden.
			new MeldeRixCore.MessageBox().ClearAll();
			MessageWin empty = new MessageWin(sky);
			empty.Show();
			foreach (string control in new string[] { "AbtnAccept", "AbtnDecline", "AbtnInstall", "pnlNav" })
				Assert.IsFalse(Ui.Get<Control>(empty, control).Visible, control + ": nothing to act upon");
			empty.Dispose();
			Opens(new CheckURL(sky));
			Opens(new ErrLogin(sky.User));
			Opens(new frmShare(sky, 1));
			Opens(new Login(sky.User));
			Opens(new FirstSync());
			Opens(new FirstPrefs(sky.User));
			Opens(new ChangePassword(sky, sky.User));
		}

		[Test]
		public void SearchFindsBookmarksInTheFavoritesFolder()
		{
			string fav;
			MeldeRixCore.MeldeRix sky = ServiceTests.Computer("alice", "secret1", out fav);
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Mountain Bike.url"), "http://bike.example/");
			TestEnv.WriteUrl(Path.Combine(fav, "News.url"), "http://paper.example/");
			System.Collections.ArrayList results = sky.SearchBookmarks("bike", true, true);
			Assert.AreEqual(1, results.Count);
			Assert.AreEqual("Mountain Bike", ((ClientSearchResult)results[0]).Name);
			Assert.AreEqual("http://bike.example/", ((ClientSearchResult)results[0]).URL);
		}

		[Test]
		public void CheckUrlFindsAndRemovesABrokenLink()
		{
			string fav;
			MeldeRixCore.MeldeRix sky = ServiceTests.Computer("alice", "secret1", out fav);
			// Two free ports are taken. The first gets a listener that answers exactly one
			// request, since BeginGetContext is called only once. The second port has nothing
			// listening, so its link is refused and counts as dead.
			string good = "http://127.0.0.1:" + UpdaterTests.FreePort() + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(good);
			listener.Start();
			listener.BeginGetContext(delegate(IAsyncResult ar) { listener.EndGetContext(ar).Response.Close(); }, null);
			TestEnv.WriteUrl(Path.Combine(fav, "Good.url"), good);
			TestEnv.WriteUrl(Path.Combine(fav, "Dead/Refused.url"), "http://127.0.0.1:" + UpdaterTests.FreePort() + "/");
			CheckURL check = new CheckURL(sky);
			check.Show();
			// While the scan runs, any change made to a control from another thread throws instead
			// of passing unnoticed. The setting is turned back off straight after the wait.
			Control.CheckForIllegalCrossThreadCalls = true;
			Ui.Click(check, "abtnCheck_Click");
			Button remove = Ui.Get<Button>(check, "abtnRemove");
			// The removal button becoming enabled is taken as the end of the scan, and 20000 is
			// the limit passed to Pump for the wait.
			bool ended = Ui.Pump(() => remove.Enabled, 20000);
			Control.CheckForIllegalCrossThreadCalls = false;
			Assert.IsTrue(ended, "the scan ends, its threads changing the form on its own thread");
			listener.Close();
			ListBox found = Ui.Get<ListBox>(check, "list404");
			Assert.AreEqual(1, found.Items.Count);
			// The dead link is listed by its folder and name joined with a backslash, without the
			// .url extension.
			Assert.AreEqual("Dead\\Refused", found.Items[0]);
			Ui.Click(check, "abtnRemove_Click");
			Assert.IsFalse(File.Exists(Path.Combine(fav, "Dead/Refused.url")));
			Assert.IsTrue(File.Exists(Path.Combine(fav, "Good.url")));
			check.Dispose();
		}
	}
}
