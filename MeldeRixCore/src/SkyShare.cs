/*
 * Holds one share's ID, name, local path, flags and subscriber list, as built by ProcessShareInfo
 * from server XML.
 */
using System;
using System.Collections;

namespace MeldeRixCore
{
	public class SkyShare
	{
		public SkyShare(long ID, string name, string path, bool isPublic, bool isReadOnly)
		{
			this.ID = ID;
			this.Name = name;
			// Paths arrive with | as separator: "C:|Shared|News" becomes C:\Shared\News.
			this.Path = path.Replace("|", "\\");
			this.isPublic = isPublic;
			this.isReadOnly = isReadOnly;
			Subscribers = new ArrayList();
		}
		public string GetName()
		{
			return this.Name;
		}
		public long GetID()
		{
			return this.ID;
		}
		public string GetPath()
		{
			return this.Path;
		}
		public void AddSubscriber(string email)
		{
			Subscribers.Add(email);
		}
		public ArrayList GetSubscribers()
		{
			// Returns the internal list itself, so changes made by the caller change this share.
			return this.Subscribers;
		}
		public string DeleteSubsriber(string email)
		{
			// Removes only the first matching entry and always returns an empty string.
			if (Subscribers.Contains(email))
			{
				Subscribers.Remove(email);
			}
			return "";
		}

		//Private Attributes
		private long ID;
		private string Name;
		private string Path;
		private bool isPublic;
		private bool isReadOnly;
		private ArrayList Subscribers;
	}//end class
}//end namespace
