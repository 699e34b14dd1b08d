using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;

namespace MeldeRixCore
{
	/// <summary>
	/// XmlOps - used to convert directory structures to Xml formats.
	/// </summary>
	public class XmlOps
	{
        public XmlOps(UserInfo User)
        {
            this.User = User;
        }

        // **********************************************
        //
        // generic directory to XMl operations
        //
        // **********************************************
        //

        /// <summary>
        /// Dir2Xml - used to to convert a directory structure into an XML string for the
        /// client.
        /// </summary>
        /// <param name="Dir">The root directory to scan in.</param>
        /// <param name="doFull">A boolean value denoting whether to get the full url
        /// contents or just the url.</param>
        /// <returns>An XML string of the following format:
        /// <structure clientid="81237891238" userid="U129381293" lastsynctime="1301891">
        /// <category name="Sports">
        /// <category name="Cycling">
        /// <bookmark>
        /// <name>Paris Road Bike Race</name>
        /// <contents> ... url data </contents>
        /// </bookmark>
        /// </category>
        /// </category>
        /// </structure>
        ///
        /// A structure element containing one or more category elements.
        /// Each category element containing one or more category elements or a bookmark
        /// element.
        /// Each bookmark containing a name and contents of the url where the contents
        /// is controlled by the doFull variable.
        ///
        /// Whenever possible the userid, clientid, and lastsynctime values should be used
        /// in the structure element.
        /// </returns>
        public string Dir2Xml(string Dir, bool doFull)
        {
            // The writer and its buffer belong to this instance.
            strW = new StringWriter();
            dirXml = new XmlTextWriter(strW);

            dirXml.WriteStartDocument();
            dirXml.Formatting = Formatting.Indented;
            // Readers reach the structure element as FirstChild.NextSibling.ChildNodes[0], so the
            // declaration, then Skymark, then structure must stay in this order.
            dirXml.WriteStartElement("Skymark");
            dirXml.WriteStartElement("structure");

            dirXml.WriteAttributeString("userid",User.GetUser());

            dirXml.WriteAttributeString("clientid",User.GetClientID().ToString());

            // The last sync time is always written as "0" here.
            dirXml.WriteAttributeString("lastsynctime","0");
            ProcessDirectory(Dir,doFull);

            // This closes structure; WriteEndDocument then closes the still-open Skymark element.
            dirXml.WriteEndElement();
            dirXml.WriteEndDocument();

            dirXml.Close();
            strW.Close();

            return strW.ToString();
        }

        /// <summary>
        /// SearchXml - searches for a syring pattern within a structure.  This method will parse the
        /// structure for the search term and match either just the url or the entire url contents.
        /// This method will attempt to match against Name or Url and returns the complete name or url on the
        /// server side bookmark.
        /// </summary>
        /// <param name="term">A string query.</param>
        /// <param name="getName">True for name, false otherwise (getName uses name, regardless).</param>
        /// <returns>An ArrayList of the strings that matched the query prepended with the
        /// Favorites Name on the server side.
        /// </returns>
        public ArrayList SearchXml(string term, bool getName)
        {

            results = new ArrayList();

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(User.GetCurrentStructure());
            // FirstChild is the XML declaration, its sibling is Skymark, and that element's first
            // child is structure. Input without a declaration would shift this by one node.
            XmlNode root = xml.FirstChild.NextSibling.ChildNodes[0];
            string rootDir = User.GetFavHome();

            SearchCategory(term, rootDir, "", root,getName);

            return results;
        }

        /// <summary>
        /// Get's the list of bad urls according to the last batch
        /// </summary>
        /// <returns>An array list of the bad urls from the last 404 check.</returns>
        public ArrayList GetBadUrls()
        {
            results = new ArrayList();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(User.GetCurrentStructure());
            XmlNode root = xml.FirstChild.NextSibling.ChildNodes[0];
            string rootDir = User.GetFavHome();

            // ScanCategory adds to this.results at every level of the tree.
            ScanCategory(rootDir,"", root);

            return results;
        }

        /// <summary>
        /// Restore - converts a XML file into a directory structure and writes it to disk.
        /// </summary>
        /// <param name="filename">The XML file.</param>
        /// <param name="root">The root directory on the server side of the application.</param>
        public void Restore(string filename, string root)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(filename);
            XmlNode tmpNode = xml.FirstChild.NextSibling.ChildNodes[0];

            ProcessCategory(root, "", tmpNode);
        }

        /// <summary>
        /// XmlToDir - converts an XML string into a directory structure and writes it to
        /// disk.
        /// </summary>
        /// <param name="xmlString">The XML string in a generic XML format of:
        /// <structure clientid="81237891238" userid="U129381293" lastsynctime="1301891">
        /// <category name="Sports">
        /// <category name="Cycling">
        /// <bookmark>
        /// <name>Paris Road Bike Race</name>
        /// <contents> ... url data </contents>
        /// </bookmark>
        /// </category>
        /// </category>
        /// </structure>
        /// A structure element containing one or more category elements.
        /// Each category element containing one or more category elements or a bookmark
        /// element.
        /// Each bookmark containing a name and contents of the url where the contents
        /// is controlled by the doFull variable.
        ///
        /// Whenever possible the userid, clientid, and lastsynctime values should be used
        /// in the structure element.
        /// </param>
        /// <param name="root">The root directory on the server side of the application.</param>
        public void XmlToDir(string xmlString, string root)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlString);
            XmlNode tmpNode = xml.FirstChild.NextSibling.ChildNodes[0];

            ProcessCategory(root, "", tmpNode);

        }

        /// <summary>
        /// getNumBookmarks - gets the number of bookmarks for a particular user.
        /// </summary>
        /// <returns>The number of bookmarks.</returns>
        public int getNumBookmarks()
        {
            numBookmarks = 0;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(User.GetCurrentStructure());
            XmlNode root = xml.FirstChild.NextSibling.ChildNodes[0];

            CountBookmarks(root);

            return numBookmarks;
        }

        private void ProcessCategory(string sourceDir, string targetDir,
            XmlNode thisNode)
        {
            string name, url, tmpstr;
            // For the top call, targetDir is empty, which gives "root\\\\". GetFullPath collapses
            // the doubled separator later.
            string directory = sourceDir + "\\" + targetDir + "\\";
            // This rejects category names such as ".." or rooted paths that would leave sourceDir.
            // The top call has no name to check, so it is skipped.
            if (targetDir.Length > 0 && !IsBelow(sourceDir, directory))
            {
                return;
            }
            fops = new FileSystemInterface(User);
            fops.CreateDir(directory);

            // process the children if necessary
            if (thisNode.HasChildNodes)
            {
                for (int i = 0; i < thisNode.ChildNodes.Count; i++)
                {
                    if (thisNode.ChildNodes[i].Name == "category")
                    {
                        // The first attribute is taken as the category name, whatever it is
                        // called.
                        tmpstr = thisNode.ChildNodes[i].Attributes[0].InnerText;
                        ProcessCategory(directory, tmpstr,
                            thisNode.ChildNodes[i].CloneNode(true));
                    }
                    else
                    {
                        // A bookmark must hold name first and contents second. Any other
                        // non-category child is read the same way.
                        name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
                        url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;
                        ProcessUrl(directory, name, url);
                    }
                }
            }
        }

        private void ProcessUrl(string path, string file, string contents)
        {
            string filename = path + file;
            // This catches bookmark names like "..\\x" that would write outside the category
            // folder.
            if (!IsBelow(path, filename))
            {
                return;
            }
            fops.InsertFile(filename,contents);
        }

        private static bool IsBelow(string baseDir, string path)
        {
            // An empty base means the current directory. The trailing backslash stops "C:\\fav"
            // from matching "C:\\favorites\\a".
            string basePath = Path.GetFullPath(baseDir.Length > 0 ? baseDir : ".").TrimEnd('\\') + "\\";
            string fullPath = Path.GetFullPath(path).TrimEnd('\\');
            // The base itself never counts as below it: "C:\\fav" is trimmed to 7 characters,
            // shorter than the 8 of "C:\\fav\\". Case is ignored, as on Windows paths.
            return fullPath.Length >= basePath.Length
                && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void SearchCategory(string input, string sourceDir,
            string targetDir, XmlNode thisNode, bool getName)
        {
            string name, url, tmpstr;
            string results = "";
            // There is no separator between sourceDir and targetDir, so sourceDir must already end
            // with one. "C:\\Fav" plus "Sports" gives "C:\\FavSports\\".
            string directory = sourceDir + targetDir + "\\";

            if (thisNode.HasChildNodes)
            {
                for (int i = 0; i < thisNode.ChildNodes.Count; i++)
                {
                    if (thisNode.ChildNodes[i].Name == "category")
                    {
                        tmpstr = thisNode.ChildNodes[i].Attributes[0].InnerText;
                        results = "";
                        SearchCategory(input,directory, tmpstr,
                            thisNode.ChildNodes[i].CloneNode(true), getName);
                    }
                    else
                    {
                        name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
                        url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;
                        results = SearchUrl(input, directory, name, url, getName);
                    }

                    if(results.Length > 0)
                    {
                        this.results.Add(results);
                    }
                }
            }
        }

        private string SearchUrl(string input, string directory, string linkname,
            string contents, bool getName)
        {
            // do a case insensitive search for the term as typed.
            Regex pattern= new Regex(Regex.Escape(input), RegexOptions.IgnoreCase);
            // check it against the names and urls
            string result="";

            // Either the link name or the stored contents may match. The getName flag only picks
            // which one is returned.
            if(pattern.IsMatch(linkname) || pattern.IsMatch(contents))
            {
                if(getName)
                {
                    result = directory + linkname;
                }
                else
                {
                    result = contents;
                }
            }

            return result;
        }

        private void ScanCategory(string sourceDir, string targetDir, XmlNode thisNode)
        {
            string name, url, tmpstr;
            string results = "";

            string directory;
            if (targetDir.Length > 0)
            {
                // Only nested levels add a separator. The top level uses sourceDir as given.
                directory = sourceDir + "\\" + targetDir + "\\";
            }
            else
            {
                directory = sourceDir;
            }

            if (thisNode.HasChildNodes)
            {
                for (int i = 0; i < thisNode.ChildNodes.Count; i++)
                {
                    if (thisNode.ChildNodes[i].Name == "category")
                    {
                        tmpstr = thisNode.ChildNodes[i].Attributes[0].InnerText;
                        results = "";
                        ScanCategory(directory,tmpstr,  thisNode.ChildNodes[i].CloneNode(true));
                    }
                    else
                    {
                        name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
                        url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;
                        results = Check404(directory, name, url);
                    }

                    if(results.Length > 0)
                    {
                        this.results.Add(results);
                    }
                }
            }

        }

        private string Check404(string dir, string fileName, string url)
        {
            // Parse it with Dns
            bool exists = true;
            string address = IEInterface.ExtractURL(url);

            try
            {
                // This checks only that the host of the bookmark's address resolves; no HTTP
                // request is made. Any failure other than these two propagates.
                Dns.Resolve(new Uri(address).Host);
            }
            catch (SocketException)
            {
                // thrown when hostname cannot be resolved
                exists = false;
            }
            catch (UriFormatException)
            {
                // no address that names a host
                exists = false;
            }

            // A bad bookmark gives its address; a good one gives nothing.
            return exists ? "" : address;

        }

        /// <summary>
        /// ProcessDirectory - recursive method to scan an entire directory.
        /// </summary>
        /// <param name="targetDirectory">The root directory to scan.</param>
        /// <param name="doFull">A boolean used to determine of we get the full url, or just the url.</param>
        private void ProcessDirectory(string targetDirectory, bool doFull)
        {
            // Process the list of directories found in the directory.
            string [] subdirectoryEntries = Directory.GetDirectories(targetDirectory);

            // write sub element for directories
            foreach(string subdirectory in  subdirectoryEntries)
            {
                // If there is no backslash, LastIndexOf gives -1, so pos is 0 and the whole path
                // becomes the name.
                int pos = subdirectory.LastIndexOf('\\') + 1;
                dirXml.WriteStartElement("category");
                dirXml.WriteAttributeString("name", subdirectory.Substring(pos));
                ProcessDirectory(subdirectory,doFull);
                dirXml.WriteEndElement();
            }

            // process the files
            string [] fileEntries = Directory.GetFiles(targetDirectory,"*.url");
            foreach(string fileName in fileEntries)
            {
                ProcessFile(fileName,doFull);
            }
        }

        /// <summary>
        /// ProcessFile - represents the bookmark in the XML structure.  Used to write a
        /// bookmark element to the XML structure.
        /// </summary>
        /// <param name="path">The fully qualified path to the file.</param>
        /// <param name="FullContents">A boolean value used to determine if the rendered contents
        /// of the url will be sent (true) or whether just a url will be sent.</param>
        private void ProcessFile(string path, bool FullContents)
        {
            string fc = null;
            // The name keeps its ".url" extension, so a restored file gets the same name back.
            int pos = path.LastIndexOf('\\') + 1;
            if (FullContents)
            {
                fc = getContents(path);
            }
            else
            {
                fc = getURL(path);
            }

            dirXml.WriteStartElement("bookmark");
            dirXml.WriteElementString("name",path.Substring(pos));
            dirXml.WriteElementString("contents",fc);
            dirXml.WriteEndElement();
        }

        /// <summary>
        /// Gets the URL from the url, and strips out the other crap.
        /// </summary>
        /// <param name="fileName">The fully qualified file name of the file.</param>
        /// <returns>A string containing the url.</returns>
        public string getURL(string fileName)
        {
            // The file is opened read-only and shared for reading, so other readers can keep it
            // open at the same time.
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1028, true);
            StreamReader sr = new StreamReader(fs);
            string str ="";
            string rtnStr = "";

            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            // read all the files

            while (sr.Peek() > -1)
            {
                str = sr.ReadLine();
                // if the line starts with a url, break.
                if (str.StartsWith("URL=")) {rtnStr = str.Substring(4); break;}
            }

            fs.Close();

            return rtnStr;
        }

        private string getContents(string fileName)
        {
            FileSystemInterface fi = new FileSystemInterface(User);
            return fi.getContents(fileName);
        }

        private void CountBookmarks(XmlNode thisNode)
        {
            // process the children if necessary
            if(thisNode.HasChildNodes)
            {
                for(int i=0;i<thisNode.ChildNodes.Count;i++)
                {
                    if(thisNode.ChildNodes[i].Name == "category")
                    {
                        // Each level deep-clones its subtree, so counting costs extra copies on
                        // deep trees. Any non-category child counts as one bookmark.
                        CountBookmarks(thisNode.ChildNodes[i].CloneNode(true));
                    }
                    else
                        numBookmarks += 1;
                }
            }
        }

        public string[] GetDirList(string dir)
        {
            string list = GetDirs(dir);
            string[] names = list.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            return names;
        }

        private string GetDirs(string targetDirectory)
        {
            // Process the list of directories found in the directory.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            string structure = "";

            foreach (string subdirectory in subdirectoryEntries)
            {
                int pos = subdirectory.LastIndexOf('\\') + 1;
                // Names are made relative to the favorites home and joined with "/", so folder
                // names containing "/" would split wrongly.
                structure += subdirectory.Replace(User.GetFavHome() + Path.DirectorySeparatorChar, "") + "/";
                structure += GetDirs(subdirectory);
            }
            return structure;
        }

        public ArrayList ProcessShareInfo(string ShareXml)
        {
            // read in the xml
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(ShareXml);
            SkyShare aShare;
            long Timestamp;
            string Name, UserName;
            bool Access, Subscribed;
            XmlNode tmpNode = xml.FirstChild.NextSibling.ChildNodes[0];
            ArrayList ShareList = new ArrayList();

            if (tmpNode.HasChildNodes)
            {
                for (int i = 0; i < tmpNode.ChildNodes.Count; i++)
                {
                    if (tmpNode.ChildNodes[i].Name == "share")
                    {
                        // Create the share class
                        Name = tmpNode.ChildNodes[i].Attributes[0].Value;
                        // Attributes are read by position: name, subscribed, access, user name,
                        // timestamp. ToBoolean accepts only "True"/"False" (any case) and ToInt64
                        // throws FormatException on non-numbers.
                        Subscribed = Convert.ToBoolean(tmpNode.ChildNodes[i].Attributes[1].Value);
                        Access = Convert.ToBoolean(tmpNode.ChildNodes[i].Attributes[2].Value);
                        UserName = tmpNode.ChildNodes[i].Attributes[3].Value;
                        Timestamp = Convert.ToInt64(tmpNode.ChildNodes[i].Attributes[4].Value);

                        aShare = new SkyShare(Timestamp, Name, UserName, Subscribed, Access);

                        // Add subscribers
                        if (tmpNode.ChildNodes[i].HasChildNodes)
                        {
                            for (int j = 0; j < tmpNode.ChildNodes[i].ChildNodes.Count; j++)
                            {
                                // Each subscriber child carries the user name as its second
                                // attribute.
                                UserName = tmpNode.ChildNodes[i].ChildNodes[j].Attributes[1].Value;
                                aShare.AddSubscriber(UserName);
                            }
                        }

                        // add to array list
                        ShareList.Add(aShare);
                    }
                }
            }

            return ShareList;
        }

        public void ApplyShareStructure(XmlNode thisNode, string root)
        {
            XmlNode tmpNode;

            string subPath = "";

            // process the shares in the root node
            if (thisNode.HasChildNodes)
            {
                for (int i = 0; i < thisNode.ChildNodes.Count; i++)
                {
                    if (thisNode.ChildNodes[i].Name == "subscription")
                    {
                        // root is joined without a separator, so it must end with a backslash. The
                        // subscription name is the first attribute.
                        subPath = root + thisNode.ChildNodes[i].Attributes[0].InnerText + "\\";

                        // A subscription name like "..\\x" would place its categories outside
                        // root, so it is skipped.
                        if (!IsBelow(root, subPath))
                        {
                            continue;
                        }

                        if (thisNode.ChildNodes[i].HasChildNodes)
                        {
                            for (int j = 0; j < thisNode.ChildNodes[i].ChildNodes.Count; j++)
                            {
                                tmpNode = thisNode.ChildNodes[i].ChildNodes[j];
                                // Each child is passed as the top node, so its own children are
                                // created directly under subPath.
                                ProcessCategory(subPath, "", tmpNode);
                            }

                        }
                    }

                }
            }

        }

        public void ProcessShareStructure(string xmlString, string root)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(xmlString);
            XmlNode tmpNode = xml.FirstChild.NextSibling.ChildNodes[0];
            ApplyShareStructure(tmpNode, root);
        }

        private XmlTextWriter dirXml;
        private StringWriter strW;
        private FileSystemInterface fops;
        private ArrayList results;
        private UserInfo User;
        private int numBookmarks = 0;

    }
}
