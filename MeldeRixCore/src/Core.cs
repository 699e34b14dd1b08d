/*
 * Keeps a folder of .url bookmark files in step with an XML description of it. FileSystemInterface
 * performs single file and folder operations that log failures through Debugger and report them as
 * false. IEInterface watches the folder, and once changes have been quiet for ten seconds it
 * snapshots the tree with Dir2Xml, diffs it against the user's stored structure through XmlSync
 * and raises OnEventOccur with the resulting events. In the other direction it writes structure
 * XML or event XML back to disk with monitoring switched off, checking paths built from incoming
 * names with IsUnder. Both Initialize and EnableEvents must be called before folder changes are
 * acted on.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Collections;
using System.Timers;

namespace MeldeRixCore
{
	/// <summary>
	/// Carries the list of sync events built from a folder diff to OnEventOccur handlers; GetEvents
	/// and SetEvents read and write the same public field.
	/// </summary>
	public class FavEventArgs : EventArgs
	{
		public ArrayList Events;
		public FavEventArgs()
		{
		}
		public ArrayList GetEvents()
		{
			return Events;
		}
		public void SetEvents(ArrayList Events)
		{
			this.Events = Events;
		}
	}
	public class PleaseWaitEventArgs : EventArgs
	{
		public string Message;
		public PleaseWaitEventArgs()
		{
			Message="";
		}
	}
	public class FileSystemInterface
	{
		private string root;
		public FileSystemInterface(UserInfo User)
		{
			root = User.GetFavHome();
		}
		/// <summary>
		/// Returns true when the folder already exists; Directory.CreateDirectory also creates any
		/// missing parent folders.
		/// </summary>
		public bool CreateDir(string dirname)
		{
			if(!System.IO.Directory.Exists(dirname))
			{
				try
				{
					Directory.CreateDirectory(dirname);
					Debugger.Write("directory created:");
				}
				catch(Exception e)
				{
					Debugger.Write(e.Message + e.StackTrace);
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Returns true also when nothing moved because the source is missing or the target already
		/// exists; false means the move threw.
		/// </summary>
		public bool RenameDir(string oldname, string newname)
		{
			try
			{
				if(System.IO.Directory.Exists(oldname) && !System.IO.Directory.Exists(newname))
				{
					System.IO.Directory.Move(oldname,newname);
					Debugger.Write("directory renamed");
				}
				else
				{
					Debugger.Write("directory not renamed");
				}
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		public bool DeleteDir(string dirname)
		{
			// Deletes recursively; a folder that does not exist counts as success.
			string targetDir = dirname + "\\";
			try
			{
				if (System.IO.Directory.Exists(targetDir))
				{
					Directory.Delete(targetDir,true);
				}
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Removes every subfolder and file but keeps targetDir itself. The per-entry results are
		/// not checked, so false comes only from an exception while listing.
		/// </summary>
		public bool DeleteDirContents(string targetDir)
		{
			try
			{
				string[] dirs = Directory.GetDirectories(targetDir);
				foreach (string _dir in dirs)
				{
					DeleteDir(_dir);
				}
				string[] files = Directory.GetFiles(targetDir);
				foreach (string _file in files)
				{
					DeleteFile(_file);
				}
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		public bool CopyDir(string Src, string Dst)
		{
			try
			{
				// A trailing separator lets each entry's name be appended directly; an empty Dst
				// throws here and is reported as false.
				if(Dst[Dst.Length-1]!=System.IO.Path.DirectorySeparatorChar) 
					Dst+=System.IO.Path.DirectorySeparatorChar;
				if(!System.IO.Directory.Exists(Dst)) 
					System.IO.Directory.CreateDirectory(Dst);

				string[] Files =System.IO.Directory.GetFileSystemEntries(Src);
				// Subfolders recurse into a same-named folder under Dst, and files overwrite any
				// existing copy.
				foreach(string Element in Files)
				{
					if(System.IO.Directory.Exists(Element))
						CopyDir(Element,Dst+System.IO.Path.GetFileName(Element));
					else
						System.IO.File.Copy(Element,Dst+System.IO.Path.GetFileName(Element),true);
				}
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		public bool DeleteFile(string filename)
		{
			Debugger.Write("deleting " + filename);
			try
			{
				if (System.IO.File.Exists(filename))
				{
					File.Delete(filename);
				}
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// As with RenameDir, true also covers the case where nothing was renamed.
		/// </summary>
		public bool RenameFile(string oldname,string newname)
		{
			try
			{
				if(File.Exists(oldname) && !File.Exists(newname))
				{
					System.IO.File.Move(oldname,newname);
					Debugger.Write("file renamed");
				}
				else
				{
					Debugger.Write("file not renamed");
				}
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}

		public bool InsertFile(string filename, string contents)
		{
			try
			{
				// An existing file is left untouched and still reported as success; WriteLine adds
				// a line break after the contents.
				if(!File.Exists(filename))
				{
					StreamWriter writer = File.CreateText(filename);
					writer.WriteLine(contents);
					writer.BaseStream.Flush();
					writer.Close();
					Debugger.Write("file added:'" + filename + "'");
				}
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the text after the first line starting with URL=, so a line URL=abc gives abc; a
		/// file with no such line, or one that cannot be read, gives an empty string.
		/// </summary>
		public static string getURL(string fileName)
		{
			string str="";
			string URL="";
			
			try
			{
				// FileShare.ReadWrite lets this read while another handle, such as the one
				// updateURL holds, keeps the file open.
				FileStream fs = new FileStream(fileName, 
					FileMode.Open, FileAccess.Read, FileShare.ReadWrite,1028,false);

				StreamReader sr = new StreamReader(fs); 
				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin); 
				
				while (sr.Peek() > -1)
				{
					str = sr.ReadLine();
					if (str.StartsWith("URL="))
					{
						URL=str.Substring(4);
						break;
					}
				}
				fs.Close(); 
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return "";
			}
			return URL;
		}
		public bool updateURL(string fileName, string newUrl)
		{
			try
			{
				FileStream fs = new FileStream(fileName, 
					FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite,1028,false);

				StreamReader sr = new StreamReader(fs); 
				// The old address is read through a second handle before the whole text is read
				// from the first.
				string oldUrl=getURL(fileName);
				string fileContents=sr.ReadToEnd();
				fs.Close(); 
				// Every occurrence of the old address text is replaced, not only the URL= line.
				// With no URL= line oldUrl is empty, String.Replace throws and the method returns
				// false.
				fileContents=fileContents.Replace(oldUrl,newUrl);

				// Truncate empties the existing file before the new text is written.
				FileStream file = new FileStream(fileName,FileMode.Truncate, FileAccess.ReadWrite); 
				StreamWriter writer = new StreamWriter(file);
				writer.Write(fileContents);
				writer.Close();
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Any read failure returns an empty string, which callers cannot tell apart from an empty
		/// file.
		/// </summary>
		public string getContents(string fileName)
		{
			string contents="";
			try
			{
				FileStream fs = new FileStream(fileName, 
					FileMode.Open, FileAccess.Read, FileShare.Read,1028,false);

				StreamReader sr = new StreamReader(fs); 
				contents = sr.ReadToEnd();
				sr.Close();
				fs.Close();
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return "";
			}
			return contents;
		}
	}

	public class IEInterface
	{
		private System.Timers.Timer t;
		private System.IO.FileSystemWatcher fsw;
		private FileSystemInterface fo;
		private UserInfo User;
		
		private bool isMonitoring;
		/// <summary>
		/// The watcher is created here but raises nothing until Initialize runs.
		/// </summary>
		public IEInterface(UserInfo User)
		{
			this.User = User;
			fo = new FileSystemInterface(User);
			fsw = new System.IO.FileSystemWatcher(User.GetFavHome());
			Debugger.Write("watching " + User.GetFavHome());

			// With AutoReset false the timer fires once, ten seconds after each Start.
			t = new System.Timers.Timer(10000);
			t.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Tick);
			t.AutoReset =false;
			Debugger.Write("Timer created");
		}
		/// <summary>
		/// Watches the whole tree for writes, creations, deletions and renames of files and
		/// folders; each such event ends in ProcessBookmarkEvent.
		/// </summary>
		public void Initialize()
		{
			fsw.IncludeSubdirectories=true;
			fsw.Changed += new System.IO.FileSystemEventHandler(OnChanged);
			fsw.Created += new System.IO.FileSystemEventHandler(OnChanged);
			fsw.Deleted += new System.IO.FileSystemEventHandler(OnChanged);
			fsw.Renamed += new System.IO.RenamedEventHandler(OnRenamed);
			fsw.NotifyFilter = System.IO.NotifyFilters.LastWrite 
				| System.IO.NotifyFilters.FileName 
				| System.IO.NotifyFilters.DirectoryName;
			fsw.EnableRaisingEvents = true;
			Debugger.Write("Watchter Started");
		}
		/// <summary>
		/// isMonitoring starts false, so changes are ignored until this is called; the apply
		/// methods below clear it and set it again around their own writes.
		/// </summary>
		public void EnableEvents()
		{
			isMonitoring=true;
		}
		public void DisableEvents()
		{
			isMonitoring=false;
		}
		/// <summary>
		/// Applies the same URL= line rule as FileSystemInterface.getURL to text already in memory;
		/// with no such line the result is empty.
		/// </summary>
		public static string ExtractURL(string URLFileContents)
		{
			StringReader sr=new StringReader(URLFileContents);
			
			string str="";
			string URL="";

			while (sr.Peek() > -1)
			{
				str = sr.ReadLine();
				if (str.StartsWith("URL="))
				{
					URL=str.Substring(4);
					break;
				}
			}
	
			return URL;
		}
		public delegate void EventOccurHandler(IEInterface ieinterface, FavEventArgs events);
		public event EventOccurHandler OnEventOccur;

		public void OnRenamed(object source, System.IO.RenamedEventArgs e)
		{
			// Any path inside the share folder is ignored, so subscriptions written there never
			// raise events.
			if (IsUnder(e.FullPath, User.GetFavHome() + "\\" + User.GetShareFolder()))
			{
				Debugger.Write("** Suppressed event in shared folder **");
				return;
			}
			ProcessBookmarkEvent();
		}
		private void OnChanged(object source, System.IO.FileSystemEventArgs e)
		{
			Debugger.Write("FS EVENT DETECTED");
			// The share folder path is not strictly under itself, so events on that folder as a
			// whole still pass; only entries inside it are suppressed.
			if (IsUnder(e.FullPath, User.GetFavHome() + "\\" + User.GetShareFolder()))
			{
				Debugger.Write("** Suppressed event in shared folder **");
				return;
			}
			Debugger.Write("about to process event");
			ProcessBookmarkEvent();
		}
		/// <summary>
		/// Stop then Start restarts the countdown, so a burst of changes raises one tick ten
		/// seconds after the last change rather than one per change.
		/// </summary>
		private void ProcessBookmarkEvent()
		{
			if (isMonitoring)
			{
				Debugger.Write("about to start timer");
				t.Enabled=true;
				t.Stop();
				t.Start();
				Debugger.Write("ticker started");
			}
			else
			{
				Debugger.Write("ignoring (not listening)");
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. The stored structure is the baseline; GetDiff returns an
		/// empty string when nothing changed, and Xml2Events turns its result into the list handed
		/// to handlers.
		/// </summary>
		private void Timer_Tick(object source, ElapsedEventArgs e)
		{
			Debugger.Write("CAUGHT EVENTS--");
			FavEventArgs events = new FavEventArgs();
			SyncManager syncMan = new SyncManager();
			events.SetEvents(syncMan.Xml2Events(this.GetDiff(User.GetCurrentStructure()),User));

			if (OnEventOccur!=null)
				OnEventOccur(this,events);
		}
		private string GetDiff(string DiffInput)
		{
			string newStructure;
			string retval;
			// With doFull true each bookmark's whole file text goes into the snapshot, so content
			// edits beyond the address also show up in the diff.
			newStructure=Dir2Xml(User.GetFavHome(),true); 
			XmlSync syncer = new XmlSync(newStructure,DiffInput);
			retval=syncer.CopyRight(User.GetUser(),User.GetClientID());
			// Only a result containing an event element advances the stored baseline; otherwise
			// the old one stays and the next diff compares against it again.
			if (retval.IndexOf("<event ") < 0)
			{
				return "";
			}
			User.SetCurrentStructure(newStructure);
			return retval;
		}
		/*      XML Conversion methods     */
		public string Dir2Xml(string Dir, bool doFull)
		{
			// Writes a Skymark element holding one structure element with userid, clientid and
			// lastsynctime "0"; that structure element is what the readers here reach through
			// FirstChild.NextSibling.ChildNodes[0].
			StringWriter sw = new StringWriter();
			XmlTextWriter xr = new XmlTextWriter(sw);

			xr.WriteStartDocument();
			xr.Formatting=System.Xml.Formatting.Indented;
			xr.WriteStartElement("Skymark");

			xr.WriteStartElement("structure");
			xr.WriteAttributeString("userid",User.GetUser());
			xr.WriteAttributeString("clientid",User.GetClientID().ToString());
			xr.WriteAttributeString("lastsynctime","0");
			
			ProcessDirectory(Dir,doFull,xr);

			// This closes structure; WriteEndDocument closes Skymark.
			xr.WriteEndElement();
			xr.WriteEndDocument();

			xr.Close();
			sw.Close();
			return sw.ToString();
		}
		private void ProcessDirectory(string targetDirectory, bool doFull, XmlTextWriter dirXml)
		{
			// Subfolders are written before the .url files of the same folder.
			string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);

			foreach (string subdirectory in subdirectoryEntries)
			{
				int Index=subdirectory.LastIndexOf(Path.DirectorySeparatorChar)+1;
				// The share folder is skipped by exact, case-sensitive name at every depth, not
				// only directly under the root.
				if (!subdirectory.Substring(Index).Equals(User.GetShareFolder()))
				{
					dirXml.WriteStartElement("category");
					dirXml.WriteAttributeString("name",subdirectory.Substring(Index)); 
				
					ProcessDirectory(subdirectory,doFull,dirXml);
				
					dirXml.WriteEndElement();
				}
				else
				{
					Debugger.Write("ignoring share folder");
				}
			}
			{
				string[] fileEntries = Directory.GetFiles(targetDirectory,"*.url");
				foreach (string fileEntry in fileEntries)
				{
					ProcessFile(fileEntry,doFull,dirXml);
				}
			}
		}
		/// <summary>
		/// Returns category paths such as \News and \News\Sport from the stored structure, parent
		/// before child; a parse failure is logged and whatever was collected is returned.
		/// </summary>
		public ArrayList GetCategories()
		{
			ArrayList retval=new ArrayList();
			try
			{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(User.GetCurrentStructure());

			XmlNode rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
			ProcessListCategory(rootNode,"",retval);
			}catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
			}
			return retval;
		}
		private void ProcessListCategory(XmlNode thisNode,string Root,ArrayList Results)
		{
			string dirName;
			if (thisNode.HasChildNodes)
			{
				for(int i=0; i<thisNode.ChildNodes.Count; i++)
				{
					if (thisNode.ChildNodes[i].Name=="category")
					{
						dirName = thisNode.ChildNodes[i].Attributes[0].InnerText;
						// Root is extended for this child and cut back after it: \News becomes
						// \News\Sport for the recursion, then LastIndexOf trims it back to \News
						// for the next sibling; at the top, \News trims to an empty string.
						Root=Root + "\\" + dirName;
						// Only a top-level share folder is excluded, and its contents are not
						// listed either.
						if (!Root.Equals("\\"+User.GetShareFolder()))
						{
							Results.Add(Root);
							ProcessListCategory(thisNode.ChildNodes[i].CloneNode(true),Root,Results);
						}
						if(Root.IndexOf("\\")>-1)
							Root=Root.Substring(0,Root.LastIndexOf("\\"));
					}
				}
			}
		}
		private void ProcessFile(string path, bool FullContents, XmlTextWriter dirXml)
		{
			string contents=null;
			int index = path.LastIndexOf(Path.DirectorySeparatorChar)+1;

			if (FullContents) //for sync
			{
				contents=getContents(path);
			}
			else
			{
				contents=getURL(path);
			}
			string filename = path.Substring(index);
			dirXml.WriteStartElement("bookmark");
			// Drops the last four characters, the .url extension, so News.url becomes News.
			dirXml.WriteElementString("name",filename.Substring(0,filename.Length-4));		
			dirXml.WriteElementString("contents",contents);
			
			dirXml.WriteEndElement();
		}
		/// <summary>
		/// Unlike the static FileSystemInterface.getURL, read errors propagate to the caller
		/// instead of giving an empty string.
		/// </summary>
		public string getURL(string fileName)
		{
			FileStream fs = new FileStream(fileName, 
				FileMode.Open, FileAccess.Read, FileShare.Read,1028,true);

			StreamReader sr = new StreamReader(fs); 
			string str="";
			string URL="";
				
				sr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin); 
				
				while (sr.Peek() > -1)
				{
					str = sr.ReadLine();
					if (str.StartsWith("URL="))
					{
						URL=str.Substring(4);
						break;
					}
				}

			fs.Close(); 
			return URL;
		}
		private string getContents(string fileName)
		{
			FileSystemInterface fSys = new FileSystemInterface(User);
			return fSys.getContents(fileName);
		}
		/// <summary>
		/// Monitoring is turned back on whether writing succeeds or fails; bookmark files that
		/// already exist keep their text because InsertFile skips them.
		/// </summary>
		public bool Xml2Dir(string xmlString,string root)
		{
			DisableEvents();
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(xmlString);

				XmlNode rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
				ProcessCategory(root,"",rootNode);
				EnableEvents();
				return true;
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				EnableEvents();
				return false;
			}
		}
		private void ProcessCategory(string sourceDir, string targetDir,XmlNode thisNode)
		{
			string name, url;
			string sourcePathWithFile,dirName;

			// An empty targetDir puts thisNode's contents straight into sourceDir, which is how
			// the root and the subscription folders are filled.
			if (targetDir.Equals(""))
				sourcePathWithFile =sourceDir;
			else
				sourcePathWithFile =sourceDir + "\\" + targetDir;

			// A category name such as ..\x resolves outside its parent and is skipped together
			// with everything beneath it.
			if (!targetDir.Equals("") && !IsUnder(sourcePathWithFile, sourceDir))
			{
				Debugger.Write("category outside of parent folder ignored: " + targetDir);
				return;
			}

			fo.CreateDir(sourcePathWithFile);

			if (thisNode.HasChildNodes)
			{
				for(int i=0; i<thisNode.ChildNodes.Count; i++)
				{
					if (thisNode.ChildNodes[i].Name=="category")
					{
						dirName = thisNode.ChildNodes[i].Attributes[0].InnerText;

						ProcessCategory(sourcePathWithFile,dirName, thisNode.ChildNodes[i].CloneNode(true));
					}
					else
					{
						// Any element other than a category is read as a bookmark, with the first
						// child as its name and the second as its file text.
						name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
						url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;
						ProcessUrl(sourcePathWithFile,name,url);
					}
				}
			}

		}
		private void ProcessUrl(string path, string file, string contents)
		{
			// The name may carry separators; the check rejects any that leave path, such as ..\x.
			string target=path + "\\" +  file + ".url";
			if (!IsUnder(target, path))
			{
				Debugger.Write("bookmark outside of folder ignored: " + file);
				return;
			}
			fo.InsertFile(target, contents);
		}

		private static bool IsUnder(string path, string baseDir)
		{
			try
			{
				// The base gets one trailing separator, so a sibling like Fav2 is not taken as
				// inside Fav, and the length test keeps the base from being under itself. An empty
				// base means the current folder, and the comparison ignores case.
				string basePath = Path.GetFullPath(baseDir.Length == 0 ? "." : baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
				string fullPath = Path.GetFullPath(path);
				return fullPath.Length > basePath.Length
					&& String.Compare(fullPath, 0, basePath, 0, basePath.Length, true) == 0;
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				// A path that cannot be resolved counts as outside.
				return false;
			}
		}

		public int ProcessEvent(string EventXml)
		{
			// An empty event list returns without touching the monitoring flag.
			if (EventXml.Equals(""))
			{
				Debugger.Write("empty events.. returning");
				return 0;
			}
			DisableEvents();
			Debugger.Write("Processing Event...2");
			
			XmlDocument doc = new XmlDocument();
			XmlNode rootNode;
			int processed=0;
			doc.LoadXml(EventXml);
				
			rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
			if (rootNode.HasChildNodes)
			{
				for (int i=0; i<rootNode.ChildNodes.Count; i++)
				{
					if (rootNode.ChildNodes[i].Name=="event")
					{
						// The type is the first two attribute values joined, so add and url give
						// addurl.
						string eventType = rootNode.ChildNodes[i].Attributes[0].Value + rootNode.ChildNodes[i].Attributes[1].Value;
						
						string current = rootNode.ChildNodes[i].ChildNodes[0].InnerText;
						// Event paths use | between segments and become rooted backslash paths, so
						// News|Foo becomes \News\Foo, which the bookmark methods append to the
						// favourites folder.
						current = "\\" + current.Replace("|","\\");
						string newtemp = rootNode.ChildNodes[i].ChildNodes[1].InnerText;
						newtemp = "\\" + newtemp.Replace("|","\\");
						string newvalue = rootNode.ChildNodes[i].ChildNodes[2].InnerText;	
						
						// Every event element is counted, including unknown types and operations
						// that returned false.
						processed++;
						Debugger.Write("In ProcessEvent()");
						Debugger.Write("stop monitor*");

						switch(eventType)
						{
							case "addurl":
								AddBookmark(current,newvalue);
								break;
							case "deleteurl":
								DeleteBookmark(current);
								break;
							case "renameurl":
								// The file moves from the old name (the second child) to the new one,
								// if they differ, and gets the new address there.
								RenameBookmark(newtemp,current);
								EditBookmark(current,ExtractURL(newvalue));
								break;
							case "updateurl":
								EditBookmark(current,ExtractURL(newvalue));
								break;
							case "addcategory":
								AddCategory(current);
								break;
							case "deletecategory":
								DeleteCategory(current);
								break;
							case "renamecategory":
								// As with renameurl, the second child names the existing folder
								// and the first names the new one.
								RenameCategory(newtemp,current);
								break;
						}
					}
				}
			}
			Debugger.Write("Event Processed");
			EnableEvents();
			return processed;
		}

		
		/// <summary>
		/// Each subscription element names a folder under root through its first attribute, and the
		/// children of each of its child elements are written straight into that folder; other
		/// elements are ignored.
		/// </summary>
		public void ApplySubscriptionsStructure(XmlNode thisNode, string root)
		{
			DisableEvents();
			string dirName="";
			if (thisNode.HasChildNodes)
			{
				for(int i=0; i<thisNode.ChildNodes.Count; i++)
				{
					if (thisNode.ChildNodes[i].Name=="subscription")
					{
						dirName = root+"\\"+thisNode.ChildNodes[i].Attributes[0].InnerText;
						if (!IsUnder(dirName, root))
						{
							Debugger.Write("subscription outside of share folder ignored");
							continue;
						}
						if (thisNode.ChildNodes[i].HasChildNodes)
						{
							for(int j=0;j<thisNode.ChildNodes[i].ChildNodes.Count; j++)
							{
								XmlNode currentNode = thisNode.ChildNodes[i].ChildNodes[j];
								ProcessCategory(dirName,"",currentNode);
							}
						}
					}
				}
			}	
			EnableEvents();
		}

		public void ProcessSubscriptionsStructure(string xmlString, string root)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlString);

			XmlNode rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
			ApplySubscriptionsStructure(rootNode, root);
		}
		/// <summary>
		/// Empties the favourites folder but keeps the folder itself.
		/// </summary>
		public bool Purge()
		{
			bool retVal=false;
			DisableEvents();
			retVal=fo.DeleteDirContents(User.GetFavHome());
			EnableEvents();
			return retVal;
		}
		public bool ReplaceWith(string XmlStructure)
		{
			try
			{
				SyncManager syncMan = new SyncManager();
				string newStructure ; 
				string ieresult;
				newStructure=Dir2Xml(User.GetFavHome(),true); 
				// The arguments are in the reverse order of GetDiff, with the incoming structure
				// first and the local snapshot second; the resulting events are applied to disk by
				// ProcessEvent.
				XmlSync syncer = new XmlSync(XmlStructure, newStructure);
				ieresult=syncer.CopyRight(User.GetUser(),User.GetClientID());
				// No events leaves the folder and the stored baseline as they are.
				if (ieresult.IndexOf("<event ") < 0)
				{
					return true;
				}
				ProcessEvent(ieresult); 
				// The baseline is the folder as the applied events left it, so the next diff does
				// not send them back as local edits.
				User.RefreshCurrentStructure();
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Adds what is missing under the favourites folder; nothing is removed, and existing
		/// bookmark files keep their text.
		/// </summary>
		public bool Append(string XmlStructure)
		{
			try
			{
				return Xml2Dir(XmlStructure,User.GetFavHome());
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
		}
		public bool PurgeSubscriptions()
		{
			bool retVal=false;
			DisableEvents();
			// Clears the share folder's contents but keeps the folder.
			retVal =fo.DeleteDirContents(User.GetFavHome() + "\\" + User.GetShareFolder());
			EnableEvents();
			return retVal;
		}
		public bool AppendSubscriptions(string XmlStructure)
		{
			try
			{
				ProcessSubscriptionsStructure(XmlStructure,User.GetFavHome() + "\\" + User.GetShareFolder());
			}
			catch(Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Runs the same steps as AppendSubscriptions; nothing is cleared first, and bookmark files
		/// already present keep their text.
		/// </summary>
		public bool ReplaceSubscriptions(string XmlStructure)
		{
			Debugger.Write("Applying Subscriptions");
			try
			{
				ProcessSubscriptionsStructure(XmlStructure,User.GetFavHome() + "\\" + User.GetShareFolder());
			}
			catch (Exception e)
			{
				Debugger.Write(e.Message + e.StackTrace);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Bookmark paths arrive rooted, such as \News\Foo, and are appended to the favourites
		/// folder with .url; a path leading outside it returns false without touching disk.
		/// </summary>
		public bool DeleteBookmark(string bookmark)
		{
			if (!IsUnder(User.GetFavHome() + bookmark + ".url", User.GetFavHome()))
				return false;
			return fo.DeleteFile(User.GetFavHome() + bookmark + ".url");
		}
		public bool AddBookmark(string bookmark,string contents)
		{
			if (!IsUnder(User.GetFavHome() + bookmark + ".url", User.GetFavHome()))
				return false;
			return fo.InsertFile(User.GetFavHome() + bookmark + ".url",contents);
		}
		public bool RenameBookmark(string oldname, string newname)
		{
			// Both the old and new names must stay inside the favourites folder.
			if (!IsUnder(User.GetFavHome() + oldname + ".url", User.GetFavHome())
				|| !IsUnder(User.GetFavHome() + newname + ".url", User.GetFavHome()))
				return false;
			return fo.RenameFile(User.GetFavHome() + oldname + ".url", User.GetFavHome()+ newname + ".url");
		}
		public bool EditBookmark(string bookmark,string url)
		{
			if (!IsUnder(User.GetFavHome() + bookmark + ".url", User.GetFavHome()))
				return false;
			return fo.updateURL(User.GetFavHome() + bookmark + ".url",url);
		}
		public bool DeleteCategory(string categ)
		{
			if (!IsUnder(User.GetFavHome() + categ, User.GetFavHome()))
				return false;
			// Stops before removing the folder if clearing its contents reports failure.
			if (!fo.DeleteDirContents(User.GetFavHome() + categ))
				return false;
			return fo.DeleteDir(User.GetFavHome() + categ);
		}
		public bool AddCategory(string categ)
		{
			if (!IsUnder(User.GetFavHome() + categ, User.GetFavHome()))
				return false;
			return fo.CreateDir(User.GetFavHome() + categ);
		}
		public bool RenameCategory(string oldname, string newname)
		{
			if (!IsUnder(User.GetFavHome() + oldname, User.GetFavHome())
				|| !IsUnder(User.GetFavHome() + newname, User.GetFavHome()))
				return false;
			return fo.RenameDir(User.GetFavHome() + oldname, User.GetFavHome() + newname);
		}
	}
}
