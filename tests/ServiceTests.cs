/*
 * Exercises the client's web-service layer and its sync engine against a local service. SetUp
 * starts the service afresh and TearDown stops it. Account, Registered, Settings and Computer
 * build up a user in steps: a hashed password, then a service-issued client ID, then saved
 * settings with a new Favorites folder, then an initialised sync engine. The static Server is
 * shared with JobTests, which starts and stops it the same way. Events and Event build the XML
 * that Sync and Event send, and EventCount reads poll replies.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using MeldeRixCore;
using NUnit.Framework;

namespace Tests
{
	/// <summary>
	/// The client's web-service calls against the sync service's stand-in, started afresh for each
	/// test on the port of the tests' config.
	/// </summary>
	[TestFixture]
	public class ServiceTests
	{
		/// <summary>
		/// Set by StartServer and read by each TearDown and by the feedback test. Only one server
		/// runs at a time.
		/// </summary>
		public static SkyMarksServer.Program Server;

		public static void StartServer(string latest = "0.0.0.0", string minimum = "0.0.0.0")
		{
			string users = Path.Combine(TestEnv.Repo, "stubs/SkyMarksServer/users.txt");
			Server = SkyMarksServer.Program.Start(new string[] { "127.0.0.1", "18080", latest, minimum, users });
		}

		[SetUp]
		public void Start()
		{
			StartServer();
		}

		[TearDown]
		public void Stop()
		{
			Server.Stop();
		}

		public static UserInfo Account(string name, string password)
		{
			UserInfo user = new UserInfo();
			user.SetUser(name);
			// The password is stored as the MD5 of the name followed by the password, for example
			// "nobody" + "secret1". A wrong name therefore also changes the hash.
			user.SetPassword(user.GetMd5Sum(name + password));
			return user;
		}

		public static UserInfo Registered(string name, string password)
		{
			UserInfo user = Account(name, password);
			// RegisterClient returns the new client ID as text. Each call issues a fresh ID, even
			// for the same user.
			user.SetClientID(long.Parse(new WebServiceInterface(user).RegisterClient(user).Message));
			return user;
		}

		/// <summary>The settings of a computer of the user: its own Favorites folder and client ID.</summary>
		public static string Settings(string name, string password)
		{
			// Each call makes its own Favorites folder and points the registry's Favorites value
			// at it. The latest call decides which folder the client reads.
			string fav = TestEnv.NewFolder("fav");
			TestEnv.SetFavorites(fav);
			UserInfo user = Registered(name, password);
			user.SetFavHome(fav);
			user.Save();
			return fav;
		}

		/// <summary>A computer of the user, as MeldeRix.Init reads it from its settings.</summary>
		public static MeldeRixCore.MeldeRix Computer(string name, string password, out string fav)
		{
			fav = Settings(name, password);
			MeldeRixCore.MeldeRix sky = new MeldeRixCore.MeldeRix();
			// Init must succeed reading the settings just saved. Otherwise the test stops here.
			Assert.IsTrue(sky.Init());
			return sky;
		}

		static int EventCount(ServerResponse poll)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(poll.Message);
			// Counts only event nodes under the transaction element, so a poll with no changes
			// gives 0.
			return doc.SelectNodes("/skymark/transaction/event").Count;
		}

		static string Events(UserInfo user, params SkyEvent[] events)
		{
			// The events are wrapped with the user's name and client ID, which the service checks.
			// A wrong client ID is refused with 103.
			return new SyncManager().Events2Xml(new ArrayList(events), user.GetUser(), user.GetClientID().ToString(), 0);
		}

		static SkyEvent Event(EventTypes type, string name, string contents)
		{
			SkyEvent e = new SkyEvent();
			e.SetTheType(type);
			e.SetNewName(name);
			// The old name is empty, as for a new item rather than a rename.
			e.SetOldName("");
			e.SetContents(contents);
			return e;
		}

		[Test]
		public void LoginChecksUserAndPassword()
		{
			UserInfo alice = Account("alice", "secret1");
			WebServiceInterface ws = new WebServiceInterface(alice);
			Assert.AreEqual("SUCCESS", ws.Login(alice).Message);
			// An unknown user gives 101, and a known user with a wrong password gives 102.
			Assert.AreEqual(101, ws.Login(Account("nobody", "secret1")).ErrorCode);
			Assert.AreEqual(102, ws.Login(Account("alice", "wrong")).ErrorCode);
		}

		[Test]
		public void ClientsGetTheirOwnIdsAndUnknownOnesAreRefused()
		{
			UserInfo a = Registered("alice", "secret1");
			UserInfo b = Registered("alice", "secret1");
			Assert.AreNotEqual(a.GetClientID(), b.GetClientID());
			b.SetClientID(999);
			Assert.AreEqual(103, new WebServiceInterface(b).Poll(b).ErrorCode);
			UserInfo bob = Registered("bob", "secret2");
			bob.SetClientID(a.GetClientID());
			// A registered ID used by a different user is refused just like an unknown ID.
			Assert.AreEqual(103, new WebServiceInterface(bob).Sync(bob, Events(bob)).ErrorCode, "another user's client");
		}

		[Test]
		public void SyncAndEventReachTheOtherClientOnce()
		{
			UserInfo a = Registered("alice", "secret1");
			UserInfo b = Registered("alice", "secret1");
			WebServiceInterface ws = new WebServiceInterface(a);
			Assert.AreEqual("SUCCESS", ws.Sync(a, Events(a, Event(EventTypes.AddCategory, "Sports", ""),
				Event(EventTypes.AddBookmark, "Sports|Bike", "[InternetShortcut]\nURL=http://bike.example/"))).Message);
			Assert.AreEqual(2, EventCount(ws.Poll(b)));
			// Events are handed to each other client once. A second poll by b, or a poll by the
			// sender a, gets none.
			Assert.AreEqual(0, EventCount(ws.Poll(b)), "handed over once");
			Assert.AreEqual(0, EventCount(ws.Poll(a)), "not back to the sender");
			Assert.AreEqual("SUCCESS", ws.Event(a, Events(a, Event(EventTypes.AddBookmark, "Run", "[InternetShortcut]\nURL=http://run.example/"),
				Event(EventTypes.DeleteCategory, "Sports", ""))).Message);
			Assert.AreEqual(2, EventCount(ws.Poll(b)));
			string structure = ws.GetStructure(a).Message;
			StringAssert.Contains("<name>Run</name>", structure);
			// Deleting the Sports category removed it and its bookmark from the stored structure,
			// leaving Run.
			StringAssert.DoesNotContain("Sports", structure);
		}

		[Test]
		public void TwoComputersOfOneUserSync()
		{
			string favA, favB;
			MeldeRixCore.MeldeRix a = Computer("alice", "secret1", out favA);
			TestEnv.WriteUrl(Path.Combine(favA, "Sports/Bike.url"), "http://bike.example/");
			// Replacing the server with a's folder puts Bike on the server. b's full sync then
			// merges it with b's own News.
			Assert.IsFalse(a.SyncReplaceServer().IsError);

			MeldeRixCore.MeldeRix b = Computer("alice", "secret1", out favB);
			TestEnv.WriteUrl(Path.Combine(favB, "News.url"), "http://news.example/");
			Assert.IsFalse(b.SyncFull().IsError);
			Assert.IsTrue(File.Exists(Path.Combine(favB, "Sports/Bike.url")), "merged from the server");

			Assert.IsFalse(a.Poll().IsError);
			Assert.IsTrue(File.Exists(Path.Combine(favA, "News.url")), "the other computer's change");

			File.Delete(Path.Combine(favB, "News.url"));
			TestEnv.WriteUrl(Path.Combine(favB, "Local.url"), "http://local.example/");
			// Replacing the local folder with the server's copy brings back the deleted News and
			// drops Local, which was never sent.
			Assert.IsFalse(b.SyncReplaceLocal().IsError);
			Assert.IsTrue(File.Exists(Path.Combine(favB, "News.url")));
			Assert.IsFalse(File.Exists(Path.Combine(favB, "Local.url")));
		}

		[Test]
		public void ChangePasswordNeedsFiveCharacters()
		{
			UserInfo alice = Account("alice", "secret1");
			WebServiceInterface ws = new WebServiceInterface(alice);
			// " abc " is refused with 401 while "newpass " is accepted and then logs in as
			// "newpass". This shows the new password is trimmed before its length is checked,
			// leaving 3 characters against the 5 needed.
			Assert.AreEqual(401, ws.ChangePassword(alice, alice.GetPassword(), " abc ").ErrorCode);
			Assert.AreEqual("SUCCESS", ws.ChangePassword(alice, alice.GetPassword(), "newpass ").Message);
			Assert.AreEqual(102, ws.Login(alice).ErrorCode);
			Assert.IsFalse(ws.Login(Account("alice", "newpass")).IsError);
		}

		[Test]
		public void VersionCheckComparesWithLatestAndMinimum()
		{
			Server.Stop();
			StartServer("2.0", "1.0");
			UserInfo alice = Account("alice", "secret1");
			WebServiceInterface ws = new WebServiceInterface(alice);
			Assert.AreEqual("ok", ws.VersionCheck("2.0.0.0").Message);
			Assert.AreEqual("optional", ws.VersionCheck("1.5").Message);
			Assert.AreEqual("mandatory", ws.VersionCheck("0.9").Message);
			UserInfo client = Registered("alice", "secret1");
			new MessageBox().ClearAll();
			new MessageBox().ProcessMessages(ws.Poll(client).Message);
			// With a newer version available, a client's poll also carries a message of type 401.
			Assert.AreEqual("401", ((SkyMessage)new MessageBox().GetMessages()[0]).Type, "the poll tells of the new version");
			new MessageBox().ClearAll();
		}

		[Test]
		public void SharingAFolder()
		{
			string fav;
			MeldeRixCore.MeldeRix alice = Computer("alice", "secret1", out fav);
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Bike.url"), "http://bike.example/");
			alice.SyncFull();
			// Sharing a folder that does not exist gives 201.
			Assert.AreEqual(201, alice.CreateShare("Nowhere", "x", false, true).ErrorCode);
			long id = long.Parse(alice.CreateShare("Sports", "alice's Sports", false, true).Message);
			Assert.AreEqual("SUCCESS", alice.RenameShare(id, "Bikes").Message);
			SkyShare share = (SkyShare)alice.ProcessShareInfo(alice.GetSharingInfo().Message)[0];
			Assert.AreEqual("Bikes", share.GetName());
			Assert.AreEqual("Sports", share.GetPath());
			// Of the names "bob, zed", only the unknown one is reported back.
			Assert.AreEqual("NOTFOUND: zed", alice.SendShareInvite(id, "bob, zed", "look").Message);

			string bobFav;
			MeldeRixCore.MeldeRix bob = Computer("bob", "secret2", out bobFav);
			new MessageBox().ClearAll();
			Assert.AreEqual("1", bob.Poll().Custom1);
			SkyMessage invite = (SkyMessage)new MessageBox().GetMessages()[0];
			Assert.AreEqual("201", invite.Type);
			Assert.AreEqual("alice", invite.Custom1);
			Assert.AreEqual(id.ToString(), invite.Custom2);
			new MessageBox().ClearAll();

			Assert.AreEqual("SUCCESS", bob.AcceptShareInvite(id).Message);
			// Applying subscriptions writes the share under its renamed name, Bikes, not the
			// folder's name.
			Assert.IsTrue(bob.ApplySubscriptons(bob.GetSubscriptionInfo().Message));
			Assert.IsTrue(File.Exists(Path.Combine(bobFav, "Skymarks Shares/Bikes/Bike.url")));
			CollectionAssert.AreEqual(new string[] { "bob" }, ((SkyShare)alice.ProcessShareInfo(alice.GetSharingInfo().Message)[0]).GetSubscribers());
			Assert.AreEqual("SUCCESS", bob.DeclineShareInvite(id).Message);
			// Only the owner may rename a share. Other users get 301, as does a second delete of
			// the same share.
			Assert.AreEqual(301, bob.RenameShare(id, "mine").ErrorCode, "not bob's share");

			Assert.AreEqual("SUCCESS", alice.RemoveShareSubscriber(id, "bob").Message);
			Assert.AreEqual(0, ((SkyShare)alice.ProcessShareInfo(alice.GetSharingInfo().Message)[0]).GetSubscribers().Count);
			Assert.AreEqual("SUCCESS", alice.DeleteShare(id).Message);
			Assert.AreEqual(301, alice.DeleteShare(id).ErrorCode);
			Assert.AreEqual(0, alice.ProcessShareInfo(alice.GetSharingInfo().Message).Count);
		}

		[Test]
		public void FeedbackAndInvitesAreKept()
		{
			string fav;
			MeldeRixCore.MeldeRix alice = Computer("alice", "secret1", out fav);
			Assert.AreEqual("SUCCESS", alice.SendFeedback(300, "It broke", "").Message);
			Assert.AreEqual("SUCCESS", alice.SendObvotorInvite("friend@mail.example", "Try it").Message);
			// The service records feedback as "user code text" and invites as "user address text",
			// in the order received.
			CollectionAssert.AreEqual(new string[] { "alice 300 It broke" }, Server.Service.Feedback);
			CollectionAssert.AreEqual(new string[] { "alice friend@mail.example Try it" }, Server.Service.Invitations);
		}
	}
}
