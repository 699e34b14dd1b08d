using System;
using System.Xml;
using System.Collections;

namespace MeldeRixCore
{
	/*********************************************************************************
	 * Contains an instance of a particular 'Folder' within the Skymarks system
	 * Uses the properties in our XML document to process it.  
	 * Contains references to files and folders beneath itself.
	 *********************************************************************************/
 

	//Each Skyfolder is an object that contains other folders, files
	public class SyncFolder
	{

		public SyncFolder()
		{
			Folders = new Hashtable();
			Files = new Hashtable();
		}
		public void AddFolder( SyncFolder Folder )
		{
			// Hashtable.Add throws on a duplicate or null key, so two same-named sibling
			// categories abort parsing.
			Folders.Add( Folder.Name, Folder );
		}
		public void AddFile( FileType Link )
		{
			Files.Add( Link.Name, Link );
		}
		
		//Convert the XML into a tree-structure folder-related object
		public bool Parse( string XmlStr )
		{
			//Load in this files passed to the Xml file get the root node
			doc.XmlResolver = null;
			doc.LoadXml( XmlStr );
			// Assumes exactly one node (such as the XML declaration) precedes the document
			// element, and takes that element's first child as the root.
			root = doc.FirstChild.NextSibling.ChildNodes[0];

			//we must find a user tag at the top
			if( !root.Name.Equals("structure") )
				return false;

			//Check to see if there are children within this folder
			if( root.HasChildNodes )
			{
				// A missing userid attribute throws here. With no child nodes, Name stays unset
				// but Parse still returns true.
				this.Name = root.Attributes["userid"].Value;
				FullName = this.Name;
				ProcessFolder( root, this, true, "" );
			}

			return true;
		}

		//Recursive function that goes down the XML tree and 
		protected void ProcessFolder( XmlNode ContentNode, SyncFolder ThisFolder, bool FirstTime, string Base )
		{
			SyncFolder SubFolder = new SyncFolder();
			string DirName;
			string newBase = "";

			// Paths join folder names with '|', and top-level items get no prefix. For example,
			// category "A" holding "B" gives B the FullName "A|B", and a file "f" in B gets
			// "A|B|f".
			if( FirstTime )
				newBase = "";
			else
				newBase = Base + ThisFolder.Name + "|";

			if( ContentNode.HasChildNodes )
			{
				for( int i = 0; i < ContentNode.ChildNodes.Count; i++ )
				{
					//Check to see if this is a directory node, if so create a new instance of this folder and proc it
					//Otherwise it is a file, so place it into the files array
					if( ContentNode.ChildNodes[i].Name == "category" )
					{
						// The folder name is the first attribute's text, whatever that attribute
						// is called.
						DirName = ContentNode.ChildNodes[i].Attributes[0].InnerText;
						SyncFolder Sf = new SyncFolder();
						Sf.Name = DirName;
						Sf.FullName = newBase + DirName;
						ThisFolder.AddFolder( Sf );
						ProcessFolder( ContentNode.ChildNodes[i].CloneNode(true), Sf, false , newBase);						
					}
					else
					{
						// Any child that is not "category" is a file: its first child holds the
						// name and its second holds the contents.
						FileType f = new FileType();
						f.Name = ContentNode.ChildNodes[i].ChildNodes[0].InnerText;
						f.FullName = newBase + ContentNode.ChildNodes[i].ChildNodes[0].InnerText;
						f.Contents = ContentNode.ChildNodes[i].ChildNodes[1].InnerText.Trim();
						ThisFolder.AddFile( f );
					}
				}
			}
		}

		//Merge this folder in with the current user's local structure, going to merge all the changes from our cached 
		//version of the user's favs into the current local structure
		public void MergeLeft()
		{
		}
 
		public string Name;
		public string FullName;
		public Hashtable Folders;
		public Hashtable Files;
		private XmlNode root;
		private XmlDocument doc = new XmlDocument();
	}
}
