using System;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace MeldeRixCore
{
	/*********************************************************************************
	 * Class implementation for helper functions that are need across the client 
	 * with respect to syncrhonizing updates through the sever and client
	 *********************************************************************************/
	public class SyncManager
	{
		public SyncManager()
		{
		}

		//Convert an array of SkyEvents to a serialized XML object that can be sent across the wire by the web service
		public string Events2Xml( ArrayList Events, string UserName, string ClientID, long EventTime )
		{
			StringWriter XmlString = new StringWriter();
			XmlTextWriter xml;
			XmlDocument doc = new XmlDocument();

			//Construct our XML node snippet and write it out .. can be more programmatic with the structure
			xml = new XmlTextWriter( XmlString );
			xml.WriteStartDocument();
			xml.Formatting = Formatting.Indented;
			xml.WriteStartElement("skymark");
			xml.WriteStartElement("transaction");
			xml.WriteAttributeString("userid", UserName);
			xml.WriteAttributeString("clientid", ClientID);
			xml.WriteAttributeString("timestamp", EventTime.ToString());
			
			//Iterate through the events and construct the XML tree structure
			for( int i = 0; i < Events.Count; i++ )
			{
				xml.WriteStartElement("event");
				string shared = ((SkyEvent)Events[i]).GetSharedEvent().ToString().ToLower();
				switch( ((SkyEvent)Events[i]).GetTheType() )
				{
					case EventTypes.AddCategory:
						xml.WriteAttributeString("operation", "add");
						xml.WriteAttributeString("target", "category");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.AddBookmark:
						xml.WriteAttributeString("operation", "add");
						xml.WriteAttributeString("target", "url");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.AddShare:
						xml.WriteAttributeString("operation", "add");
						xml.WriteAttributeString("target", "share");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.DeleteCategory:
						xml.WriteAttributeString("operation", "delete");
						xml.WriteAttributeString("target", "category");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.DeleteBookmark:
						xml.WriteAttributeString("operation", "delete");
						xml.WriteAttributeString("target", "url");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.DeleteShare:
						xml.WriteAttributeString("operation", "delete");
						xml.WriteAttributeString("target", "share");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.UpdateCategory:
						xml.WriteAttributeString("operation", "rename");
						xml.WriteAttributeString("target", "category");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.UpdateBookmark:
						xml.WriteAttributeString("operation", "rename");
						xml.WriteAttributeString("target", "url");
						xml.WriteAttributeString("shared", shared);
						break;

					case EventTypes.UpdateShare:
						xml.WriteAttributeString("operation", "rename");
						xml.WriteAttributeString("target", "share");
						xml.WriteAttributeString("shared", shared);
						break;
				}
				xml.WriteElementString("newname", ((SkyEvent)Events[i]).GetNewName());
				xml.WriteElementString("oldname", ((SkyEvent)Events[i]).GetOldName());
				xml.WriteElementString("contents", ((SkyEvent)Events[i]).GetContents());
				xml.WriteEndElement();
			}
			xml.WriteEndElement();
			xml.WriteEndDocument();
			xml.Close();

			return XmlString.ToString();
		}


		//Convert an XML stream to an array of skyevent objects that we can process
		//Note that the skyevents are processed relative to the USER (which ever user sent in the packet)
		public ArrayList Xml2Events( string XmlStr, UserInfo User )
		{
			//Load in this files passed to the Xml file get the root node
			doc.XmlResolver = null;
			doc.LoadXml( XmlStr );
			root = doc.FirstChild.NextSibling.ChildNodes[0];

			//we must find a user tag at the top
			if( !root.Name.Equals("transaction") )
			{
				Debugger.Write("Did not find <transaction> tag.. bailing ship");
				return new ArrayList();
			}
			string UserID = root.Attributes["userid"].Value;
			string ClientID = root.Attributes["clientid"].Value;

			//create a skyevent list and iterate through the xml and create skyevents
			ArrayList EventsList = new ArrayList();
			if( root.HasChildNodes )
				for( int i = 0; i < root.ChildNodes.Count; i++ )
					if( root.ChildNodes[i].Name == "event" )
					{
						SkyEvent o = new SkyEvent();
						o.SetClientID( Int64.Parse(ClientID) );
						o.SetUserID( 0 /*don't care*/ );
						o.SetTheType( root.ChildNodes[i].Attributes["operation"].InnerText, 
									  root.ChildNodes[i].Attributes["target"].InnerText,
									  Boolean.Parse( root.ChildNodes[i].Attributes["shared"].InnerText ));
						o.SetNewName( root.ChildNodes[i].ChildNodes[0].InnerText );
						o.SetOldName( root.ChildNodes[i].ChildNodes[1].InnerText );
						o.SetContents( root.ChildNodes[i].ChildNodes[2].InnerText );
						EventsList.Add( o );
					}
			return EventsList;
		}
		private XmlNode root;
		private XmlDocument doc = new XmlDocument();
	}
}
