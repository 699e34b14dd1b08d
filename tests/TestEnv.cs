using System;
using System.IO;
using Microsoft.Win32;
using MeldeRixCore;
using NUnit.Framework;

namespace Tests
{
	/// <summary>
	/// The run's HOME (set by the README's test command) holds the registry and folders; this
	/// writes the shell's Favorites value there, as the shell stand-in does.
	/// </summary>
	[SetUpFixture]
	public class TestEnv
	{
		public static string Home = Environment.GetEnvironmentVariable("HOME");

		public static string Repo = Path.Combine(Path.GetDirectoryName(typeof(TestEnv).Assembly.Location), "../../..");

		/// <summary>The shell stand-in writes the Favorites value, the Run key and the default browser.</summary>
		[SetUp]
		public void Prepare()
		{
			Directory.SetCurrentDirectory(Path.GetDirectoryName(typeof(TestEnv).Assembly.Location));
			System.Diagnostics.Process shell = System.Diagnostics.Process.Start("bash", "\"" + Repo + "/stubs/shell/prepare-shell.sh\" \"" + NewFolder("Favorites") + "\"");
			shell.WaitForExit();
			Assert.AreEqual(0, shell.ExitCode);
		}

		public static string BrowserLog()
		{
			string log = Path.Combine(Home, "browser.log");
			return File.Exists(log) ? File.ReadAllText(log) : "";
		}

		public static void SetFavorites(string folder)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders");
			key.SetValue("Favorites", folder);
			key.Close();
		}

		public static string NewFolder(string name)
		{
			string dir = Path.Combine(Home, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static void WriteUrl(string file, string url)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, "[InternetShortcut]\r\nURL=" + url + "\r\n");
		}

		/// <summary>A user "alice" whose Favorites folder is a new folder.</summary>
		public static UserInfo NewUser(out string fav)
		{
			fav = NewFolder("fav");
			UserInfo user = new UserInfo();
			user.SetFavHome(fav);
			user.SetUser("alice");
			return user;
		}
	}
}
