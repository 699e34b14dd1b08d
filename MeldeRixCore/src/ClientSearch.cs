/*
 * Walks bookmark structure XML, in the shape IEInterface.Dir2Xml writes, and either lists every
 * bookmark or keeps those whose name or address matches a search term. ScanBookmarks/ScanXml and
 * Search/SearchXml each parse the text, step to the first element inside the document element, and
 * hand it to a recursive walker. Category elements become path segments. Every other child element
 * is read as a bookmark whose first child holds the name and whose second holds the .url file
 * text, from which IEInterface.ExtractURL pulls the address.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Collections;
using System.Text.RegularExpressions;

namespace MeldeRixCore
{
	public class ClientSearch
	{
		public ClientSearch()
		{
		}
		public Queue ScanBookmarks(string XmlStructure)
		{
			Queue q = new Queue();
			ScanXml(XmlStructure, q);
			return q;
		}
		public void ScanXml(string XmlStructure,Queue Results)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(XmlStructure);

			// The first child is taken to be the XML declaration, its sibling the document
			// element, and that element's first child the structure element whose children are
			// walked.
			XmlNode rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
			ScanCategory("", "", rootNode,Results);
		}
		private void ScanCategory(string sourceDir, string targetDir, XmlNode thisNode,Queue Results)
		{
			string name, url;
			string dirName;
			
			// Paths grow with backslashes: at the root "" + "" + "\\" gives "\\"; a category News
			// beneath it gets "\\" and "News" and builds "\\News\\", so a bookmark Foo there is
			// named "\\News\\Foo".
			string sourcePath = sourceDir + targetDir + "\\";

			if (thisNode.HasChildNodes)
			{
				for(int i=0; i<thisNode.ChildNodes.Count; i++)
				{
					if (thisNode.ChildNodes[i].Name=="category")
					{
						// The category's first attribute is used as its name, whatever that
						// attribute is called.
						dirName = thisNode.ChildNodes[i].Attributes[0].InnerText;

						ScanCategory(sourcePath,dirName, thisNode.ChildNodes[i].CloneNode(true),Results);
					}
					else
					{
						name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
						url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;

						ClientSearchResult temp=new ClientSearchResult();
						temp.Name=sourcePath+name;
						temp.URL = IEInterface.ExtractURL(url);

						Results.Enqueue(temp);
					}
				}
			}
		}
		public ArrayList Search(string XmlStructure,string Term,bool MatchName, bool MatchURL)
		{
			ArrayList retval = new ArrayList();
			SearchXml(XmlStructure,Term,retval,MatchName, MatchURL);
			return retval;
		}
		public void SearchXml(string XmlStructure, string Term,ArrayList Results, bool MatchName, bool MatchURL)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(XmlStructure);

			XmlNode rootNode = doc.FirstChild.NextSibling.ChildNodes[0];
			SearchCategory(Term,"", "", rootNode,Results, MatchName, MatchURL);
		}
		private void SearchCategory(string input,string sourceDir, string targetDir, XmlNode thisNode, ArrayList Results, bool MatchName, bool MatchURL)
		{
			// Stripping characters before building the regex keeps the term from carrying escapes
			// or quantifiers.
			input = input.Replace("\\","");
			input = input.Replace("?","");
			input = input.Replace("~","");
			input = input.Replace("{","");
			input = input.Replace("}","");
			input = input.Replace("/","");
			input = input.Replace("!","");
			input = input.Replace("%","");

			string name, url;
			string dirName;
			bool success = false;
			string sourcePath = sourceDir + targetDir + "\\";

			if (thisNode.HasChildNodes)
			{
				for(int i=0; i<thisNode.ChildNodes.Count; i++)
				{
					if (thisNode.ChildNodes[i].Name=="category")
					{
						dirName = thisNode.ChildNodes[i].Attributes[0].InnerText;

						SearchCategory(input,sourcePath,dirName, thisNode.ChildNodes[i].CloneNode(true),Results, MatchName, MatchURL);
					}
					else
					{
						name = thisNode.ChildNodes[i].ChildNodes[0].InnerText;
						url = thisNode.ChildNodes[i].ChildNodes[1].InnerText;
						success = false;

						// The URL is tested only when name matching is off or has failed, so each
						// bookmark is added at most once; unlike ScanCategory, the result name
						// carries no folder path.
						if (MatchName)
						{
							success = IsMatch(input,name);
						}
						if (!success)
						{
							if (MatchURL)
							{
								success = IsMatch(input,IEInterface.ExtractURL(url));
							}
						}
						if (success)
						{
							ClientSearchResult temp=new ClientSearchResult();
							temp.Name= name;
							temp.URL=IEInterface.ExtractURL(url);

							Results.Add(temp);
						}
					}
				}
			}
		}
		private bool IsMatch(string SearchPattern, string SearchString)
		{
			Regex x;
			try
			{ 
				// A term that is still not a valid pattern after stripping throws here and counts
				// as no match; matching ignores case and succeeds anywhere in the string.
				x = new Regex(SearchPattern,RegexOptions.IgnoreCase);
			}
			catch(Exception)
			{
				return false;
			}
			if(x.IsMatch(SearchString))
			{
				return true;
			}
			return false;
		}
	}
}
