/*
 * Drives the desktop client's forms end to end against the local sync service that ServiceTests
 * starts before each test and stops after it. Most tests first write a user's settings through
 * ServiceTests.Settings or Computer. They then open the main window through StartWindow, which
 * loads those settings and requires the start-up sequence to finish. Tests set static fields of
 * miniGUI such as usr, DoStartUpSequence, ContinueLoading and the Popup fields, and those values
 * outlive the test that set them. Results are checked by reading back the registry, the Favorites
 * folders and what the service returns.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MeldeRix;
using MeldeRixCore;
using Microsoft.Win32;
using NUnit.Framework;

namespace Tests
{
	/// <summary>The client's jobs from their start, as a user runs them, against the stand-in service.</summary>
	[TestFixture]
	public class JobTests
	{
		/// <summary>
		/// The main window opened by StartWindow, kept here so TearDown can dispose it even when an
		/// assertion fails partway through a test.
		/// </summary>
		miniGUI window;

		[SetUp]
		public void Start()
		{
			// Each test gets a freshly started server with the default version bounds, so
			// accounts, clients and shares made by one test do not reach the next.
			ServiceTests.StartServer();
		}

		[TearDown]
		public void Stop()
		{
			// Tests that never open the main window leave this null, so disposal is guarded.
			if (window != null)
				window.Dispose();
			// Cleared so a later TearDown cannot dispose the same window a second time.
			window = null;
			ServiceTests.Server.Stop();
		}

		/// <summary>As Main starts the window once the settings are there; returns when start-up ends.</summary>
		miniGUI StartWindow(string syncType)
		{
			// Clears the stored messages by default. WaitingMessagesFlashAndPopUpANotice calls the
			// two-argument form instead, so the message it seeds survives start-up.
			return StartWindow(syncType, true);
		}

		miniGUI StartWindow(string syncType, bool clearMessages)
		{
			if (clearMessages)
				new MeldeRixCore.MessageBox().ClearAll();
			// UserInfo.Populate must succeed here, so a test must have saved settings, for example
			// through ServiceTests.Settings, before calling this.
			miniGUI.usr = new UserInfo();
			Assert.IsTrue(miniGUI.usr.Populate());
			// The flag is raised before the window is built. The wait below only passes once the
			// window's start-up has cleared it again.
			miniGUI.DoStartUpSequence = true;
			window = new miniGUI(syncType);
			window.Init();
			window.Show();
			// The limit is 15000, and the check fails if the flag is still set then. Once start-up
			// has ended, the start-up panel must also be hidden.
			Assert.IsTrue(Ui.Pump(() => !miniGUI.DoStartUpSequence, 15000), "start-up ends");
			Assert.IsFalse(Ui.Get<Panel>(window, "pnlStartup").Visible);
			return window;
		}

		static string ServerStructure()
		{
			// Asks the service for the user's stored folder tree, so tests can check whether a
			// bookmark name has reached the server.
			UserInfo alice = ServiceTests.Account("alice", "secret1");
			return new WebServiceInterface(alice).GetStructure(alice).Message;
		}

		[Test]
		public void FirstRunLeavesTheSettingsThatPopulateReads()
		{
			// DeleteSubKeyTree throws when the key is absent, so the key is created first. The
			// deletion then always runs and leaves no saved settings, which Populate must report
			// as false.
			Registry.CurrentUser.CreateSubKey(@"Software\Skymarks").Close();
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\Skymarks");
			UserInfo usr = new UserInfo();
			Assert.IsFalse(usr.Populate());
			Login login = new Login(usr);
			login.Show();
			Ui.Type(login, "txtUser", "alice");
			Ui.Type(login, "txtPwd", "wrong");
			// The first attempt uses a wrong password. The form must show "Incorrect Login" and
			// stay open until the correct password is tried.
			Ui.Click(login, "AbtnLogin_Click");
			Assert.IsTrue(Ui.Pump(() => Ui.Get<Label>(login, "lblError").Text != "", 10000));
			Assert.AreEqual("Incorrect Login", Ui.Get<Label>(login, "lblError").Text);
			Ui.Type(login, "txtPwd", "secret1");
			Ui.Click(login, "AbtnLogin_Click");
			Assert.IsTrue(Ui.Pump(() => !login.Visible, 10000), "closes after the login");
			FirstSync sync = new FirstSync();
			sync.Show();
			Ui.Get<RadioButton>(sync, "rbServer").Checked = true;
			Ui.Click(sync, "AbtnContinue_Click");
			// Choosing the server option on the first-sync form is recorded in the static
			// InitialSyncType that the main window later reads.
			Assert.AreEqual("server", miniGUI.InitialSyncType);
			FirstPrefs prefs = new FirstPrefs(usr);
			prefs.Show();
			Ui.Get<CheckBox>(prefs, "chkStartup").Checked = true;
			Ui.Get<DomainUpDown>(prefs, "updnPoll").Text = "30";
			Ui.Get<RadioButton>(prefs, "rbBroadband").Checked = true;
			Ui.Click(prefs, "abtnApply_Click");
			// Applying the first preferences must leave ContinueLoading set, so start-up goes on
			// to the main window.
			Assert.IsTrue(miniGUI.ContinueLoading);

			UserInfo saved = new UserInfo();
			Assert.IsTrue(saved.Populate());
			Assert.AreEqual("alice", saved.GetUser());
			// The saved password is the MD5 of the name followed by the password, here "alice" +
			// "secret1" = "alicesecret1". The raw registry value must not contain that hash.
			Assert.AreEqual(saved.GetMd5Sum("alicesecret1"), saved.GetPassword());
			StringAssert.DoesNotContain(saved.GetPassword(), Registry.CurrentUser.OpenSubKey(@"Software\Skymarks").GetValue("Pwd").ToString(), "kept encrypted");
			// A poll only succeeds with a client ID the service issued, so this shows that logging
			// in registered the client and saved its ID.
			Assert.IsFalse(new WebServiceInterface(saved).Poll(saved).IsError, "a registered client ID");
			Assert.AreEqual("30", saved.GetSyncInterval());
			Assert.IsTrue(saved.GetIsBroadBand());
			// Ticking the start-up box must have added a Run entry for the program.
			Assert.IsNotNull(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("Skymarks"));

			FirstSync cancelled = new FirstSync();
			cancelled.Show();
			Ui.Click(cancelled, "abtnCancel_Click");
			Assert.IsFalse(miniGUI.ContinueLoading, "cancel ends the program");
			// ContinueLoading is static. It is set back to true because cancelling cleared it, and
			// later tests would otherwise start with it false.
			miniGUI.ContinueLoading = true;
		}

		[TestCase("full")]
		[TestCase("server")]
		[TestCase("client")]
		public void StartUpEndsForEachFirstSync(string syncType)
		{
			// A local bookmark is written before start-up to show which way each first-sync type
			// moves data.
			string fav = ServiceTests.Settings("alice", "secret1");
			TestEnv.WriteUrl(Path.Combine(fav, "Local.url"), "http://local.example/");
			StartWindow(syncType);
			Assert.AreEqual(101, window.Height, "starts shrunk");
			// For "full" and "server" the Local bookmark ends up both on the server and on disk.
			// For "client" it ends up on neither.
			Assert.AreEqual(syncType != "client", ServerStructure().Contains("<name>Local</name>"));
			Assert.AreEqual(syncType != "client", File.Exists(Path.Combine(fav, "Local.url")));
		}

		[Test]
		public void WaitingMessagesFlashAndPopUpANotice()
		{
			ServiceTests.Settings("alice", "secret1");
			new MeldeRixCore.MessageBox().ClearAll();
			// One unread message is seeded before start-up. StartWindow is then told not to clear
			// messages, so the window finds it waiting.
			new MeldeRixCore.MessageBox().ProcessMessages("<?xml version=\"1.0\"?><skymark><transaction/><messages><message id=\"1\" type=\"202\" status=\"new\" timestamp=\"638000000000000000\">"
				+ "<title>Accepted</title><text>bob accepted</text><custom1>bob</custom1><custom2>4</custom2></message></messages></skymark>");
			StartWindow("full", false);
			CustomUIControls.TaskbarNotifier notice = Ui.Get<CustomUIControls.TaskbarNotifier>(window, "tbNotify");
			Assert.IsTrue(Ui.Pump(() => notice.Visible, 5000), "the notice pops up");
			// The flashing is driven by a timer field of the window, so its Enabled flag is what
			// shows the icon flashing.
			Assert.IsTrue(Ui.Get<System.Timers.Timer>(window, "FlasherTimer").Enabled, "the message icon flashes");
			// The message store outlives the test and is cleared so later tests start empty.
			new MeldeRixCore.MessageBox().ClearAll();
		}

		[Test]
		public void LiveTrackingPostsAChangeAbout10SecondsLater()
		{
			string fav;
			// A full sync is run first, so the only change left to post is the bookmark written
			// afterwards.
			Assert.IsFalse(ServiceTests.Computer("alice", "secret1", out fav).SyncFull().IsError, "the start-up sync");
			TestEnv.WriteUrl(Path.Combine(fav, "Tracked.url"), "http://tracked.example/");
			// The bookmark must still be missing from the server after the 7000 limit and must
			// appear within the next 8000. This brackets the roughly ten-second delay named by the
			// test.
			Assert.IsFalse(Ui.Pump(() => ServerStructure().Contains("Tracked"), 7000), "not before the delay");
			Assert.IsTrue(Ui.Pump(() => ServerStructure().Contains("Tracked"), 8000));
		}

		[Test]
		public void PassivePollAppliesAnotherComputersChange()
		{
			string fav = ServiceTests.Settings("alice", "secret1");
			StartWindow("full");
			string otherFav;
			// A second computer of the same user gets its own folder and client ID. Its full sync
			// is what puts FromOther on the server.
			MeldeRixCore.MeldeRix other = ServiceTests.Computer("alice", "secret1", out otherFav);
			TestEnv.WriteUrl(Path.Combine(otherFav, "FromOther.url"), "http://other.example/");
			Assert.IsFalse(other.SyncFull().IsError);
			// The window's passive poll is run by name. It must fetch the other computer's change
			// and write FromOther.url into this computer's folder.
			Ui.Call(window, "doPassivePoll", null, null);
			Assert.IsTrue(Ui.Pump(() => File.Exists(Path.Combine(fav, "FromOther.url")), 10000));
		}

		[Test]
		public void PreferencesAreSavedToTheRegistry()
		{
			ServiceTests.Settings("alice", "secret1");
			StartWindow("full");
			Ui.Get<CheckBox>(window, "chkStartup").Checked = true;
			Ui.Get<CheckBox>(window, "chkNewVersion").Checked = false;
			Ui.Get<DomainUpDown>(window, "updnPoll").Text = "120";
			Ui.Get<RadioButton>(window, "rbBroadband").Checked = true;
			// Applying the preferences shows a form. This handler closes any form it is given, and
			// it is stopped once Apply has returned.
			System.Windows.Forms.Timer answer = Ui.Answer(f => f.Close());
			string folder = Directory.GetCurrentDirectory();
			// The current folder is moved away during Apply. The Run entry below must still be
			// built from the application's base directory, not from the current folder.
			Directory.SetCurrentDirectory(TestEnv.Home);
			Ui.Click(window, "abtnApply_Click");
			Directory.SetCurrentDirectory(folder);
			answer.Stop();
			UserInfo saved = new UserInfo();
			Assert.IsTrue(saved.Populate());
			Assert.AreEqual("120", saved.GetSyncInterval());
			Assert.IsTrue(saved.GetIsBroadBand());
			Assert.IsFalse(saved.GetCheckNewVersion());
			Assert.IsTrue(saved.GetLaunchWithWindows());
			Assert.AreEqual("\"" + AppDomain.CurrentDomain.BaseDirectory + "Obvotor.exe\"", Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("Skymarks"), "the program, wherever it was started from");
			// Unticking start-up and applying again must remove the Run entry altogether, not just
			// change it.
			Ui.Get<CheckBox>(window, "chkStartup").Checked = false;
			answer = Ui.Answer(f => f.Close());
			Ui.Click(window, "abtnApply_Click");
			answer.Stop();
			Assert.IsNull(Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("Skymarks"));
		}

		[Test]
		public void ChangePasswordFromThePrefsPanel()
		{
			ServiceTests.Settings("alice", "secret1");
			StartWindow("full");
			// The change-password form is filled with the old and new passwords and confirmed from
			// inside the handler, so the click below returns only after the form is dealt with.
			System.Windows.Forms.Timer answer = Ui.Answer(delegate(Form f) {
				Ui.Type(f, "txtOld", "secret1");
				Ui.Type(f, "txtNew", "newsecret");
				Ui.Click(f, "AbtnOK_Click");
			});
			Ui.Click(window, "abtnChangePwd_Click");
			// The expected saved value is the hash of "alice" + "newsecret", built the same way
			// Account builds any password.
			UserInfo alice = ServiceTests.Account("alice", "newsecret");
			// The settings are reloaded on each check, because the new password may be saved after
			// the click returns.
			Assert.IsTrue(Ui.Pump(() => { UserInfo saved = new UserInfo(); saved.Populate(); return saved.GetPassword() == alice.GetPassword(); }, 10000), "the new password is saved");
			answer.Stop();
			// The service must also accept the new password, not only the local settings.
			Assert.IsFalse(new WebServiceInterface(alice).Login(alice).IsError);
		}

		[Test]
		public void AcceptingAShareInviteWritesTheSharedFolder()
		{
			string aliceFav;
			MeldeRixCore.MeldeRix alice = ServiceTests.Computer("alice", "secret1", out aliceFav);
			TestEnv.WriteUrl(Path.Combine(aliceFav, "Sports/Bike.url"), "http://bike.example/");
			alice.SyncFull();
			// CreateShare returns the new share's ID as its message text. The invite sent with
			// that ID reaches bob's next poll.
			long id = long.Parse(alice.CreateShare("Sports", "alice's Sports", false, true).Message);
			alice.SendShareInvite(id, "bob", "");
			string bobFav;
			MeldeRixCore.MeldeRix bob = ServiceTests.Computer("bob", "secret2", out bobFav);
			new MeldeRixCore.MessageBox().ClearAll();
			bob.Poll();
			// A second message with ID 900 is added, so the message window holds the invite plus
			// one other message.
			new MeldeRixCore.MessageBox().ProcessMessages("<?xml version=\"1.0\"?><skymark><transaction/><messages><message id=\"900\" type=\"202\" status=\"new\" timestamp=\"638000000000000000\">"
				+ "<title>Note</title><text>Another message</text><custom1></custom1><custom2></custom2></message></messages></skymark>");
			MessageWin messages = new MessageWin(bob);
			messages.Show();
			Button accept = Ui.Get<Button>(messages, "AbtnAccept");
			// The order of the two messages is not fixed, so the test first notes which button
			// leads away from the invite. If the invite is not shown, it steps to it.
			string other = accept.Visible ? "picBtnNext_Click" : "picBtnPrev_Click";
			if (!accept.Visible)
				Ui.Click(messages, "picBtnNext_Click");
			Assert.IsTrue(accept.Visible);
			Ui.Click(messages, "AbtnAccept_Click");
			// The window moves to the other message right after Accept is clicked. The reply must
			// still act on the invite and not on the message now shown.
			Ui.Click(messages, other);
			Assert.IsFalse(accept.Visible, "moved to the other message before the reply");
			// Accepted shares are written under "Skymarks Shares", in a folder named after the
			// share.
			string shared = Path.Combine(bobFav, "Skymarks Shares/alice's Sports/Bike.url");
			Assert.IsTrue(Ui.Pump(() => File.Exists(shared), 10000));
			// Accepting deletes only the invite, leaving exactly the message with ID 900.
			Assert.IsTrue(Ui.Pump(() => new MeldeRixCore.MessageBox().GetMessages().Count == 1, 5000), "the invite is deleted");
			Assert.AreEqual("900", ((SkyMessage)new MeldeRixCore.MessageBox().GetMessages()[0]).ID, "the other message stays");
			messages.Dispose();
		}

		[Test]
		public void SharePanelCreatesAShareAndInvitesOnlyOnSend()
		{
			string fav = ServiceTests.Settings("alice", "secret1");
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Bike.url"), "http://bike.example/");
			StartWindow("full");
			UserInfo alice = ServiceTests.Account("alice", "secret1");
			UserInfo bob = ServiceTests.Registered("bob", "secret2");
			// The please-wait panel covers the share tab while the share data loads. Its hiding is
			// the sign that loading is done.
			Panel wait = Ui.Get<Panel>(window, "pnlPleaseWait");
			Ui.Call(window, "doShareTab");
			Assert.IsTrue(Ui.Pump(() => !wait.Visible, 10000));
			Ui.Get<ComboBox>(window, "cmbFolder").SelectedItem = "Sports";
			System.Windows.Forms.Timer answer = Ui.Answer(f => f.Close());
			Ui.Type(window, "txtShareName", "alice/Sports");
			Ui.Click(window, "aBtnApplyShare_Click");
			Ui.Pump(() => false, 1000);
			// The name "alice/Sports" holds a slash, so no share may have been created on the
			// server.
			Assert.AreEqual(0, new MeldeRixCore.MeldeRix().ProcessShareInfo(new WebServiceInterface(alice).GetSharingInfo(alice).Message).Count, "an illegal character within the name");
			Ui.Type(window, "txtShareName", "Sports share");
			Ui.Click(window, "aBtnApplyShare_Click");
			// A share counts as created once the window's sharePaths list holds "Sports" and the
			// wait panel is hidden again.
			Assert.IsTrue(Ui.Pump(() => Ui.Get<System.Collections.ArrayList>(window, "sharePaths").Contains("Sports") && !wait.Visible, 10000), "shared");
			answer.Stop();

			// These static popup values are set before the invite button is clicked.
			miniGUI.PopupCancel = false;
			miniGUI.PopupCustom1 = "bob";
			// The first invite attempt closes the invite form without sending, so bob's poll must
			// carry no message.
			answer = Ui.Answer(f => Ui.Click(f, "AbtnClose_Click"));
			Ui.Click(window, "abtnInviteSubscriber_Click");
			Ui.Pump(() => false, 1000);
			answer.Stop();
			// Counts the "<message " tags in bob's poll reply. Zero means no invite was queued.
			Assert.AreEqual(0, new WebServiceInterface(bob).Poll(bob).Message.Split(new string[] { "<message " }, StringSplitOptions.None).Length - 1, "cancelled: no invite");
			// The invite form gets bob's name and is sent. Any other form that opens is closed.
			answer = Ui.Answer(delegate(Form f) {
				if (f is frmShare) { Ui.Type(f, "rtbUsers", "bob"); Ui.Click(f, "AbtnSend_Click"); } else f.Close();
			});
			Ui.Click(window, "abtnInviteSubscriber_Click");
			bool sent = false;
			// The latch keeps a sighting of the type 201 message, so a later poll that no longer
			// carries it cannot turn the result back to false.
			Ui.Pump(() => sent = sent || new WebServiceInterface(bob).Poll(bob).Message.Contains("type=\"201\""), 10000);
			Ui.Pump(() => false, 1500);
			answer.Stop();
			Assert.IsTrue(sent);
		}

		[Test]
		public void ErrLoginLogsInWithEnterAndOpensItsLinks()
		{
			UserInfo user = ServiceTests.Registered("alice", "secret1");
			// A stale password makes the settings wrong, so the login form can be used to correct
			// them.
			user.SetPassword("stale");
			ErrLogin login = new ErrLogin(user);
			login.Show();
			Ui.Type(login, "txtUser", "alice");
			TextBox pwd = Ui.Get<TextBox>(login, "txtPwd");
			pwd.Text = "secret1";
			// OnKeyPress is protected, so it is invoked through reflection to deliver the Return
			// key to the password box as a keypress.
			typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(pwd, new object[] { new KeyPressEventArgs((char)Keys.Return) });
			Assert.IsTrue(Ui.Pump(() => !login.Visible, 10000), "Enter logs in");
			// A successful login stores the hash of the name and password in the UserInfo passed
			// to the form.
			Assert.AreEqual(user.GetMd5Sum("alicesecret1"), user.GetPassword());
			// The plain password typed into the form is left in the static PopupCustom2.
			Assert.AreEqual("secret1", miniGUI.PopupCustom2);

			login = new ErrLogin(user);
			// Both links are clicked through the protected OnLinkClicked. The browser log must
			// then show the password-recovery page and the service URL.
			foreach (string link in new string[] { "linkRegister", "linkForgetPWD" })
				typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(Ui.Get<LinkLabel>(login, link), new object[] { new LinkLabelLinkClickedEventArgs(null) });
			Assert.IsTrue(Ui.Pump(() => TestEnv.BrowserLog().Contains("/RecoverPassword.aspx"), 5000));
			StringAssert.Contains(user.GetSkyURL(), TestEnv.BrowserLog());
			login.Dispose();

			// The HTTP open command is removed for this check and put back in finally. Without the
			// restore, later tests would run with no default browser registered.
			RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command");
			string browser = (string)command.GetValue(null);
			command.Close();
			Registry.ClassesRoot.DeleteSubKeyTree(@"HTTP\shell\open\command");
			try
			{
				// With no open command, getDefaultBrowser must return an empty string rather than
				// fail.
				Assert.AreEqual("", new Win32ClientUtil(user).getDefaultBrowser(), "no browser registered");
			}
			finally
			{
				Registry.ClassesRoot.CreateSubKey(@"HTTP\shell\open\command").SetValue(null, browser);
			}
		}

		[Test]
		public void WindowSearchesShrinksExpandsDragsHidesAndShows()
		{
			string fav = ServiceTests.Settings("alice", "secret1");
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Mountain Bike.url"), "http://bike.example/");
			StartWindow("full");
			TextBox search = Ui.Get<TextBox>(window, "txtSearch");
			search.Text = "bike";
			// Character 13 is Enter, which runs the search for "bike" over the Favorites folder.
			Ui.Call(window, "txtSearch_KeyPress", search, new KeyPressEventArgs((char)13));
			ListBox results = Ui.Get<ListBox>(window, "listSearchResults");
			CollectionAssert.AreEqual(new string[] { "Mountain Bike" }, results.Items);
			// Showing search results grows the window from its shrunk 101 to 436.
			Assert.AreEqual(436, window.Height, "the results panel expands the window");
			results.SelectedIndex = 0;
			Ui.Click(window, "listSearchResults_DoubleClick");
			Assert.IsTrue(Ui.Pump(() => TestEnv.BrowserLog().Contains("http://bike.example/"), 5000), "opens in the browser");

			Ui.Click(window, "picShrinkSync_Click");
			Assert.AreEqual(101, window.Height);
			Ui.Click(window, "picExpand_Click");
			Assert.IsTrue(Ui.Get<Panel>(window, "pnlSyncDetails").Visible);
			Ui.Click(window, "mnuHelp_Click");
			Assert.IsTrue(Ui.Get<Panel>(window, "pnlHelpDetails").Visible);
			StringAssert.Contains("Version", Ui.Get<RichTextBox>(window, "rtbAbout").Text);
			Ui.Call(window, "linkHelp_LinkClicked", null, null);
			Assert.IsTrue(Ui.Pump(() => TestEnv.BrowserLog().Contains("/help/"), 5000));

			System.Drawing.Point before = window.Location;
			// The drag starts with the mouse 10 pixels in from the window's corner. After the move
			// the window must sit at the current cursor position minus 10 on each axis.
			Ui.Call(window, "miniGUI_MouseDown", window, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Ui.Call(window, "miniGUI_MouseMove", window, new MouseEventArgs(MouseButtons.Left, 0, 10, 10, 0));
			Ui.Call(window, "miniGUI_MouseUp", window, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
			Assert.AreEqual(new System.Drawing.Point(Control.MousePosition.X - 10, Control.MousePosition.Y - 10), window.Location, "dragged from " + before);

			// The broken-link check opens a form whose Close button is clicked from the handler.
			// Afterwards the Sync button and the window must be enabled again.
			System.Windows.Forms.Timer answer = Ui.Answer(f => Ui.Click(f, "abtnClose_Click"));
			Ui.Click(window, "abtnCheck404_Click");
			answer.Stop();
			Assert.IsTrue(Ui.Get<Button>(window, "abtnSync").Enabled && window.Enabled, "usable after the broken-link check closes");

			// Hiding removes the window from view, and double-clicking the tray icon must show it
			// again.
			Ui.Click(window, "mnuHide_Click");
			Assert.IsFalse(window.Visible);
			Ui.Click(window, "SkyNotifyIcon_DoubleClick");
			Assert.IsTrue(window.Visible);
		}
	}
}
