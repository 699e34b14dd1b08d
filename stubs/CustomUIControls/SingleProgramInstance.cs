// STAND-IN: the outside "SingleProgramInstance" helper the client uses cannot be had here; this
// is a small one of its own, with only the members the client calls. A process holds the name
// through a file in the user's local application data that records its process ID, since
// Mono's named mutexes do not reach across processes.
using System;
using System.Diagnostics;
using System.IO;

namespace SpecialServices
{
	public class SingleProgramInstance : IDisposable
	{
		private string file;
		private bool owner;

		public SingleProgramInstance(string name)
		{
			string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, name + ".pid");
			owner = HolderAlive() == false;
			if (owner)
				File.WriteAllText(file, Process.GetCurrentProcess().Id.ToString());
		}

		/// <summary>False while another running process holds the name.</summary>
		public bool IsSingleInstance
		{
			get { return owner; }
		}

		private bool HolderAlive()
		{
			try
			{
				int id = int.Parse(File.ReadAllText(file).Trim());
				return id != Process.GetCurrentProcess().Id && !Process.GetProcessById(id).HasExited;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Raises the other process's window through Win32 on Windows; nothing to raise here.</summary>
		public void RaiseOtherProcess()
		{
		}

		public void Dispose()
		{
			if (owner && File.Exists(file))
				File.Delete(file);
			owner = false;
		}
	}
}
