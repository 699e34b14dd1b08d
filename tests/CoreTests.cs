/*
 * Tests the client core with no server. Each test builds structure XML by hand from Head, Bm and
 * Tail, or writes .url files into a new user's favorites folder through TestEnv. It then checks
 * the folder-to-XML conversion, the diff between two structures, event round trips and their
 * application to disk, searching, error code parsing, share info parsing and message storage.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using MeldeRixCore;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class CoreTests
	{
		/// <summary>
		/// Every hand-built structure is Head, then bookmarks and categories, then Tail. Head fixes
		/// the user as alice, the client ID as 0 and the last sync time as 0.
		/// </summary>
		const string Head = "<?xml version=\"1.0\"?><Skymark><structure userid=\"alice\" clientid=\"0\" lastsynctime=\"0\">";
		const string Tail = "</structure></Skymark>";

		static string Bm(string name, string url)
		{
			// The contents hold the text of a .url file, a section line and a URL= line separated
			// by CRLF. Other tests look for "URL=" in this text.
			return "<bookmark><name>" + name + "</name><contents>[InternetShortcut]\r\nURL=" + url + "</contents></bookmark>";
		}

		/// <summary>
		/// Flattens each event under the root's first child, the transaction, into "operation
		/// target newname", for example "add url NewFolder|Inner". This lets whole event lists be
		/// compared as unordered sets.
		/// </summary>
		static ArrayList Events(string xml)
		{
			ArrayList list = new ArrayList();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			foreach (XmlNode e in doc.DocumentElement.FirstChild.ChildNodes)
				list.Add(e.Attributes["operation"].Value + " " + e.Attributes["target"].Value + " " + e["newname"].InnerText);
			return list;
		}

		[Test]
		public void Dir2XmlNamesFoldersAndBookmarksByTheirOwnNames()
		{
			string fav;
			UserInfo user = TestEnv.NewUser(out fav);
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Bike.url"), "http://bike.example/");
			TestEnv.WriteUrl(Path.Combine(fav, "Skymarks Shares/Shared.url"), "http://shared.example/");
			string xml = new IEInterface(user).Dir2Xml(fav, true);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode category = doc.SelectSingleNode("/Skymark/structure/category");
			Assert.AreEqual("Sports", category.Attributes["name"].Value);
			Assert.AreEqual("Bike", category.SelectSingleNode("bookmark/name").InnerText);
			StringAssert.Contains("URL=http://bike.example/", category.SelectSingleNode("bookmark/contents").InnerText);
			// The shares folder is left out of the XML, yet ListDirs is still expected to return
			// it next to Sports.
			Assert.AreEqual(1, doc.SelectNodes("//category").Count, "the share folder is left out");
			CollectionAssert.AreEquivalent(new string[] { "Sports", "Skymarks Shares" }, new Win32ClientUtil(user).ListDirs());
		}

		[Test]
		public void CopyRightTurnsRightIntoLeft()
		{
			string right = Head + Bm("Keep", "http://a.example/") + Bm("Change", "http://old.example/") + Bm("Gone", "http://g.example/")
				+ "<category name=\"OldFolder\">" + Bm("In", "http://in.example/") + "</category>" + Tail;
			string left = Head + Bm("Keep", "http://a.example/") + Bm("Change", "http://new.example/") + Bm("New", "http://n.example/")
				+ "<category name=\"NewFolder\">" + Bm("Inner", "http://i.example/") + "</category>" + Tail;
			// Expected diff from right to left: Keep is unchanged and yields nothing. Change,
			// whose URL differs, yields a "rename url" event rather than an update. Gone yields a
			// delete and New an add. Folders are matched by name, so OldFolder is deleted as a
			// whole with no event for its bookmark In, while NewFolder is added together with its
			// bookmark under the path NewFolder|Inner. Diffing identical structures must yield no
			// events.
			ArrayList events = Events(new XmlSync(left, right).CopyRight("alice", 1));
			CollectionAssert.AreEquivalent(new string[] {
				"rename url Change", "delete url Gone", "add url New",
				"delete category OldFolder", "add category NewFolder", "add url NewFolder|Inner" }, events);
			Assert.AreEqual(0, Events(new XmlSync(left, left).CopyRight("alice", 1)).Count);
		}

		[Test]
		public void ProcessEventAppliesEachEventInsideTheFolder()
		{
			string fav;
			UserInfo user = TestEnv.NewUser(out fav);
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Bike.url"), "http://old.example/");
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Run.url"), "http://run.example/");
			TestEnv.WriteUrl(Path.Combine(fav, "Sports/Cycle.url"), "http://cycle.example/");
			Directory.CreateDirectory(Path.Combine(fav, "Old"));
			Directory.CreateDirectory(Path.Combine(fav, "Empty"));
			ArrayList list = new ArrayList();
			// Names are folder paths joined with '|'. The new name comes first and the old name
			// second, and the last event both renames Cycle to Ride and changes its URL.
			list.Add(Event(EventTypes.UpdateBookmark, "Sports|Bike", "Sports|Bike", "[InternetShortcut]\r\nURL=http://new.example/"));
			list.Add(Event(EventTypes.AddBookmark, "Sports|Swim", "", "[InternetShortcut]\r\nURL=http://swim.example/"));
			list.Add(Event(EventTypes.DeleteBookmark, "Sports|Run", "", ""));
			list.Add(Event(EventTypes.AddCategory, "News|World", "", ""));
			list.Add(Event(EventTypes.DeleteCategory, "Empty", "", ""));
			list.Add(Event(EventTypes.UpdateCategory, "Renamed", "Old", ""));
			// A '..' path segment must not let this event write above the favorites folder; the
			// check is the assertion on Escaped.url further down.
			list.Add(Event(EventTypes.AddBookmark, "..|Escaped", "", "[InternetShortcut]\r\nURL=http://evil.example/"));
			list.Add(Event(EventTypes.UpdateBookmark, "Sports|Ride", "Sports|Cycle", "[InternetShortcut]\r\nURL=http://ride.example/"));
			((SkyEvent)list[0]).SetSharedEvent(true);
			string xml = new SyncManager().Events2Xml(list, "alice", "2", 0);
			Assert.IsTrue(((SkyEvent)new SyncManager().Xml2Events(xml, user)[0]).GetSharedEvent(), "the shared flag travels");

			// The expected count of 8 equals the number of events in the list, including the one
			// whose '..' path must leave no file above the folder.
			Assert.AreEqual(8, new IEInterface(user).ProcessEvent(xml));
			string bike = File.ReadAllText(Path.Combine(fav, "Sports/Bike.url"));
			StringAssert.Contains("URL=http://new.example/", bike);
			// Splitting on "URL=" and subtracting one counts its occurrences. Exactly one means
			// the update replaced the contents instead of adding a second URL line.
			Assert.AreEqual(1, bike.Split(new string[] { "URL=" }, StringSplitOptions.None).Length - 1, bike);
			Assert.IsTrue(File.Exists(Path.Combine(fav, "Sports/Swim.url")));
			Assert.IsFalse(File.Exists(Path.Combine(fav, "Sports/Run.url")));
			Assert.IsTrue(Directory.Exists(Path.Combine(fav, "News/World")));
			Assert.IsFalse(Directory.Exists(Path.Combine(fav, "Empty")));
			Assert.IsTrue(Directory.Exists(Path.Combine(fav, "Renamed")));
			Assert.IsFalse(File.Exists(Path.Combine(Path.GetDirectoryName(fav), "Escaped.url")));
			Assert.IsFalse(File.Exists(Path.Combine(fav, "Sports/Cycle.url")), "renamed");
			StringAssert.Contains("URL=http://ride.example/", File.ReadAllText(Path.Combine(fav, "Sports/Ride.url")));
		}

		static SkyEvent Event(EventTypes type, string newName, string oldName, string contents)
		{
			SkyEvent e = new SkyEvent();
			e.SetTheType(type);
			e.SetNewName(newName);
			e.SetOldName(oldName);
			e.SetContents(contents);
			return e;
		}

		[Test]
		public void AppendWritesTheStructureAndNothingOutsideIt()
		{
			string fav;
			UserInfo user = TestEnv.NewUser(out fav);
			// The structure holds a category named ".." and a bookmark named "../Out". Append must
			// still report success, yet write neither Up.url nor Out.url into the parent of the
			// favorites folder.
			string structure = Head + "<category name=\"Sports\">" + Bm("Bike", "http://bike.example/") + "</category>"
				+ "<category name=\"..\">" + Bm("Up", "http://up.example/") + "</category>" + Bm("../Out", "http://out.example/") + Tail;
			Assert.IsTrue(new IEInterface(user).Append(structure));
			StringAssert.Contains("URL=http://bike.example/", File.ReadAllText(Path.Combine(fav, "Sports/Bike.url")));
			string parent = Path.GetDirectoryName(fav);
			Assert.IsFalse(File.Exists(Path.Combine(parent, "Up.url")));
			Assert.IsFalse(File.Exists(Path.Combine(parent, "Out.url")));
		}

		[Test]
		public void ReplaceWithMakesTheFolderMatchTheStructure()
		{
			string fav;
			UserInfo user = TestEnv.NewUser(out fav);
			TestEnv.WriteUrl(Path.Combine(fav, "A.url"), "http://old.example/");
			TestEnv.WriteUrl(Path.Combine(fav, "B.url"), "http://b.example/");
			string server = Head + Bm("A", "http://new.example/") + Bm("C", "http://c.example/") + Tail;
			// The folder is made to match the server structure exactly: A is overwritten, B
			// removed and C created. The user's stored current structure must change with it, as
			// the last two asserts check.
			Assert.IsTrue(new IEInterface(user).ReplaceWith(server));
			Assert.AreEqual("http://new.example/", IEInterface.ExtractURL(File.ReadAllText(Path.Combine(fav, "A.url"))));
			Assert.IsFalse(File.Exists(Path.Combine(fav, "B.url")));
			Assert.IsTrue(File.Exists(Path.Combine(fav, "C.url")));
			StringAssert.Contains("<name>C</name>", user.GetCurrentStructure(), "the next diff starts from the replaced folder");
			StringAssert.DoesNotContain("<name>B</name>", user.GetCurrentStructure());
		}

		[Test]
		public void SearchMatchesNamesAndAddresses()
		{
			string structure = Head + "<category name=\"Sports\">" + Bm("Bike", "http://cycling.example/") + "</category>"
				+ Bm("News", "http://paper.example/") + Tail;
			ArrayList byName = new ClientSearch().Search(structure, "bike", true, false);
			Assert.AreEqual(1, byName.Count);
			Assert.AreEqual("http://cycling.example/", ((ClientSearchResult)byName[0]).URL);
			Assert.AreEqual(0, new ClientSearch().Search(structure, "paper", true, false).Count);
			ArrayList byUrl = new ClientSearch().Search(structure, "paper", false, true);
			Assert.AreEqual("News", ((ClientSearchResult)byUrl[0]).Name);
			// An unbalanced "(" is not a valid pattern, and Search is expected to return an empty
			// list rather than throw.
			Assert.AreEqual(0, new ClientSearch().Search(structure, "(", true, true).Count, "a bad pattern matches nothing");
			string routes = Head + Bm("Route 7", "http://seven.example/") + Bm("Route 8", "http://eight.example/") + Tail;
			// The term "7" must match Route 7 only, not Route 8.
			ArrayList seven = new ClientSearch().Search(routes, "7", true, false);
			Assert.AreEqual(1, seven.Count);
			Assert.AreEqual("Route 7", ((ClientSearchResult)seven[0]).Name);

			UserInfo user = new UserInfo();
			user.SetCurrentStructure(Head + Bm("Notes (draft)", "http://notes.example/") + Tail);
			// SearchXml takes "(draft" literally, unlike Search above, and so finds the bookmark
			// named "Notes (draft)".
			Assert.AreEqual(1, new XmlOps(user).SearchXml("(draft", true).Count, "the term is searched as typed");
		}

		[Test]
		public void GetBadUrlsListsTheAddressesWhoseHostIsUnknownAtEveryLevel()
		{
			UserInfo user = new UserInfo();
			// Bad hosts sit at the top level and two folders down. Good2 comes after the nested
			// folder B, so the scan must carry on once it leaves B. Names under .invalid, a
			// reserved top-level domain, never resolve.
			user.SetCurrentStructure(Head + Bm("Top", "http://top.invalid/") + "<category name=\"A\">" + Bm("Good", "http://127.0.0.1/")
				+ "<category name=\"B\">" + Bm("Deep", "http://deep.invalid/x") + "</category>" + Bm("Good2", "http://127.0.0.1/") + "</category>" + Tail);
			CollectionAssert.AreEquivalent(new string[] { "http://top.invalid/", "http://deep.invalid/x" }, new XmlOps(user).GetBadUrls());
		}

		[Test]
		public void ServerResponseReadsErrorCodes()
		{
			// A known code gets its text through ToString. An unknown number such as 555 is kept
			// as it is. A code that is missing or not a number becomes 666.
			ServerResponse known = new ServerResponse("ERROR:102");
			Assert.IsTrue(known.IsError);
			Assert.AreEqual(102, known.ErrorCode);
			Assert.AreEqual("Error 102:Incorrect password.", known.ToString());
			ServerResponse unknown = new ServerResponse("ERROR:555");
			Assert.IsTrue(unknown.IsError);
			Assert.AreEqual(555, unknown.ErrorCode);
			Assert.AreEqual(666, new ServerResponse("ERROR:abc").ErrorCode);
			Assert.AreEqual(666, new ServerResponse("ERROR").ErrorCode);
			Assert.AreEqual(700, WebServiceInterface.ErrorCode("ERROR:700"));
			ServerResponse ok = new ServerResponse("SUCCESS");
			Assert.IsFalse(ok.IsError);
			Assert.AreEqual("SUCCESS", ok.Message);
		}

		[Test]
		public void ProcessShareInfoReadsSharesAndSubscribers()
		{
			// The share path arrives with '|' separators and is expected back with backslashes. A
			// non-numeric id must surface as a FormatException.
			string xml = "<?xml version=\"1.0\"?><skymark><shares><share name=\"alice's Sports\" public=\"False\" readonly=\"True\" path=\"Sports|Bikes\" id=\"3\">"
				+ "<subscriber id=\"2\" name=\"bob\"/></share></shares></skymark>";
			ArrayList shares = new MeldeRixCore.MeldeRix().ProcessShareInfo(xml);
			Assert.AreEqual(1, shares.Count);
			SkyShare share = (SkyShare)shares[0];
			Assert.AreEqual(3, share.GetID());
			Assert.AreEqual("alice's Sports", share.GetName());
			Assert.AreEqual("Sports\\Bikes", share.GetPath());
			CollectionAssert.AreEqual(new string[] { "bob" }, share.GetSubscribers());
			Assert.Throws<FormatException>(delegate { new MeldeRixCore.MeldeRix().ProcessShareInfo(xml.Replace("id=\"3\"", "id=\"x\"")); });
		}

		[Test]
		public void ProcessMessagesStoresMessagesInTheRegistry()
		{
			// Messages go into the registry and persist across MessageBox instances and across
			// tests, so the box is cleared before and after. ProcessMessages returns the number of
			// messages stored, here 2.
			MessageBox box = new MessageBox();
			box.ClearAll();
			string poll = "<?xml version=\"1.0\"?><skymark><transaction userid=\"bob\" clientid=\"2\" timestamp=\"0\"/><messages>"
				+ "<message id=\"7\" type=\"201\" status=\"new\" timestamp=\"638000000000000000\"><title>Invite</title><text>Join</text><custom1>alice</custom1><custom2>3</custom2></message>"
				+ "<message id=\"8\" type=\"401\" status=\"new\" timestamp=\"638000000000000000\"><title>Update</title><text>New</text><custom1></custom1><custom2></custom2></message>"
				+ "</messages></skymark>";
			Assert.AreEqual(2, box.ProcessMessages(poll));
			Assert.AreEqual(2, new MessageBox().GetMessages().Count);
			SkyMessage invite = new MessageBox().GetDetails("7");
			Assert.AreEqual("201", invite.Type);
			Assert.AreEqual("alice", invite.Custom1);
			Assert.AreEqual("3", invite.Custom2);
			Assert.AreEqual("Join", invite.Message);
			box.DeleteMessage("7");
			Assert.AreEqual(1, new MessageBox().GetMessages().Count);
			box.ClearAll();
		}
	}
}
