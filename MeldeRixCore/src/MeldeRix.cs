/*
 * Acts as the facade a client program calls to sync bookmark structures between the local browser
 * store and a web service, send feedback and manage shares. Init builds the shared User, then the
 * IE, WS and MBox helpers, and subscribes to browser change events; most server calls then pass
 * that same User. Each server operation exists as a synchronous method plus a Begin/End pair that
 * runs it on a thread-pool thread through a delegate. The sync methods fetch the server structure
 * first and stop on an error response; local failures and exceptions become an ERROR:777 response
 * with an extra line of detail. Browser change events are turned into XML and posted
 * asynchronously.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Collections;
// Used for timer class
using System.Timers;
using System.Reflection;
using System.Web.Services;
namespace MeldeRixCore
{
	/// <summary>
	/// Interface for MeldeRix Driver
	/// </summary>
	public class MeldeRix
	{
		#region Delegates
		/// <summary>
		/// Each delegate matches the signature of one synchronous method below, so its Begin method
		/// can run that method through BeginInvoke; SRDelegate serves every parameterless operation
		/// that has a Begin method.
		/// </summary>
		public delegate ServerResponse LoginDelegate (string Username, string Password);
		public delegate ServerResponse FeedbackDelegate (int Type, string Message, string Log);
		public delegate ServerResponse ChangePasswordDelegate(string OldPassword, string NewPassword);
		public delegate ServerResponse SRDelegate();
		public delegate ServerResponse EventDelegate(string XmlEvents);
		public delegate ServerResponse CreateShareDelegate(string SharePath, string ShareName, bool Public, bool ReadOnly);
		public delegate ServerResponse DeleteShareDelegate(long ShareID);
		public delegate ServerResponse RenameShareDelegate(long ShareID, string NewName);
		public delegate ServerResponse SendShareInviteDelegate(long ShareID, string Invitees, string InviteNotes);
		public delegate ServerResponse RemoveShareSubscriberDelegate(long ShareID, string SubscriberEmailOrUsername);
		public delegate ServerResponse AcceptShareInviteDelegate(long ShareID);
		public delegate ServerResponse DeclineShareInviteDelegate(long ShareID);
		public delegate ServerResponse SendObvotorInviteDelegate(string Invitees, string InviteNotes);
		#endregion

		/// <summary>
		/// Shared user state: Init creates it, Login writes the user name and password into it, and
		/// the sync, search and web-service calls read it.
		/// </summary>
		public UserInfo User;
		public MeldeRix()
		{
		}
		/*
		 * Init();
		 * 
		 * Instantiates the interfaces and populates the User Bean
		 * 
		 * @returns boolean success or failure of the instantiations
		 */ 
		public bool Init()
		{
			// User and util exist before Populate runs, so LaunchWebsite works even when Init
			// returns false; IE, WS and MBox are only assigned further down, so any call that uses
			// them needs Init to have returned true first.
			User = new UserInfo();
			util = new Win32ClientUtil(User);
			// Ten-second timer that fires once per start when enabled; it is left disabled here.
			EventDelay = new System.Timers.Timer(10000);
			EventDelay.AutoReset = false;
			EventDelay.Enabled = false;
			if (!User.Populate())
			{
				Debugger.Write("Error populating user info in MeldeRix() Constructor");
				return false;
			}
			// If constructing any helper throws, Init returns false without logging, and helpers
			// assigned before the failure stay set.
			try {
				IE = new IEInterface(User);
				WS = new WebServiceInterface( User);
				MBox = new MessageBox();
			}
			catch (Exception)
			{
				return false;
			}
			// The handler is attached after events are enabled; from then on OnEventOccur runs for
			// each change the browser interface reports.
			IE.Initialize();
			IE.EnableEvents();
			IE.OnEventOccur += new IEInterface.EventOccurHandler(this.OnEventOccur);
			return true;
		}
		public void LaunchWebsite(string url)
		{
			this.util.LaunchWebsite(url);
		}
		/*
		 *  Public WS Interface methods
		 */ 
	
		public IAsyncResult BeginLogin(string UserName, string Password, AsyncCallback callback, object asyncState)
		{
			// Every Begin method has this shape: wrap the synchronous method in its delegate and
			// call BeginInvoke, which runs it on a thread-pool thread, calls callback when it
			// finishes and passes asyncState through unchanged.
			LoginDelegate login = new LoginDelegate(Login);
			return login.BeginInvoke(UserName, Password, callback, asyncState);
		}
		/// <summary>
		/// Every End method recovers the delegate from the IAsyncResult, so ar must be the object
		/// returned by the matching Begin method; EndInvoke blocks until the call finishes, returns
		/// its ServerResponse and rethrows any exception the method threw.
		/// </summary>
		public ServerResponse EndLogin(IAsyncResult ar)
		{
			//cast the object
			LoginDelegate login = (LoginDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return login.EndInvoke(ar);
		}

		public IAsyncResult BeginSendFeedback(int Type, string Message, string Log, AsyncCallback callback, object asyncState)
		{
			FeedbackDelegate sf = new FeedbackDelegate(SendFeedback);
			return sf.BeginInvoke(Type, Message, Log, callback, asyncState);
		}
		public ServerResponse EndSendFeedback(IAsyncResult ar)
		{
			//cast the object
			FeedbackDelegate sf = (FeedbackDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sf.EndInvoke(ar);
		}

		public IAsyncResult BeginChangePassword(string OldPassword, string NewPassword, AsyncCallback callback, object asyncState)
		{
			ChangePasswordDelegate cp = new ChangePasswordDelegate(ChangePassword);
			return cp.BeginInvoke(OldPassword, NewPassword, callback, asyncState);
		}
		public ServerResponse EndChangePassword(IAsyncResult ar)
		{
			//cast the object
			ChangePasswordDelegate cp = (ChangePasswordDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return cp.EndInvoke(ar);
		}

		/// <summary>
		/// SyncReplaceLocal, SyncReplaceServer and SyncFull catch their own exceptions, so their
		/// End methods hand back an ERROR:777 response instead of throwing.
		/// </summary>
		public IAsyncResult BeginSyncReplaceLocal(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(SyncReplaceLocal);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndSyncReplaceLocal(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginSyncReplaceServer(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(SyncReplaceServer);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndSyncReplaceServer(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginSyncFull(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(SyncFull);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndSyncFull(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		/// <summary>
		/// BeginEvent is the only public route to the private Event method; OnEventOccur uses it
		/// with EndEventProcess as the callback.
		/// </summary>
		public IAsyncResult BeginEvent(string XmlEvents, AsyncCallback callback, object asyncState)
		{
			EventDelegate eve = new EventDelegate(Event);
			return eve.BeginInvoke(XmlEvents, callback, asyncState);
		}
		public ServerResponse EndEvent(IAsyncResult ar)
		{
			//cast the object
			EventDelegate eve = (EventDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return eve.EndInvoke(ar);
		}

		public IAsyncResult BeginPoll(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(Poll);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndPoll(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginVersionCheck(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(VersionCheck);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndVersionCheck(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginRegisterClient(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(RegisterClient);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndRegisterClient(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginGetSubscriptionInfo(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(GetSubscriptionInfo);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndGetSubscriptionInfo(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		public IAsyncResult BeginGetSharingInfo(AsyncCallback callback, object asyncState)
		{
			SRDelegate sr = new SRDelegate(GetSharingInfo);
			return sr.BeginInvoke(callback, asyncState);
		}
		public ServerResponse EndGetSharingInfo(IAsyncResult ar)
		{
			//cast the object
			SRDelegate sr = (SRDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return sr.EndInvoke(ar);
		}

		/// <summary>
		/// CreateShare and the other share calls pass their arguments straight to the web-service
		/// interface with the shared User; any exception they raise reaches the caller from the End
		/// method.
		/// </summary>
		public IAsyncResult BeginCreateShare(string SharePath, string ShareName, bool Public, bool ReadOnly, AsyncCallback callback, object asyncState)
		{
			CreateShareDelegate cs = new CreateShareDelegate(CreateShare);
			return cs.BeginInvoke(SharePath, ShareName, Public, ReadOnly, callback, asyncState);
		}
		public ServerResponse EndCreateShare(IAsyncResult ar)
		{
			//cast the object
			CreateShareDelegate cs = (CreateShareDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return cs.EndInvoke(ar);
		}

		public IAsyncResult BeginDeleteShare(long ShareID, AsyncCallback callback, object asyncState)
		{
			DeleteShareDelegate ds = new DeleteShareDelegate(DeleteShare);
			return ds.BeginInvoke(ShareID, callback, asyncState);
		}
		public ServerResponse EndDeleteShare(IAsyncResult ar)
		{
			//cast the object
			DeleteShareDelegate ds = (DeleteShareDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return ds.EndInvoke(ar);
		}

		public IAsyncResult BeginRenameShare(long ShareID, string NewName, AsyncCallback callback, object asyncState)
		{
			RenameShareDelegate rs = new RenameShareDelegate(RenameShare);
			return rs.BeginInvoke(ShareID, NewName, callback, asyncState);
		}
		public ServerResponse EndRenameShare(IAsyncResult ar)
		{
			//cast the object
			RenameShareDelegate rs = (RenameShareDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return rs.EndInvoke(ar);
		}

		public IAsyncResult BeginSendShareInvite(long ShareID, string Invitees, string InviteNotes, AsyncCallback callback, object asyncState)
		{
			SendShareInviteDelegate ssi = new SendShareInviteDelegate(SendShareInvite);
			return ssi.BeginInvoke(ShareID, Invitees, InviteNotes, callback, asyncState);
		}
		public ServerResponse EndSendShareInvite(IAsyncResult ar)
		{
			//cast the object
			SendShareInviteDelegate ssi = (SendShareInviteDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return ssi.EndInvoke(ar);
		}
		public IAsyncResult BeginRemoveShareSubscriber (long ShareID, string SubscriberEmailOrUsername, AsyncCallback callback, object asyncState)
		{
			RemoveShareSubscriberDelegate rss = new RemoveShareSubscriberDelegate(RemoveShareSubscriber);
			return rss.BeginInvoke(ShareID, SubscriberEmailOrUsername, callback, asyncState);
		}
		public ServerResponse EndRemoveShareSubscriber(IAsyncResult ar)
		{
			//cast the object
			RemoveShareSubscriberDelegate rss = (RemoveShareSubscriberDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return rss.EndInvoke(ar);
		}
		public IAsyncResult BeginAcceptShareInvite(long ShareID, AsyncCallback callback, object asyncState)
		{
			AcceptShareInviteDelegate asi = new AcceptShareInviteDelegate(AcceptShareInvite);
			return asi.BeginInvoke(ShareID, callback, asyncState);
		}
		public ServerResponse EndAcceptShareInvite(IAsyncResult ar)
		{
			//cast the object
			AcceptShareInviteDelegate asi = (AcceptShareInviteDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return asi.EndInvoke(ar);
		}
		public IAsyncResult BeginDeclineShareInvite(long ShareID, AsyncCallback callback, object asyncState)
		{
			DeclineShareInviteDelegate dsi = new DeclineShareInviteDelegate(DeclineShareInvite);
			return dsi.BeginInvoke(ShareID, callback, asyncState);
		}
		public ServerResponse EndDeclineShareInvite(IAsyncResult ar)
		{
			//cast the object
			DeclineShareInviteDelegate dsi = (DeclineShareInviteDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return dsi.EndInvoke(ar);
		}
		public IAsyncResult BeginSendObvotorInvite(string Invitees, string InviteNotes, AsyncCallback callback, object asyncState)
		{
			SendObvotorInviteDelegate ssi = new SendObvotorInviteDelegate(SendObvotorInvite);
			return ssi.BeginInvoke(Invitees, InviteNotes, callback, asyncState);
		}
		public ServerResponse EndSendObvotorInvite(IAsyncResult ar)
		{
			//cast the object
			SendObvotorInviteDelegate ssi = (SendObvotorInviteDelegate)(((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate);
			return ssi.EndInvoke(ar);
		}
		/*
		 *  Synchronous Methods
		 */ 
		

		/*
		 * Login(string UserName, string Hash)
		 * 
		 * calls the webservice interface
		 * 		Login(UserInfo User)
		 * 
		 * @returns server response object with an error code
		 * or a session key
		 */
		public ServerResponse Login(string UserName, string Hash)
		{
			//populate the User bean
			User.SetUser(UserName);
			// Login overwrites the name and password on the shared User, so later calls on any
			// thread use these credentials whether or not the server accepts them.
			User.SetPassword(Hash);


			return WS.Login(User);
		}

		/*
		 * ChangePassword(string OldPass, string NewPass)
		 * 
		 * calls the webservice interface
		 * 		ChangePassword(UserInfo User, string OldPassword, string NewPassword)
		 * 
		 * @returns server response object with an error code
		 * or "SUCCESS"
		 */
		public ServerResponse ChangePassword(string OldPass, string NewPass)
		{
			return WS.ChangePassword(User, OldPass, NewPass);
		}

		/*
		 * GetStructure()
		 * 
		 * calls the webservice interface
		 * 		GetStructure(UserInfo User)
		 * 
		 * @returns server response object with an error code
		 * or valid structure
		 */
	
		public ServerResponse GetStructure()
		{
			// Returns the server's structure without touching the local store; the sync methods
			// call WS.GetStructure directly instead.
			return WS.GetStructure(User);
		}
		public string GetDebugLog()
		{
			// Reads the debug log that the methods here write to through Debugger; ClearDebugLog
			// empties it.
			return Debugger.Read();
		}
		public bool ClearDebugLog()
		{
			return Debugger.Clear();
		}
		
		public string CoreVersion()
		{
			// The version comes from the executing assembly's metadata and is formatted as
			// dot-separated numbers, for example 1.2.0.0.
			Assembly execAssem = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = execAssem.GetName();
			return assemblyName.Version.ToString();
		}

		public ArrayList SearchBookmarks(string Term, bool MatchName, bool MatchURL)
		{
			ClientSearch csrch = new ClientSearch();

			// The cached structure is refreshed first so the search sees the current local
			// bookmarks, not those from the last refresh.
			User.RefreshCurrentStructure();
			return csrch.Search(User.GetCurrentStructure(), Term, MatchName, MatchURL);
		}
		public bool DeleteBookmark(string Bookmark)
		{
			return IE.DeleteBookmark(Bookmark);
		}
		public ArrayList GetCategories()
		{
			return IE.GetCategories();
		}
		public ServerResponse SyncReplaceLocal()
		{
			try
			{
				// The server structure is fetched before any local change; an error response is
				// returned unchanged and the local store is left untouched.
				ServerResponse sr = WS.GetStructure(User);
				if (sr.IsError == true)
				{
					return sr;
				}
				// On success the returned response still holds the server structure in Message.
				if (IE.ReplaceWith(sr.Message))
				{
					Debugger.Write("Local bookarms replaced.");
					return sr;
				}
				else
				{
					// ERROR:777 parses to code 777, giving Message "Unexpected Local Error."; the
					// next line appends a newline and the detail text to it.
					sr = new ServerResponse("ERROR:777");
					sr.Message += "\nError replacing local Obvotor.";
					return sr;
				}
			}
			catch( Exception e)
			{
				// Any exception, including one from GetStructure, is logged and converted here
				// instead of reaching the caller.
				ServerResponse sr = new ServerResponse("ERROR:777");
				Debugger.Write("SyncReplaceLocal Error: " + e.Message);
				sr.Message += "\nError writing local Obvotor.";
				return sr;
			}
		}
		public ServerResponse SyncReplaceServer()
		{
			try
			{
				ServerResponse sr = WS.GetStructure(User);
				if (sr.IsError == true)
				{
					return sr;
				}
				// Refreshing before building XmlSync makes the comparison use the local structure
				// as it is now.
				User.RefreshCurrentStructure();
				XmlSync xsync = new XmlSync(User.GetCurrentStructure(), sr.Message);
				string CopyRightEvents = xsync.CopyRight(User.GetUser(), User.GetClientID());
				// Only output containing at least one <event element is sent; otherwise no Sync
				// call is made and the GetStructure response is returned.
				if (CopyRightEvents.IndexOf("<event ") > -1)
				{
					sr = WS.Sync(User, CopyRightEvents);
				}
				Debugger.Write("Server replace complete.");
				return sr;
			}
			catch ( Exception e)
			{
				ServerResponse sr = new ServerResponse("ERROR:777");
				Debugger.Write("SyncReplaceLocal Error: " + e.Message);
				sr.Message += "\nError replacing server Obvotor.";
				return sr;
			}
		}
		public ServerResponse SyncFull()
		{
			try
			{
				ServerResponse sr = WS.GetStructure(User);
				if (sr.IsError == true)
				{
					return sr;
				}
				else
				{
					// Server items are appended to the local store first; the refresh that follows
					// then includes them, so the structure compared with the server already
					// contains the appended items.
					if (!IE.Append(sr.Message))
					{
						Debugger.Write("SyncFull Append Error");
						sr = new ServerResponse("ERROR:777");
						sr.Message += "\nError Appending Local Obvotor.";
						return sr;
					}
					User.RefreshCurrentStructure();
					XmlSync xsync = new XmlSync(User.GetCurrentStructure(), sr.Message);
					string CopyRightEvents = xsync.CopyRight(User.GetUser(), User.GetClientID());
					if (CopyRightEvents.IndexOf("<event ") > -1)
					{
						sr = WS.Sync(User, CopyRightEvents);
					}
					Debugger.Write("full sync complete.");
					return sr;
				}
			}
			catch ( Exception e)
			{
				ServerResponse sr = new ServerResponse("ERROR:777");
				// Unlike the other sync methods, this log entry also carries the stack trace.
				Debugger.Write("SyncFull Error: " + e.Message + e.StackTrace);
				sr.Message += "\nError merging Obvotor.";
				return sr;
			}
		}
		private ServerResponse Event(string XmlEvents)
		{
			// Callers reach this only through BeginEvent and EndEvent.
			return WS.Event(User, XmlEvents);
		}
		public ServerResponse Poll()
		{
			try
			{
				// One poll response feeds two consumers: the browser interface applies its events
				// and MBox stores its messages, both from the same XML in Message.
				ServerResponse sr = WS.Poll(User);
				if (sr.IsError == true)
				{
					return sr;
				}
				// The cached structure is refreshed only when at least one event was applied
				// locally.
				if (IE.ProcessEvent(sr.Message) > 0)
				{
					User.RefreshCurrentStructure();
				}
				int MessagesProcessed = MBox.ProcessMessages(sr.Message);
				// Custom1 carries the message count as text, for example "3" when three message
				// elements were stored.
				sr.Custom1 = MessagesProcessed.ToString();
				Debugger.Write("Successful Poll");
				return sr;
			}
			catch (Exception e)
			{
				// Exceptions from parsing or processing are logged with their stack trace and
				// reduced to a bare ERROR:777 with no extra detail line.
				Debugger.Write(e.Message + e.StackTrace);
				 return new ServerResponse("ERROR:777");
			}
		}
		public ServerResponse VersionCheck()
		{
			// The same version string that CoreVersion returns is sent, without the User, for the
			// server to check.
			Assembly execAssem = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = execAssem.GetName();
			string version = assemblyName.Version.ToString();
			Debugger.Write("returing version check");
			return WS.VersionCheck(version);
		}
		public ServerResponse RegisterClient()
		{
			return WS.RegisterClient(User);
		}
		public ServerResponse SendFeedback(int Type, string Message, string Log)
		{
			return WS.SendFeedback(User, Type, Message, Log);
		}
		public ServerResponse GetSubscriptionInfo()
		{
			return WS.GetSubscriptionInfo(User);
		}
		public ServerResponse GetSharingInfo()
		{
			return WS.GetSharingInfo(User);
		}
		public ServerResponse CreateShare(string SharePath, string ShareName, bool Public, bool ReadOnly)
		{
			return WS.CreateShare(User, SharePath, ShareName, Public, ReadOnly);
		}
		public ServerResponse DeleteShare(long ShareID)
		{
			return WS.DeleteShare(User, ShareID);
		}
		public ServerResponse RenameShare(long ShareID, string NewName)
		{
			return WS.RenameShare(User, ShareID, NewName);
		}
		public ServerResponse SendShareInvite(long ShareID, string Invitees, string InviteNotes)
		{
			return WS.SendShareInvite(User, ShareID, Invitees, InviteNotes);
		}
		public ServerResponse RemoveShareSubscriber(long ShareID, string SubscriberEmailOrUsername)
		{
			return WS.RemoveShareSubscriber(User, ShareID, SubscriberEmailOrUsername);
		}
		public ServerResponse AcceptShareInvite(long ShareID)
		{
			return WS.AcceptShareInvite(User, ShareID);
		}
		public ServerResponse DeclineShareInvite(long ShareID)
		{
			return WS.DeclineShareInvite(User, ShareID);
		}
		/// <summary>
		/// Returns the browser interface's result directly; no server call is made.
		/// </summary>
		public bool ApplySubscriptons(string SubscriptionStructure)
		{
			return IE.ReplaceSubscriptions(SubscriptionStructure);
		}
		public ServerResponse SendObvotorInvite(string Invitees, string InviteNotes)
		{
			return WS.SendSkymarksInvite(User, Invitees, InviteNotes);
		}
#region Proccessors
		/// <summary>
		/// Parses share XML into SkyShare objects. Share elements must sit under the first child of
		/// the document's second top-level node, and their attributes are read by position: name,
		/// public flag, read-only flag, local path, ID. Children not named share are skipped, and
		/// an empty container gives an empty list. Missing attributes or bad values throw out of
		/// this method, since nothing here catches them.
		/// </summary>
		public ArrayList ProcessShareInfo(string ShareXml)
		{
			ArrayList Shares = new ArrayList();

			SkyShare sss;
			XmlDocument xd = new XmlDocument();
			xd.LoadXml(ShareXml);
			XmlNode xnodes = xd.FirstChild.NextSibling.ChildNodes[0];
			if (xnodes.HasChildNodes)
			{
				string ShareName;
				long ShareID;
				string ShareLocalPath;
				bool ShareIsPublic;
				bool ShareIsReadOnly;
				for(int i = 0; i < xnodes.ChildNodes.Count; i++)
				{	
					if (xnodes.ChildNodes[i].Name == "share")
					{
						ShareName = xnodes.ChildNodes[i].Attributes[0].Value;
						// Convert.ToBoolean accepts True or False in any letter case and throws
						// FormatException for anything else, such as 1.
						ShareIsPublic = Convert.ToBoolean(xnodes.ChildNodes[i].Attributes[1].Value);
						ShareIsReadOnly = Convert.ToBoolean(xnodes.ChildNodes[i].Attributes[2].Value);
						ShareLocalPath = xnodes.ChildNodes[i].Attributes[3].Value;
						ShareID = Convert.ToInt64(xnodes.ChildNodes[i].Attributes[4].Value);
						// The SkyShare constructor turns each | in the path into a backslash.
						sss = new SkyShare(ShareID, ShareName, ShareLocalPath, ShareIsPublic, ShareIsReadOnly);
			
						if (xnodes.ChildNodes[i].HasChildNodes)
						{
							for( int j = 0; j < xnodes.ChildNodes[i].ChildNodes.Count; j++)
							{
								// Every child of a share is taken as a subscriber, using its
								// second attribute, whatever the child's name.
								sss.AddSubscriber(xnodes.ChildNodes[i].ChildNodes[j].Attributes[1].Value);
							}
						}
						Shares.Add(sss);
					}
				}
			}
			return Shares;
		}
#endregion
		/*
		 * OnEventOccur(IEInterface ieinterface, FavEventArgs events)
		 * 
		 * EventHandler which is called by the InternetExplorer com listener.
		 * Communicates with the webservice and makes the call to the
		 * synchmanager to convert events to XML, and the xml to events
		 */
		private void OnEventOccur(IEInterface ieinterface, FavEventArgs events)
		{

			// A fresh UserInfo is populated here instead of using the shared User, so the events
			// carry whatever Populate loads, independent of the shared User's current fields.
			UserInfo user = new UserInfo();
			user.Populate();

			SyncManager syncmgr = new SyncManager();
			ArrayList ev = events.GetEvents();
			// Events2Xml runs twice with the same arguments: once for this console dump and once
			// for the body posted below.
			Console.WriteLine("DUMPING EVENTS:\n" +syncmgr.Events2Xml(ev, user.GetUser(), user.GetClientID().ToString(), 0));
			Debugger.Write("Abotu to post " + ev.Count.ToString() +   " events to server" );
			// Posting is asynchronous, so the event handler returns at once and EndEventProcess
			// collects the result.
			BeginEvent(syncmgr.Events2Xml(ev, user.GetUser(), user.GetClientID().ToString(), 0), new AsyncCallback(this.EndEventProcess), null);
		}
		private void EndEventProcess(IAsyncResult ar)
		{
			// EndEvent rethrows any exception from the web-service call on this callback thread;
			// only a successful response produces a log entry.
			ServerResponse sr = EndEvent(ar);
			if (!sr.GetIsError())
			{
				Debugger.Write("posting events to server successful");
			}
		}

		/*
		 *  Private Attributes
		 */ 
		
		private IEInterface IE;
		/// <summary>
		/// Together with IE above, these helpers are assigned only in Init: WS talks to the server,
		/// util launches websites and MBox stores messages from polls.
		/// </summary>
		private WebServiceInterface WS;
		private Win32ClientUtil util;
		private MessageBox MBox;
		private System.Timers.Timer EventDelay;
	}
	
	//end class
	////////////////////////////////////////////////////////////////////////////////////
	// NullEventException
	/// <summary>
	/// Custom exception thrown when an event object is null
	/// </summary>
	/// 
	public class NullEventException : ApplicationException
	{
		/// <summary>
		/// Only passes its message on to ApplicationException; it adds no fields.
		/// </summary>
		public NullEventException(string message) : base(message)
		{
			
		}

	}// end exception class
	//////////////////////////////////////////////////////////////////////////////////
}//end namespace
