using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MeldeRix.Updater;
using NUnit.Framework;

namespace Tests
{
	[TestFixture]
	public class UpdaterTests
	{
		public static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Test]
		public void DownloadThreadSavesTheFileAndReportsProgress()
		{
			byte[] installer = new byte[5000];
			new Random(1).NextBytes(installer);
			string prefix = "http://127.0.0.1:" + FreePort() + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Thread server = new Thread(delegate() {
				HttpListenerContext ctx = listener.GetContext();
				ctx.Response.ContentLength64 = installer.Length;
				ctx.Response.OutputStream.Write(installer, 0, installer.Length);
				ctx.Response.Close();
			});
			server.Start();

			string target = Path.Combine(TestEnv.NewFolder("update"), "ObvotorInstaller.exe");
			int lastDone = 0, lastTotal = 0;
			byte[] completed = null;
			DownloadThread dnl = new DownloadThread();
			dnl.DownloadUrl = prefix + "WebSetup/ObvotorInstaller.exe";
			dnl.TargetFile = target;
			dnl.ProgressCallback += delegate(int done, int total) { lastDone = done; lastTotal = total; };
			dnl.CompleteCallback += delegate(byte[] data) { completed = data; };
			Thread download = new Thread(new ThreadStart(dnl.Download));
			download.Start();
			Assert.IsTrue(download.Join(10000));
			server.Join(5000);
			listener.Close();

			Assert.IsTrue(UpdateHelper.DownloadSuccess);
			CollectionAssert.AreEqual(installer, File.ReadAllBytes(target));
			Assert.AreEqual(installer.Length, completed.Length);
			Assert.AreEqual(5000, lastDone);
			Assert.AreEqual(5000, lastTotal);
		}
	}
}
