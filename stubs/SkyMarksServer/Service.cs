// STAND-IN: the state and the 19 methods of the product's sync service, as
// shared/server-protocol.md describes them; every reply is computed from this state.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace SkyMarksServer
{
	public class Service
	{
		class Message
		{
			public long ID, Time;
			public string User, Type, Title, Text, Custom1, Custom2;
			public ArrayList DeliveredTo = new ArrayList();
		}

		class Share
		{
			public long ID;
			public string Owner, Name, Path;
			public bool IsPublic, IsReadOnly;
			public ArrayList Subscribers = new ArrayList();
		}

		Hashtable hashes = new Hashtable();      // user name -> password hash
		Hashtable clients = new Hashtable();     // client ID -> user name
		Hashtable pending = new Hashtable();     // client ID -> events (XML) waiting for it
		Hashtable structures = new Hashtable();  // user name -> structure document
		Hashtable shares = new Hashtable();      // share ID -> Share
		ArrayList messages = new ArrayList();
		public ArrayList Feedback = new ArrayList();
		public ArrayList Invitations = new ArrayList();
		Version latest, minimum;
		long nextId = 1;

		public Service(string[] userLines, Version latest, Version minimum)
		{
			foreach (string line in userLines)
			{
				string[] parts = line.Trim().Split(new char[] { ' ' }, 2);
				if (parts.Length == 2)
					hashes[parts[0]] = Md5(parts[0] + parts[1]);
			}
			this.latest = latest;
			this.minimum = minimum;
		}

		/// <summary>MD5 over the UTF-16LE bytes, upper-case hex, as the client hashes.</summary>
		public static string Md5(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(text)))
				sb.Append(b.ToString("X2"));
			return sb.ToString();
		}

		static string Param(XmlElement call, string name)
		{
			foreach (XmlNode n in call.ChildNodes)
				if (n.LocalName == name)
					return n.InnerText;
			return null;
		}

		/// <summary>Answers one call; null for a method the service does not have.</summary>
		public string Call(string method, XmlElement call)
		{
			try
			{
				string user = Param(call, "UserName");
				if (method != "VersionCheck")
				{
					if (user == null || !hashes.ContainsKey(user))
						return "ERROR:101";
					if ((string)hashes[user] != (Param(call, "Password") ?? Param(call, "OldPassword")))
						return "ERROR:102";
				}
				string id = Param(call, "ShareID");
				Share share = id == null ? null : (Share)shares[long.Parse(id)];
				Share own = share != null && share.Owner == user ? share : null;
				switch (method)
				{
					case "Login":
						return "SUCCESS";
					case "ChangePassword":
						string newPassword = Param(call, "NewPassword").Trim();
						if (newPassword.Length < 5)
							return "ERROR:401";
						hashes[user] = Md5(user + newPassword);
						return "SUCCESS";
					case "RegisterClient":
						long client = nextId++;
						clients[client] = user;
						pending[client] = new ArrayList();
						return client.ToString();
					case "GetStructure":
						return Structure(user).OuterXml;
					case "Sync":
					case "Event":
						XmlDocument events = new XmlDocument();
						events.LoadXml(Param(call, "XmlEvents"));
						XmlElement transaction = events.DocumentElement["transaction"];
						long sender = long.Parse(method == "Sync" ? Param(call, "ClientID") : transaction.GetAttribute("clientid"));
						if ((string)clients[sender] != user)
							return "ERROR:103";
						foreach (XmlElement e in transaction.SelectNodes("event"))
						{
							Apply(Structure(user).DocumentElement["structure"], e);
							foreach (DictionaryEntry c in clients)
								if ((string)c.Value == user && (long)c.Key != sender)
									((ArrayList)pending[c.Key]).Add(e.OuterXml);
						}
						return "SUCCESS";
					case "Poll":
						return Poll(user, long.Parse(Param(call, "ClientID")));
					case "VersionCheck":
						Version current = new Version(Param(call, "CurrentVersion"));
						if (current >= latest)
							return "ok";
						TellOfNewVersion();
						return current < minimum ? "mandatory" : "optional";
					case "Feedback":
						if ((string)clients[long.Parse(Param(call, "ClientID"))] != user)
							return "ERROR:103";
						Feedback.Add(user + " " + Param(call, "Type") + " " + Param(call, "Message"));
						return "SUCCESS";
					case "SendInvites":
						Invitations.Add(user + " " + Param(call, "Invitees") + " " + Param(call, "InviteNotes"));
						return "SUCCESS";
					case "GetSharingInfo":
						return SharingInfo(user);
					case "GetSubscriptionInfo":
						return SubscriptionInfo(user);
					case "CreateShare":
						string path = Param(call, "SharePath");
						if (Folder(Structure(user).DocumentElement["structure"], path.Split('|'), false) == null)
							return "ERROR:201";
						Share created = new Share();
						created.ID = nextId++;
						created.Owner = user;
						created.Path = path;
						created.Name = Param(call, "ShareName");
						created.IsPublic = bool.Parse(Param(call, "IsPublic"));
						created.IsReadOnly = bool.Parse(Param(call, "IsReadOnly"));
						shares[created.ID] = created;
						return created.ID.ToString();
					case "DeleteShare":
						if (own == null)
							return "ERROR:301";
						shares.Remove(own.ID);
						return "SUCCESS";
					case "RenameShare":
						if (own == null)
							return "ERROR:301";
						own.Name = Param(call, "NewName");
						return "SUCCESS";
					case "SendShareInvite":
						if (own == null)
							return "ERROR:301";
						ArrayList notFound = new ArrayList();
						foreach (string name in Param(call, "Invitees").Split(','))
						{
							string invitee = name.Trim();
							if (invitee.Length == 0)
								continue;
							if (!hashes.ContainsKey(invitee))
								notFound.Add(invitee);
							else
								AddMessage(invitee, "201", "Share invitation", user + " invites you to share \"" + own.Name + "\".\n" + Param(call, "InviteNotes"), user, own.ID.ToString());
						}
						return notFound.Count == 0 ? "SUCCESS" : "NOTFOUND: " + String.Join(",", (string[])notFound.ToArray(typeof(string)));
					case "RemoveShareSubscriber":
						if (own == null)
							return "ERROR:301";
						own.Subscribers.Remove(Param(call, "Subscriber"));
						return "SUCCESS";
					case "AcceptShareInvite":
					case "DeclineShareInvite":
						if (share == null)
							return "ERROR:301";
						bool accept = method == "AcceptShareInvite";
						if (accept && !share.Subscribers.Contains(user))
							share.Subscribers.Add(user);
						AddMessage(share.Owner, accept ? "202" : "203", accept ? "Invitation accepted" : "Invitation declined",
							user + (accept ? " accepted" : " declined") + " your invitation to \"" + share.Name + "\".", user, share.ID.ToString());
						return "SUCCESS";
				}
				return null;
			}
			catch (Exception)
			{
				return "ERROR:666";
			}
		}

		XmlDocument Structure(string user)
		{
			if (!structures.ContainsKey(user))
			{
				XmlDocument doc = NewDocument("Skymark");
				Add(doc.DocumentElement, "structure", "userid", user, "clientid", "0", "lastsynctime", "0");
				structures[user] = doc;
			}
			return (XmlDocument)structures[user];
		}

		static XmlDocument NewDocument(string root)
		{
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
			doc.AppendChild(doc.CreateElement(root));
			return doc;
		}

		static XmlElement Add(XmlNode parent, string name, params string[] attributes)
		{
			XmlElement e = (parent.OwnerDocument ?? (XmlDocument)parent).CreateElement(name);
			for (int i = 0; i + 1 < attributes.Length; i += 2)
				e.SetAttribute(attributes[i], attributes[i + 1]);
			parent.AppendChild(e);
			return e;
		}

		static XmlElement Folder(XmlElement root, string[] path, bool create)
		{
			XmlElement folder = root;
			foreach (string name in path)
			{
				XmlElement next = null;
				foreach (XmlNode n in folder.ChildNodes)
					if (n.Name == "category" && ((XmlElement)n).GetAttribute("name") == name)
						next = (XmlElement)n;
				if (next == null && !create)
					return null;
				folder = next ?? Add(folder, "category", "name", name);
			}
			return folder;
		}

		static XmlElement Bookmark(XmlElement folder, string name)
		{
			foreach (XmlNode n in folder.ChildNodes)
				if (n.Name == "bookmark" && n["name"].InnerText == name)
					return (XmlElement)n;
			return null;
		}

		/// <summary>Applies one event to a structure (names are paths with '|').</summary>
		static void Apply(XmlElement root, XmlElement e)
		{
			string[] name = e["newname"].InnerText.Split('|');
			string[] parent = new string[name.Length - 1];
			Array.Copy(name, parent, parent.Length);
			string last = name[name.Length - 1];
			string operation = e.GetAttribute("operation");
			if (e.GetAttribute("target") == "category")
			{
				if (operation == "add")
					Folder(root, name, true);
				XmlElement old = Folder(root, (operation == "rename" ? e["oldname"].InnerText : e["newname"].InnerText).Split('|'), false);
				if (old == null || operation == "add")
					return;
				old.ParentNode.RemoveChild(old);
				if (operation == "rename")
				{
					old.SetAttribute("name", last);
					Folder(root, parent, true).AppendChild(old);
				}
				return;
			}
			XmlElement folder = Folder(root, parent, operation == "add");
			XmlElement bookmark = folder == null ? null : Bookmark(folder, last);
			if (operation == "delete" && bookmark != null)
				folder.RemoveChild(bookmark);
			if (operation == "add" && bookmark == null)
			{
				bookmark = Add(folder, "bookmark");
				Add(bookmark, "name").InnerText = last;
				Add(bookmark, "contents");
			}
			if (operation != "delete" && bookmark != null)
				bookmark["contents"].InnerText = e["contents"].InnerText;
		}

		string Poll(string user, long client)
		{
			if ((string)clients[client] != user)
				return "ERROR:103";
			XmlDocument doc = NewDocument("skymark");
			XmlElement transaction = Add(doc.DocumentElement, "transaction", "userid", user, "clientid", client.ToString(), "timestamp", "0");
			foreach (string e in (ArrayList)pending[client])
			{
				XmlDocument one = new XmlDocument();
				one.LoadXml(e);
				transaction.AppendChild(doc.ImportNode(one.DocumentElement, true));
			}
			((ArrayList)pending[client]).Clear();
			XmlElement list = Add(doc.DocumentElement, "messages");
			foreach (Message m in messages)
			{
				if (m.User != user || m.DeliveredTo.Contains(client))
					continue;
				m.DeliveredTo.Add(client);
				XmlElement x = Add(list, "message", "id", m.ID.ToString(), "type", m.Type, "status", "new", "timestamp", m.Time.ToString());
				Add(x, "title").InnerText = m.Title;
				Add(x, "text").InnerText = m.Text;
				Add(x, "custom1").InnerText = m.Custom1;
				Add(x, "custom2").InnerText = m.Custom2;
			}
			return doc.OuterXml;
		}

		void AddMessage(string user, string type, string title, string text, string custom1, string custom2)
		{
			Message m = new Message();
			m.ID = nextId++;
			m.Time = DateTime.Now.Ticks;
			m.User = user;
			m.Type = type;
			m.Title = title;
			m.Text = text;
			m.Custom1 = custom1;
			m.Custom2 = custom2;
			messages.Add(m);
		}

		/// <summary>Each user gets one type 401 message for the latest version.</summary>
		void TellOfNewVersion()
		{
			foreach (string user in hashes.Keys)
			{
				bool told = false;
				foreach (Message m in messages)
					told |= m.User == user && m.Type == "401" && m.Custom1 == latest.ToString();
				if (!told)
					AddMessage(user, "401", "New version", "Version " + latest + " is available. Click Install to update.", latest.ToString(), "");
			}
		}

		string SharingInfo(string user)
		{
			XmlDocument doc = NewDocument("skymark");
			XmlElement list = Add(doc.DocumentElement, "shares");
			foreach (Share s in shares.Values)
			{
				if (s.Owner != user)
					continue;
				XmlElement x = Add(list, "share", "name", s.Name, "public", s.IsPublic.ToString(), "readonly", s.IsReadOnly.ToString(), "path", s.Path, "id", s.ID.ToString());
				for (int i = 0; i < s.Subscribers.Count; i++)
					Add(x, "subscriber", "id", (i + 1).ToString(), "name", (string)s.Subscribers[i]);
			}
			return doc.OuterXml;
		}

		string SubscriptionInfo(string user)
		{
			XmlDocument doc = NewDocument("skymark");
			XmlElement list = Add(doc.DocumentElement, "subscriptions");
			foreach (Share s in shares.Values)
			{
				if (!s.Subscribers.Contains(user))
					continue;
				XmlElement x = Add(list, "subscription", "name", s.Name, "id", s.ID.ToString());
				XmlElement folder = Folder(Structure(s.Owner).DocumentElement["structure"], s.Path.Split('|'), false);
				if (folder != null)
					x.AppendChild(doc.ImportNode(folder, true));
			}
			return doc.OuterXml;
		}
	}
}
