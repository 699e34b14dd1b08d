using System;

namespace MeldeRixCore
{
	/*********************************************************************************
	 * Class implementation for an object that holds information about an event
	 * that occurs within the Skymarks environment.
	 * Specficially, an event is any Add/Delete/Update of a Category/Url/Folder
	 *********************************************************************************/
	public class SkyEvent
	{
		/*
		 * Class members
		 */ 
		protected long ID;				// Unqiue id for this object
		protected int Type;			// Type of event - ADD/DEL/UPD Category/Url/Folder, see EventTypes
		protected long Time;			// Timestamp of when this event occured
		protected bool SharedEvent;	// true if the event corresponds to a Skymarks shared folder, false o/w

		//Note: these four parameters have specicifc usage depending on the event that is occuring
		protected long UserID;		// user id of who originated the change
		protected long ClientID;		// client id of where the change originated from
		protected string OldName;		// name of the thing that is being modified - what to change
		protected string NewName;		// new name, what to change too
		protected string Contents;	// contents, when Add it is the thing to be added, when del it is the thing to delete, when update is newvalue

		public void SetID( long ID ){ this.ID = ID; }
		public void SetTheType( EventTypes Type ){ this.Type = (int)Type; }
		public void SetTheType( int Type ){ this.Type = Type; }
		public void SetSharedEvent ( bool SharedEvent ){this.SharedEvent = SharedEvent; }
		public void SetTime( long Time ){ this.Time = Time; }
		public void SetUserID( long UserID ){ this.UserID = UserID; }
		public void SetClientID( long ClientID ){ this.ClientID = ClientID; }
		public void SetOldName( string OldName ){ this.OldName = OldName; }
		public void SetNewName( string NewName ){ this.NewName = NewName; } 
		public void SetContents( string Contents ){ this.Contents = Contents; }

		public long GetID(){ return this.ID; }
		public EventTypes GetTheType(){ return (EventTypes) this.Type; } //return enumerated type the int
		public bool GetSharedEvent() { return this.SharedEvent; }
		public long GetTime() { return this.Time; }
		public long GetUserID() { return this.UserID; }
		public long GetClientID() { return this.ClientID; }
		public string GetOldName() { return this.OldName; }
		public string GetNewName() { return this.NewName; }
		public string GetContents() { return this.Contents; }
		
		//empty constructor
		public SkyEvent()
		{
			Type = -1;
			UserID = -1;
			ClientID = -1;
			Time = DateTime.Now.Ticks;
		}

		/// <summary>
		//Sets up the Type field given the action, target and ShareEvent bool
		/// </summary>
		/// <param Name="StrEvent">Event that is occuring - Add, Delete, Rename</param>
		/// <param Name="StrTarget">Target of event - Category, Folder, Share</param>
		/// <param Name="SharedEvent">True if this event occurs in a shared location, false o/w</param>
		public void SetTheType( string StrEvent, string StrTarget, bool SharedEvent  )
		{
			int retVal = 0;

			//convert to lower case
			StrEvent = StrEvent.ToLower();
			StrTarget = StrTarget.ToLower();

			//Get the event that is occuring
			if( StrEvent.Equals("add") )
			{
				retVal = retVal + 100;
			}
			if( StrEvent.Equals("delete") ) 
			{
				retVal = retVal + 200;
			}
			if( StrEvent.Equals("rename") )
			{
				retVal = retVal + 300;
			}

			//Get the target of the event
			if( StrTarget.Equals("category") )
			{
				retVal = retVal + 1;
			}
			if( StrTarget.Equals("url") )
			{
				retVal = retVal + 2;
			}
			if( StrTarget.Equals("share") )
			{
				retVal = retVal + 3;
			}

			if( StrTarget.Equals("sync") )
			{
				retVal = (int)EventTypes.FullSync;
			}
			
			this.Type = retVal;

			//Fill out the SharedEvent field
			this.SharedEvent = SharedEvent;
		}

		public SkyEvent( int Type, long UserID, long ClientID, bool SharedEvent )
		{
			this.Type = Type;
			this.UserID = UserID;
			this.ClientID = ClientID;
			this.SharedEvent = SharedEvent;
			Time = -1;
		}
	}
}
