using System;
using Microsoft.Win32;
using System.Threading;
using System.Security.Cryptography;

using MeldeRixCore.WebServiceProxy;

namespace MeldeRixCore
{
	public class WebServiceInterface
	{
		private WebServiceProxy.SkyMarks WebService;

		private int DEFAULT_TMEOUT = 5000;
		private int MEDIUM_TMEOUT = 10000;
		private int LONG_TMEOUT = 30000;

		public WebServiceInterface(UserInfo User)
		{
			//if dial-up tweak up the initial timeout settings
			if( User.GetIsBroadBand() )
			{
				DEFAULT_TMEOUT = 10000;
				MEDIUM_TMEOUT = 20000;	//medium = 20 seconds, 40 seconds if dial
				LONG_TMEOUT = 30000;	//long = 30 seconds,   60 seconds if dial (this is only for sync shares, need a better solution for out of box experience with lots of folders
			}
			else
			{
				DEFAULT_TMEOUT = 20000;
				MEDIUM_TMEOUT = 40000;	//medium = 20 seconds, 40 seconds if dial
				LONG_TMEOUT = 60000;	//long = 30 seconds,   60 seconds if dial (this is only for sync shares, need a better solution for out of box experience with lots of folders
			}

			//Create our local webservice object and tweak it to default timeout
			WebService = new WebServiceProxy.SkyMarks();
			WebService.Timeout = DEFAULT_TMEOUT;
		}

		//Check if the given user/pass is correct
		public ServerResponse Login(UserInfo User)
		{
			try
			{		
				string response = WebService.Login(User.GetUser(),User.GetPassword());
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse ChangePassword(UserInfo User, string OldPass, string NewPass)
		{
			try
			{		
				string response = WebService.ChangePassword(User.GetUser(),OldPass,NewPass);
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse GetStructure(UserInfo User)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = MEDIUM_TMEOUT;

				string response = WebService.GetStructure(User.GetUser(), User.GetPassword());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse RegisterClient(UserInfo User)
		{
			try
			{
				string response = WebService.RegisterClient(User.GetUser(), User.GetPassword());
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		//Sync is transmitting the XML snapshot of the userinfo.currentstructure 
		//and waiting to get a snapshot xml from the server to compare that will tell us WHAT to do
		public ServerResponse Sync(UserInfo User, string XmlEvents)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = LONG_TMEOUT;

				string response = WebService.Sync(XmlEvents, User.GetUser(), User.GetClientID(), User.GetPassword());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse Event(UserInfo User, string XmlEvents)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = MEDIUM_TMEOUT;

				string response = WebService.Event(XmlEvents, User.GetUser(), User.GetPassword());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse Poll(UserInfo User)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = MEDIUM_TMEOUT;

				string response = WebService.Poll(User.GetUser(), User.GetPassword(), User.GetClientID());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse VersionCheck(string CurrentVersion)
		{
			try
			{
				string response = WebService.VersionCheck( CurrentVersion );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse SendFeedback(UserInfo User, int Type, String Message, String DebugLog)
		{
			try
			{
				string response = WebService.Feedback(User.GetUser(), User.GetPassword(), User.GetClientID(), Type, Message, DebugLog);
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		//need to override timeout cuz we need to wait for lots of db operations
		public ServerResponse GetSubscriptionInfo(UserInfo User)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = LONG_TMEOUT;

				string response = WebService.GetSubscriptionInfo(User.GetUser(), User.GetPassword());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		//need to override timeout cuz we need to wait for lots of db operations
		public ServerResponse GetSharingInfo(UserInfo User)
		{
			try
			{
				//update the timeout to long since this might have to go through sharing
				WebService.Timeout = LONG_TMEOUT;

				string response = WebService.GetSharingInfo(User.GetUser(), User.GetPassword());

				//now set it back to normal
				WebService.Timeout = DEFAULT_TMEOUT;

				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse CreateShare(UserInfo User, string SharePath, string ShareName, bool Public, bool ReadOnly)
		{
			try
			{
				string response = WebService.CreateShare( User.GetUser(), User.GetPassword(), SharePath, ShareName, Public, ReadOnly );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse DeleteShare(UserInfo User, long ShareID)
		{
			try
			{
				string response = WebService.DeleteShare( User.GetUser(), User.GetPassword(), ShareID );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse RenameShare(UserInfo User, long ShareID, string NewName)
		{
			try
			{
				string response = WebService.RenameShare( User.GetUser(), User.GetPassword(), ShareID , NewName);
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}
		
		public ServerResponse SendShareInvite(UserInfo User, long ShareID, string Invitees, string InviteNotes)
		{
			try
			{
				string response = WebService.SendShareInvite( User.GetUser(), User.GetPassword(), ShareID, Invitees, InviteNotes );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse RemoveShareSubscriber(UserInfo User, long ShareID, string SubscriberEmailOrUsername)
		{
			try
			{
				string response = WebService.RemoveShareSubscriber( User.GetUser(), User.GetPassword(), ShareID, SubscriberEmailOrUsername );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse AcceptShareInvite(UserInfo User, long ShareID)
		{
			try
			{
				string response = WebService.AcceptShareInvite( User.GetUser(), User.GetPassword(), ShareID );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse DeclineShareInvite(UserInfo User, long ShareID)
		{
			try
			{
				string response = WebService.DeclineShareInvite( User.GetUser(), User.GetPassword(), ShareID );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}

		public ServerResponse SendSkymarksInvite( UserInfo User, string Invitees, string InviteNotes )
		{
			try
			{
				string response = WebService.SendInvites( Invitees, InviteNotes, User.GetUser(), User.GetPassword() );
				return new ServerResponse( response );
			}
			catch(Exception)
			{
				return new ServerResponse("ERROR:700");
			}
		}
	
		public static int ErrorCode( string str )
		{
			int retVal;
			if( str.StartsWith("ERROR") )
			{
				try
				{
					retVal = Int32.Parse( str.Substring( 6, 3 ) );
				}
				catch (Exception)
				{
					retVal = 666;
				}
			}
			else
			{
				return 0;
			}
			return retVal;
		}
	}
}
