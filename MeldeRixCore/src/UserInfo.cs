using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Runtime.Remoting.Messaging;


namespace MeldeRixCore
{
	/**************************************************************
	 * Class that is used to store information about the user,
	 * service, access etc for the SKYMARKS client
	 **************************************************************/
	public class UserInfo
	{

		/*
		 *	User Info-related members
		 */
		private string User;
		private string Password;
		private long ClientID;
		
		/**
		 * Client program related properties --> additions go here
		 */
		private string FavHome;
		private string CurrentStructure;
		private bool IsBroadBand;			//TRUE if use has BroadBand, false if they are on Dialup
		private bool CheckNewVersion;
		private bool LaunchWithWindows;
		private string SyncInterval;		//how often to sync with server
		private string CleanInterval;		//how often to clean the database

		/**
		 * Some global property constants
		 */
		private string SkyURL = "http://www.bookmarksync.example/";
		private string HelpURL = Directory.GetCurrentDirectory() + "\\help.html";
		private string SnapshotFile = "snapshot.xml";
		private string LogFile = Directory.GetCurrentDirectory() + "\\skylog.txt";
		private string EventsFile = "events.xml";
		private string ShareFolder = "Skymarks Shares";


		/** 
		 * Class implementation
		 */
		public UserInfo()
		{
			this.FavHome = UserInfo.getFavPath();
			this.IsBroadBand = false;
			this.CheckNewVersion = true;
			this.LaunchWithWindows = true;
			this.SyncInterval = "60";
			this.CleanInterval = "4";
		}

		public delegate ServerResponse SRDelegate();

		public IAsyncResult BeginAuthenticate(AsyncCallback callback, Object asyncState)
		{
			SRDelegate theDelegate = new SRDelegate(Authenticate);
			return theDelegate.BeginInvoke(callback, asyncState);
		}
		
		public ServerResponse EndAuthenticate(IAsyncResult ar)
		{
			SRDelegate theDelegate = (SRDelegate) ((AsyncResult) ar).AsyncDelegate;
			return theDelegate.EndInvoke(ar);
		}

		public ServerResponse Authenticate()
		{
			WebServiceInterface wsi = new WebServiceInterface( this );
			return wsi.Login( this );
		}
		
		public bool Save()
		{
			//First save all the friggin user data!
			RegistryKey reg = Registry.CurrentUser.OpenSubKey( "Software", true );
			RegistryKey skey = reg.CreateSubKey( "Skymarks" );
			if( this.User != null ) skey.SetValue( "User", User );
			// The password hash logs in as it is, so it is kept encrypted for this Windows user.
			if( this.Password != null ) skey.SetValue( "Pwd" , Convert.ToBase64String( ProtectedData.Protect( Encoding.Unicode.GetBytes( Password ), null, DataProtectionScope.CurrentUser ) ) );
			skey.SetValue( "ClientID" , ClientID );
			if( SyncInterval != null ) skey.SetValue( "SyncInterval", SyncInterval );
			if( CleanInterval != null ) skey.SetValue( "CleanInterval", CleanInterval );

			//Now the other settings we need to use later
			skey.SetValue( "ClientID", ClientID.ToString());
			skey.SetValue( "IsBroadBand", IsBroadBand.ToString());
			skey.SetValue( "CheckNewVersion", CheckNewVersion.ToString());
			skey.SetValue( "LaunchWithWindows", LaunchWithWindows.ToString());

			skey.Close();
			reg.Close();

			//set whether we want to launch this bad boy when windows starts
			SetRunOnStartup( LaunchWithWindows );

			return true;		
		}

		public bool ClearRegistry()
		{
			RegistryKey reg = Registry.CurrentUser.OpenSubKey( "Software", true );
			reg.DeleteSubKey( "Skymarks" );
			return true;
		}

		//Refreshes our current code with settings from the registry settings
		public bool Populate()
		{
			//Load the Favorites Home from the registry
			try
			{
				RegistryKey reg = Registry.CurrentUser;
				RegistryKey skey = reg.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
				FavHome = (string)skey.GetValue("Favorites");
				skey.Close();
		
				//Then user/pwd and client ID
				reg = Registry.CurrentUser;
				reg = reg.OpenSubKey(@"SOFTWARE\Skymarks");
				User = reg.GetValue("User").ToString();
				string pwd = reg.GetValue("Pwd").ToString();
				try
				{
					Password = Encoding.Unicode.GetString( ProtectedData.Unprotect( Convert.FromBase64String( pwd ), null, DataProtectionScope.CurrentUser ) );
				}
				catch( Exception )
				{
					// saved before the value was encrypted
					Password = pwd;
				}
				ClientID = Int64.Parse(reg.GetValue("ClientID").ToString());
				SyncInterval = reg.GetValue("SyncInterval").ToString();
				CleanInterval = reg.GetValue("CleanInterval").ToString();
				IsBroadBand = Boolean.Parse( reg.GetValue("IsBroadBand").ToString() );
				CheckNewVersion = Boolean.Parse( reg.GetValue("CheckNewVersion").ToString() );
				LaunchWithWindows = Boolean.Parse( reg.GetValue("LaunchWithWindows").ToString() );
				reg.Close();
			}
			catch( Exception e )
			{
				Debugger.Write( e.Message + e.StackTrace );
				return false;
			}
			return true;
		}		
		
		//Get the current user's Favorites structure
		public bool RefreshCurrentStructure()
		{
			IEInterface ie = new IEInterface( this );
			this.CurrentStructure = ie.Dir2Xml( FavHome, true );
			if( !this.CurrentStructure.Equals("") )
				return true;
			else
				return false;
		}

		//Get the user's structure from the server
		public ServerResponse GetServerStructure()
		{
			WebServiceInterface wsi = new WebServiceInterface( this );
			return wsi.GetStructure( this );
		}

		//Setters
		public void SetIsBroadBand( bool IsBroadBand ){ this.IsBroadBand = IsBroadBand; }
		public void SetCheckNewVersion( bool doCheck ){ CheckNewVersion = doCheck; }
		public void SetLaunchWithWindows( bool launch ){ LaunchWithWindows = launch; }
		public void SetSyncInterval( string SyncInterval ){ this.SyncInterval = SyncInterval; }
		public void SetCleanInterval( string CleanInterval ){ this.CleanInterval = CleanInterval; }
		public void SetUser( string User ){ this.User = User; }
		public void SetPassword( string Password ){ this.Password = Password; }
		public void SetClientID( long ClientID ){ this.ClientID = ClientID; }
		public void SetFavHome( string FavHome ){ this.FavHome = FavHome; }
		public void SetCurrentStructure( string CurrentStructure ){ this.CurrentStructure = CurrentStructure; }
		public void SetSkyURL( string SkyURL ){ this.SkyURL = SkyURL; }
		public void SetHelpURL( string HelpURL ){ this.HelpURL = HelpURL; }
		public void SetSnapshotFile( string SnapshotFile ){ this.SnapshotFile = SnapshotFile; }
		public void SetLogFile( string LogFile ){ this.LogFile = LogFile; }
		public void SetEventsFile( string EventsFile ){ this.EventsFile = EventsFile; }
		public void SetShareFolder( string ShareFolder ){ this.ShareFolder = ShareFolder; }

		//Getters
		public bool GetIsBroadBand(){ return IsBroadBand; }
		public bool GetCheckNewVersion(){ return CheckNewVersion; }
		public bool GetLaunchWithWindows(){ return LaunchWithWindows; }
		public string GetSyncInterval(){ return SyncInterval; }
		public string GetCleanInterval(){ return CleanInterval; }
		public string GetUser(){ return User; }
		public string GetPassword(){ return Password; }
		public long GetClientID(){ return ClientID; }
		public string GetFavHome(){ return FavHome; }
		public string GetCurrentStructure(){ if( CurrentStructure == null || CurrentStructure.Equals("") ) RefreshCurrentStructure(); return CurrentStructure; }
		public string GetSkyURL(){ return SkyURL; }
		public string GetHelpURL(){ return HelpURL; }
		public string GetSnapshotFile(){ return SnapshotFile; }
		public string GetLogFile(){ return LogFile; }
		public string GetEventsFile(){ return EventsFile; }
		public string GetShareFolder(){ return ShareFolder; }
		
		#region Utility Functions - to be moved into a utility class for SKYMARKS
		//Whether we want the program to track to how the system was started
		public void SetRunOnStartup( bool startup )
		{
			try
			{
				//Try to get the program's own folder, new key to the Run reg
				RegistryKey reg = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
				string path = AppDomain.CurrentDomain.BaseDirectory;
			
				//Set the new KEY to point to the program
				if( startup )
					reg.SetValue("Skymarks", (char)34 + path + "Obvotor.exe" + (char)34);
				else
					reg.DeleteValue("Skymarks", false);
				reg.Close();
			}
			catch( Exception )
			{
				Debugger.Write( "Unable to open the RUN subkey!");
			}
		}

		//Returns an MD5 hash of the input string, encoded as Unicode
		public string GetMd5Sum(string str)
		{
			// First we need to convert the string into bytes, which
			// means using a text encoder.
			System.Text.Encoder enc = System.Text.Encoding.Unicode.GetEncoder();

			// Create a buffer large enough to hold the string
			byte[] unicodeText = new byte[str.Length * 2];
			enc.GetBytes(str.ToCharArray(), 0, str.Length, unicodeText, 0, true);

			// Now that we have a byte array we can ask the CSP to hash it
			MD5 md5 = new MD5CryptoServiceProvider();
			byte[] result = md5.ComputeHash(unicodeText);
        
			// Build the final string by converting each byte
			// into hex and appending it to a StringBuilder
			StringBuilder sb = new StringBuilder();
			for (int i=0;i<result.Length;i++) 
				sb.Append(result[i].ToString("X2"));

			// And return it
			return sb.ToString();
		}

		//Returns the IETree Path
		public static string getFavPath()
		{
			RegistryKey key = Registry.CurrentUser;
			RegistryKey skey = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
			string favorites = (string)skey.GetValue("Favorites");
			skey.Close();
			return favorites;
		}


		#endregion
	}
}
