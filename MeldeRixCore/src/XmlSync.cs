using System;
using System.IO;
using System.Collections;

namespace MeldeRixCore
{
	/// <summary>
	/// XmlSync - used to generate whether the file information between two XML
    /// file structures.
	/// </summary>
	public class XmlSync
	{
        public XmlSync(string LeftXml, string RightXml)
        {
            LeftEvents = new ArrayList();
            RightEvents = new ArrayList();
            Left = new SyncFolder();
            Right = new SyncFolder();
            Left.Parse(LeftXml);
            Right.Parse(RightXml);
        }

        /// <summary>
        /// Left is the source of truth; the returned events turn Right into Left.
        /// </summary>
        public string CopyRight(string UserName, long ClientID)
        {
            // This copies Left to Right
            this.UserName = UserName;
            this.ClientID = ClientID;
            ArrayList Events = ProcessCopyRightFolder(Left, Right);
            SyncManager Sync = new SyncManager();

            // The sync time is always sent as 0.
            return Sync.Events2Xml(Events, UserName, ClientID.ToString(), 0);
        }

        /// <summary>
        /// ProcessCopyRightFolder - finds out what is different between two folders and puts
        /// it into an events array
        /// </summary>
        /// <param name="LeftFolder">The first structure used to denote if operation is a delete
        /// or add.</param>
        /// <param name="RightFolder">The second structure used to determine if the operation
        /// is an update.</param>
        /// <returns>An ArrayList of events that have to be performed to make the right folder
        /// equal to the left.</returns>
        private ArrayList ProcessCopyRightFolder(SyncFolder LeftFolder, SyncFolder RightFolder)
        {
            ICollection LeftFileKeys;
            LeftFileKeys = LeftFolder.Files.Keys;

            ICollection RightFileKeys;
            RightFileKeys = RightFolder.Files.Keys;

            bool AnUpdateOccured;
            AnUpdateOccured = true;

            while (AnUpdateOccured)
            {
                AnUpdateOccured = false;

                // A Hashtable enumerator becomes invalid once the table changes. Each change
                // therefore breaks out and restarts the scan over the live Keys view until a pass
                // changes nothing.
                foreach (string RightKey in RightFileKeys)
                {
                    foreach(string LeftKey in LeftFileKeys)
                    {
                        // Update check - happens before all else
                        FileType LeftType = (FileType) LeftFolder.Files[LeftKey];
                        string LeftURL = getURL(LeftType.Contents);

                        FileType RightType = (FileType) RightFolder.Files[RightKey];
                        // Only the URL lines are compared, so other edits inside a .url file raise
                        // no update. Swapping in the Left entry makes the same pair equal on the
                        // next pass, which ends the loop.
                        if (!LeftURL.Equals(getURL(RightType.Contents)) && RightKey == LeftKey)
                        {
                            SkyEvent eventio = new SkyEvent();
                            eventio.SetTheType(EventTypes.UpdateBookmark);
                            eventio.SetClientID(ClientID);
                            eventio.SetNewName(((FileType) LeftFolder.Files[LeftKey]).FullName);
                            eventio.SetOldName(((FileType) RightFolder.Files[RightKey]).FullName);
                            eventio.SetContents(((FileType) LeftFolder.Files[LeftKey]).Contents);
                            RightEvents.Add(eventio);
                            RightFolder.Files.Remove(RightKey);
                            RightFolder.Files.Add(LeftKey, LeftFolder.Files[LeftKey]);
                            // break out of the for loop to refresh iterators
                            AnUpdateOccured = true;
                            break;
                        }

                    }

                    if (AnUpdateOccured) break;
                }

            }

            LeftFileKeys = LeftFolder.Files.Keys;

            RightFileKeys = RightFolder.Files.Keys;

            AnUpdateOccured = true;

            while (AnUpdateOccured)
            {
                AnUpdateOccured = false;

                foreach (string RightKey in RightFileKeys)
                {
                    // Bookmark deletions run before additions. Both come after updates, so an
                    // updated key is never also deleted.
                    if (!LeftFolder.Files.ContainsKey(RightKey))
                    {
                        // This file exists in Right, but not in Left, we need to delete it and continue
                        // related events together, if possible.
                        SkyEvent eventio = new SkyEvent();
                        eventio.SetTheType(EventTypes.DeleteBookmark);
                        eventio.SetClientID(ClientID);
                        eventio.SetNewName(((FileType) RightFolder.Files[RightKey]).FullName);
                        RightEvents.Add(eventio);
                        RightFolder.Files.Remove(RightKey);
                        // break out of the for loop to refresh iterators
                        AnUpdateOccured = true;
                        break;
                    }
                }

            }

            // We have to iterate through all the files, but we
            // have to stop after each addition, and refresh the iterators

            // create refreshable list of files
            LeftFileKeys = LeftFolder.Files.Keys;

            RightFileKeys = RightFolder.Files.Keys;

            AnUpdateOccured = true;

            while (AnUpdateOccured)
            {
                AnUpdateOccured = false;

                foreach (string LeftKey in LeftFileKeys)
                {
                    if (!RightFolder.Files.ContainsKey(LeftKey))
                    {
                        // This file exists in Left, but not in Right, we need to add it and continue
                        // related events together, if possible.
                        SkyEvent eventio = new SkyEvent();
                        eventio.SetTheType(EventTypes.AddBookmark);
                        eventio.SetClientID(ClientID);
                        eventio.SetNewName(((FileType) LeftFolder.Files[LeftKey]).FullName);
                        eventio.SetContents(((FileType) LeftFolder.Files[LeftKey]).Contents);
                        RightEvents.Add(eventio);
                        // Right gets the Left entry itself, so the later passes see the keys as
                        // matching.
                        RightFolder.Files.Add(LeftKey, LeftFolder.Files[LeftKey]);
                        // break out of the for loop to refresh iterators
                        AnUpdateOccured = true;
                        break;
                    }
                }
            }

            // User actions on folders - full recursive deletion
            RightFileKeys = RightFolder.Folders.Keys;
            LeftFileKeys = LeftFolder.Folders.Keys;
            AnUpdateOccured = true;

            while (AnUpdateOccured)
            {
                AnUpdateOccured = false;

                foreach (string key in RightFileKeys)
                {
                    if (!LeftFolder.Folders.ContainsKey(key))
                    {
                        // This folder exists in RightFolder, but not in LeftFolder,
                        // we need to delete it and continue
                        // related events together, if possible.
                        SkyEvent eventio = new SkyEvent();
                        eventio.SetTheType(EventTypes.DeleteCategory);
                        eventio.SetClientID(ClientID);
                        SyncFolder tmpfolder;
                        tmpfolder = (SyncFolder)RightFolder.Folders[key];
                        eventio.SetNewName(tmpfolder.FullName);
                        RightEvents.Add(eventio);
                        // Removing the whole folder means its contents are never recursed into.
                        // One DeleteCategory event stands for the full subtree.
                        RightFolder.Folders.Remove(key);
                        // break out of the for loop to refresh iterators
                        AnUpdateOccured = true;
                        break;
                    }

                }

            }

            // User actions on folders - full recursive addition
            RightFileKeys = RightFolder.Folders.Keys;
            LeftFileKeys = LeftFolder.Folders.Keys;
            AnUpdateOccured = true;

            while (AnUpdateOccured)
            {
                AnUpdateOccured = false;
                foreach (string key in LeftFileKeys)
                {
                    if (!RightFolder.Folders.ContainsKey(key))
                    {
                        // This folder exists in LeftFolder, but not in RightFolder,
                        // we need to add it and continue
                        // related events together, if possible.
                        SkyEvent eventio = new SkyEvent();
                        eventio.SetTheType(EventTypes.AddCategory);
                        eventio.SetClientID(ClientID);
                        SyncFolder tmpfolder;
                        tmpfolder = (SyncFolder)LeftFolder.Folders[key];
                        eventio.SetNewName(tmpfolder.FullName);
                        RightEvents.Add(eventio);
                        // An empty folder is added so the recursion below reports each bookmark
                        // and subfolder in it as its own add event.
                        SyncFolder tmpFolder = new SyncFolder();
                        tmpFolder.Name = key;
                        RightFolder.Folders.Add(key, tmpFolder);
                        // break out of the for loop to refresh iterators
                        AnUpdateOccured = true;
                        break;
                    }

                }
            }

            // Recursive for all folder structures
            RightFileKeys = RightFolder.Folders.Keys;
            LeftFileKeys = LeftFolder.Folders.Keys;

            // By now both sides hold the same folder keys, so the Left lookup always finds a
            // folder.
            foreach (string key in RightFileKeys)
            {
                ProcessCopyRightFolder((SyncFolder)LeftFolder.Folders[key], (SyncFolder)RightFolder.Folders[key]);
            }

            // RightEvents is a field shared by every recursive call, so the top call returns
            // events from the whole tree in depth-first order.
            return RightEvents;
        }

        private static string getURL(string FileContents)
        {
            // This is the same rule as XmlOps.getURL, applied to text already in memory: the first
            // "URL=" line, or empty.
            StringReader sr = new StringReader(FileContents);
            string str = "";
            string rtnStr = "";

            // read all the files

            while (sr.Peek() > -1)
            {
                str = sr.ReadLine();
                // if the line starts with a url, break.
                if (str.StartsWith("URL=")) { rtnStr = str.Substring(4); break; }
            }

            return rtnStr;
        }


        private string UserName;
        private long ClientID;
        private SyncFolder Left;
        private SyncFolder Right;
        private ArrayList LeftEvents;
        private ArrayList RightEvents;
    }
}
