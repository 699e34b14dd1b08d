/*
 * Tests the updater's download path against a local HTTP listener on a free loopback port. A
 * DownloadThread run on its own thread first saves served random bytes and reports progress and
 * completion through its callbacks, then meets a 404 with the same object. The second test starts
 * a sleeping process, sets UpdateHelper.ParentID to its Id, and checks that creating
 * WebDownloadForm ends it and that a failed download is shown on the form.
 */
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
		/// <summary>
		/// Port 0 lets the OS pick an unused port; the listener is stopped so the HttpListener can
		/// bind it.
		/// </summary>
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
			// Seed 1 gives the same 5000 bytes on every run.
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
			// The callback keeps only the latest values, so after the full file both are 5000.
			dnl.ProgressCallback += delegate(int done, int total) { lastDone = done; lastTotal = total; };
			dnl.CompleteCallback += delegate(byte[] data) { completed = data; };
			Thread download = new Thread(new ThreadStart(dnl.Download));
			download.Start();
			// The timeout makes a hung download fail the assert instead of blocking the run.
			Assert.IsTrue(download.Join(10000));
			server.Join(5000);
			listener.Close();

			Assert.IsTrue(UpdateHelper.DownloadSuccess);
			CollectionAssert.AreEqual(installer, File.ReadAllBytes(target));
			Assert.AreEqual(installer.Length, completed.Length);
			Assert.AreEqual(5000, lastDone);
			Assert.AreEqual(5000, lastTotal);

			// An error status ends the download as failed, and the form is told so.
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			listener.BeginGetContext(delegate(IAsyncResult ar) {
				HttpListenerResponse response = listener.EndGetContext(ar).Response;
				response.StatusCode = 404;
				response.Close();
			}, null);
			// Non-null beforehand, so IsNull below shows the completion callback ran and passed
			// null.
			completed = new byte[1];
			download = new Thread(new ThreadStart(dnl.Download));
			download.Start();
			Assert.IsTrue(download.Join(10000), "the download ends");
			listener.Close();
			Assert.IsFalse(UpdateHelper.DownloadSuccess);
			Assert.IsNull(completed);
		}

		[Test]
		public void TheFormClosesTheClientAndShowsAFailedDownloadOnItsOwnThread()
		{
			System.Diagnostics.Process client = System.Diagnostics.Process.Start("sleep", "60");
			UpdateHelper.ParentID = client.Id;
			// Control access from another thread now throws, so the error text must be set on the
			// form's own thread.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				MeldeRix.Updater.App.WebDownloadForm form = new MeldeRix.Updater.App.WebDownloadForm();
				Assert.IsTrue(client.WaitForExit(5000), "the client is closed");
				Assert.IsNotNull(Ui.Get<Thread>(form, "UpdateThread"), "the download runs on the thread that Cancel stops");
				form.Show();
				System.Windows.Forms.Label error = Ui.Get<System.Windows.Forms.Label>(form, "LblError");
				// Pumping the message loop lets updates posted to the form reach the label.
				Assert.IsTrue(Ui.Pump(() => error.Text != "", 15000), "the name of the update server is not known here");
				Assert.AreEqual("Error downloading update..", error.Text);
				Assert.IsTrue(Ui.Get<System.Windows.Forms.PictureBox>(form, "picBtnUpdate").Enabled, "Update retries");
				form.Dispose();
			}
			finally
			{
				// Static settings are reset so later tests start from defaults.
				System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
				UpdateHelper.ParentID = 0;
			}
		}
	}
}
