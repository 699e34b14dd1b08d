/*
 * Appends timestamped lines to a debug.log file and can read it back or empty it. Every method
 * catches its own errors and returns them as a value, so logging never throws into the caller.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Timers;

namespace MeldeRixCore
{
	public class Debugger
	{
		/// <summary>
		/// Resolved once, when the class is first used, so later changes to the working directory
		/// do not move the log.
		/// </summary>
		private static string LogFile = Directory.GetCurrentDirectory() + "\\debug.log";
		public Debugger()
		{
		}
		public static bool Write(string str)
		{
			try
			{
				return WriteLog(str);
			}
			catch(Exception)
			{
				return false;
			}
		}
		public static bool WriteLog(string text)
		{
			try
			{
				using (StreamWriter sw = File.AppendText(LogFile))
				{
					sw.Write(DateTime.Now.ToString() + ": ");
					sw.WriteLine(text);
				}
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}
		public static string Read()
		{
			try
			{
				using (StreamReader sr = File.OpenText(LogFile))
				{
					return sr.ReadToEnd();
				}
			}
			catch(Exception)
			{
				// A read failure, including a missing log, returns the text ERROR instead of
				// throwing.
				return "ERROR";
			}
		}
		public static bool Clear()
		{
			try
			{
				// Truncate needs an existing file, so Clear returns false when nothing has been
				// logged yet.
				FileStream logFile = new FileStream(LogFile,FileMode.Truncate, FileAccess.ReadWrite); 
				StreamWriter sw = new StreamWriter(logFile);
				sw.Write("");
				sw.Close();
				logFile.Close();
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}
	}
}
