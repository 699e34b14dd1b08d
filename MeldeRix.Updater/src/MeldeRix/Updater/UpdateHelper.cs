/*
 * Prepares and runs an installer update. PrepareSource sets the installer URL and a target path in
 * the current directory, and clears DownloadSuccess. RemoveTargetFile and RunSetup then use that
 * TargetFile. ShutdownParent kills the process with ParentID, or processes named Obvotor. ParentID
 * and DownloadSuccess are static, so DownloadThread's result is visible here.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MeldeRix.Updater
{
	public class UpdateHelper
	{
		public string TargetFile;
		public string UpdateURL;
		public string UpdateFile;
		public string WorkingFolder;
		public static int ParentID;
		public static bool DownloadSuccess;

		public UpdateHelper()
		{
		}

		public void ShutdownParent()
		{
			// A ParentID of zero or less falls back to killing by name; any kill failure is
			// ignored.
			if (ParentID > 0)
			{
				try{
					Process parentProcess = Process.GetProcessById(ParentID);
					parentProcess.Kill();
				}
				catch(Exception)
				{
					
				}
			}
			else
			{
				try{
					Process[] runningObvotor = Process.GetProcessesByName("Obvotor");
					foreach (Process p in runningObvotor) p.Kill();
				}
				catch(Exception)
				{
					
				}
			}
		}

		public bool PrepareSource()
		{
			UpdateURL = "http://www.updates.example/WebSetup/ObvotorInstaller.exe";
			UpdateFile = @"ObvotorInstaller.exe";
			WorkingFolder = Directory.GetCurrentDirectory(); 
			TargetFile = WorkingFolder + "\\" + UpdateFile;
			DownloadSuccess = false;
			return true;
		}

		public bool RemoveTargetFile()
		{
			try
			{
				if (File.Exists(TargetFile))
					File.Delete(TargetFile);
			}
			catch(Exception)
			{
				// False means an existing file could not be deleted.
				return false;
			}
			
			return true;
		}

		public void RunSetup()
		{
			Process thisProcess = new System.Diagnostics.Process();
			thisProcess.StartInfo.FileName = TargetFile;
			thisProcess.Start();
		}
	}
}
