using System;
using System.Net;
using System.Security.Cryptography;
using System.Diagnostics;

using Microsoft.Win32;

namespace MeldeRixCore
{
	public class Win32ClientUtil
	{

		/* Class implementation */
		public Win32ClientUtil( UserInfo user )
		{
			usr = user;
			xo = new XmlOps( usr );
		}

		//Returns the root folders of the user
		public string[] ListDirs()
		{
			return xo.GetDirList(usr.GetFavHome());
		}

		//Launches the url in the browser specified in the registry, so will not always be IE
		public void LaunchWebsite(string url)
		{
			Process p = new Process();
			p.StartInfo.FileName = getDefaultBrowser();
			p.StartInfo.Arguments = url;
			// With no browser registered, the shell opens the address itself.
			if (p.StartInfo.FileName == string.Empty)
			{
				p.StartInfo.FileName = url;
				p.StartInfo.Arguments = string.Empty;
			}
			p.Start();
		}

		public string getDefaultBrowser()
		{
			string browser = string.Empty;
			RegistryKey key = null;
			try
			{
				key = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);
				if (key == null)
					return browser;

				browser = key.GetValue(null).ToString().ToLower().Replace("\"", "");
				if (!browser.EndsWith("exe"))
					browser = browser.Substring(0, browser.LastIndexOf(".exe") + 4);

			}
			finally
			{
				if (key != null)
					key.Close();
			}
			return browser;
		}

		public string AboutText(string version)
		{
			string aboutTex;
			aboutTex = "\nSkymarks(tm) Version " + version + "\n\n";
			aboutTex = aboutTex + "Copyright 2004 Lanlalio Enterprises LLC/Talvarex Innovations LLC.  All rights reserved. Skymarks and the ";
			aboutTex = aboutTex + "Skymarks logos are trademarks of Lanlalio Enterprises LLC.  All rights reserved. F3 is a ";
			aboutTex = aboutTex + "registered trademark of Lanlalio Enterprises, LLC.  All rights reserved.\n\n";
			aboutTex = aboutTex + "Current compatibility: Microsoft Windows 2000/XP; Internet Explorer 5 and above.\n\n";
			aboutTex = aboutTex + "Credits:\n";
			aboutTex = aboutTex + " - Coding: F3, Talvarex Innovations LLC\n";
			aboutTex = aboutTex + " - Design: F3 (Icons by Garlaria)\n";
			return aboutTex;
		}

		public static bool IsConnected()
		{
			//Just look to see if we are connected to anything: an interface other than loopback is up
			return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
		}

		private UserInfo usr;
		private XmlOps xo;
	}
}
