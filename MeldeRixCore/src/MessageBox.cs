/*
 * Stores messages received from the server in the current user's registry, one subkey per message
 * ID under Software\Obvotor\Messages, each holding six string values. ProcessMessages parses poll
 * XML and writes each message through AddMessage, while GetMessages, GetDetails, DeleteMessage and
 * ClearAll read or remove those subkeys. The root key is opened once in the constructor and shared
 * by all methods.
 */
using System;
using System.Collections;
using System.Xml;
using Microsoft.Win32;

namespace MeldeRixCore
{
	public class MessageBox
	{
		public MessageBox()
		{
			// CreateSubKey opens the key if it exists and creates it otherwise; it stays open for
			// the object's lifetime.
			RootKey = Registry.CurrentUser.CreateSubKey("Software\\Obvotor\\Messages");
		}
		/// <summary>
		///  Returns an ArrayList of SkyMessages
		/// </summary>
		/// 
		public ArrayList GetMessages()
		{
			ArrayList al = new ArrayList();
			RegistryKey mrk;
			
			SkyMessage sm;
			foreach ( string skey in RootKey.GetSubKeyNames())
			{
				sm.ID = skey;

				mrk = RootKey.OpenSubKey(skey);
				// Each message subkey must hold all six values; a missing one makes GetValue
				// return null and ToString throw.
				sm.Type = mrk.GetValue("Type").ToString();
				sm.Timestamp = mrk.GetValue("Timestamp").ToString();
				sm.Title = mrk.GetValue("Title").ToString();
				sm.Message = mrk.GetValue("Message").ToString();
				sm.Custom1 = mrk.GetValue("Custom1").ToString();
				sm.Custom2 = mrk.GetValue("Custom2").ToString();
				mrk.Close();
				al.Add(sm);
			}
			return al;
		}
		public SkyMessage GetDetails(string ID)
		{
			RegistryKey mrk = RootKey.OpenSubKey(ID);
			SkyMessage sm;
			sm.ID = ID;
			sm.Type = mrk.GetValue("Type").ToString();
			sm.Timestamp = mrk.GetValue("Timestamp").ToString();
			sm.Title = mrk.GetValue("Title").ToString();
			sm.Message = mrk.GetValue("Message").ToString();
			sm.Custom1 = mrk.GetValue("Custom1").ToString();
			sm.Custom2 = mrk.GetValue("Custom2").ToString();
			mrk.Close();

			return sm;
		}
		public void AddMessage(SkyMessage sm)
		{
			// Writing an existing ID reopens its subkey and overwrites the values, so a repeated
			// ID does not create a duplicate.
			RegistryKey mrk = RootKey.CreateSubKey(sm.ID);
			mrk.SetValue("Type", sm.Type);
			mrk.SetValue("Timestamp", sm.Timestamp);
			mrk.SetValue("Title", sm.Title);
			mrk.SetValue("Message", sm.Message);
			mrk.SetValue("Custom1", sm.Custom1);
			mrk.SetValue("Custom2", sm.Custom2);
			mrk.Close();

		}
		public void DeleteMessage(string ID)
		{
			// DeleteSubKey throws if no subkey has that ID.
			RootKey.DeleteSubKey(ID);
		}
		public void ClearAll()
		{
			foreach(string skey in RootKey.GetSubKeyNames())
			{
				RootKey.DeleteSubKey(skey);
			}

		}
		/// <returns>
		/// Returns the total number of messages processed
		/// </returns>
		public int ProcessMessages(string EventXml)
		{
			XmlDocument xd = new XmlDocument();
			SkyMessage sm = new SkyMessage();

			xd.LoadXml(EventXml);
			// Messages come from the second child of the document's second top-level node; Poll
			// passes the same XML to IE.ProcessEvent as well.
			XmlNode xnodes = xd.FirstChild.NextSibling.ChildNodes[1];
			int MessagesProcessed = 0;
			if (xnodes.HasChildNodes)
			{
				for(int i = 0; i < xnodes.ChildNodes.Count; i++)
				{	
					// Each message element gives title, text, Custom1 and Custom2 from its first
					// four children, and ID, type and timestamp from attributes 0, 1 and 3.
					if (xnodes.ChildNodes[i].Name == "message")
					{
						sm.Title = xnodes.ChildNodes[i].ChildNodes[0].InnerText;
						sm.Message = xnodes.ChildNodes[i].ChildNodes[1].InnerText;
						sm.Custom1 = xnodes.ChildNodes[i].ChildNodes[2].InnerText;
						sm.Custom2 = xnodes.ChildNodes[i].ChildNodes[3].InnerText;
						sm.ID = xnodes.ChildNodes[i].Attributes[0].Value;
						sm.Type = xnodes.ChildNodes[i].Attributes[1].Value;
						sm.Timestamp = xnodes.ChildNodes[i].Attributes[3].Value;
						
						// One SkyMessage is reused for every element; AddMessage writes it to the
						// registry before the next element overwrites its fields.
						AddMessage(sm);
						MessagesProcessed++;
					}
				}
			}
			Debugger.Write("Messages Processed");
			return MessagesProcessed;
		}
		/*
		 *  Private Attributes
		 */ 
		private RegistryKey RootKey;
	}
}
