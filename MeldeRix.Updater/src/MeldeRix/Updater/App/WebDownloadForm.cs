/*
 * Drives a self-update: Main reads an optional parent process ID, then the form prepares,
 * downloads and installs. Prepare creates an UpdateHelper, checks the source, removes the old
 * setup file, shuts down the parent and then waits one second. DoDownload starts a DownloadThread
 * on its own thread. Its progress and completion callbacks come back to the form's thread through
 * Invoke. Completion calls Continue, which runs setup and exits only if
 * UpdateHelper.DownloadSuccess is true. Otherwise it shows an error and re-enables Update for a
 * retry.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace MeldeRix.Updater.App
{
    public class WebDownloadForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox totalBytesTextBox;
		private System.Windows.Forms.TextBox bytesDownloadedTextBox;
		private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LblPreparing;
		private System.Windows.Forms.Label LblDownloading;
		private System.Windows.Forms.Label LblApplying;
		private System.Windows.Forms.Label LblCleaning;
		/// <summary>
		/// Replaced on each Prepare call; it supplies the update URL, the target file and the setup
		/// run.
		/// </summary>
		private UpdateHelper Helper;
		/// <summary>
		/// Thread running the current download; it is aborted before a new attempt or on cancel.
		/// </summary>
		private Thread UpdateThread;
		private System.Windows.Forms.Label LblError;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Label labSlash;
		private System.Windows.Forms.PictureBox picBtnUpdate;
		private System.Windows.Forms.PictureBox picBtnCancel;
		private System.Windows.Forms.PictureBox picCheckClean;
		private System.Windows.Forms.PictureBox picCheckDnld;
		private System.Windows.Forms.PictureBox picCheckPrepare;
		private System.Windows.Forms.PictureBox picCheckApply;
		private System.Windows.Forms.Panel panel1;
        private Label LblUpdate;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// LblDownloading is set bold while the download runs and back to normal once it completes.
		/// </summary>
		Font BoldFont  = new Font ("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(0)));
		Font NormalFont  = new Font ("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));

		public WebDownloadForm()
		{
			InitializeComponent();
			CenterToScreen();
			//the download thread reports to the form through Invoke, which needs its window handle
			CreateHandle();

			// Runs while the form is still being built, before Application.Run shows it, so
			// Prepare's one-second pause comes before the window appears.
			doUpdate();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WebDownloadForm));
			this.totalBytesTextBox = new System.Windows.Forms.TextBox();
			this.bytesDownloadedTextBox = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.LblPreparing = new System.Windows.Forms.Label();
			this.LblDownloading = new System.Windows.Forms.Label();
			this.LblApplying = new System.Windows.Forms.Label();
			this.LblCleaning = new System.Windows.Forms.Label();
			this.LblError = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.labSlash = new System.Windows.Forms.Label();
			this.picBtnUpdate = new System.Windows.Forms.PictureBox();
			this.picBtnCancel = new System.Windows.Forms.PictureBox();
			this.picCheckClean = new System.Windows.Forms.PictureBox();
			this.picCheckDnld = new System.Windows.Forms.PictureBox();
			this.picCheckPrepare = new System.Windows.Forms.PictureBox();
			this.picCheckApply = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LblUpdate = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// totalBytesTextBox
			// 
			this.totalBytesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.totalBytesTextBox.Location = new System.Drawing.Point(272, 224);
			this.totalBytesTextBox.Name = "totalBytesTextBox";
			this.totalBytesTextBox.ReadOnly = true;
			this.totalBytesTextBox.Size = new System.Drawing.Size(40, 14);
			this.totalBytesTextBox.TabIndex = 8;
			this.totalBytesTextBox.Text = "";
			this.totalBytesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// bytesDownloadedTextBox
			// 
			this.bytesDownloadedTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.bytesDownloadedTextBox.Location = new System.Drawing.Point(200, 224);
			this.bytesDownloadedTextBox.Name = "bytesDownloadedTextBox";
			this.bytesDownloadedTextBox.ReadOnly = true;
			this.bytesDownloadedTextBox.Size = new System.Drawing.Size(48, 14);
			this.bytesDownloadedTextBox.TabIndex = 7;
			this.bytesDownloadedTextBox.Text = "";
			this.bytesDownloadedTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(160, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(232, 16);
			this.progressBar.TabIndex = 6;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(160, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "Download Progress:";
			// 
			// LblPreparing
			// 
			this.LblPreparing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblPreparing.Location = new System.Drawing.Point(216, 352);
			this.LblPreparing.Name = "LblPreparing";
			this.LblPreparing.Size = new System.Drawing.Size(136, 16);
			this.LblPreparing.TabIndex = 12;
			this.LblPreparing.Text = "Preparing for update...";
			this.LblPreparing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblDownloading
			// 
			this.LblDownloading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblDownloading.Location = new System.Drawing.Point(248, 328);
			this.LblDownloading.Name = "LblDownloading";
			this.LblDownloading.Size = new System.Drawing.Size(136, 16);
			this.LblDownloading.TabIndex = 13;
			this.LblDownloading.Text = "Downloading update...";
			this.LblDownloading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblApplying
			// 
			this.LblApplying.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblApplying.Location = new System.Drawing.Point(248, 264);
			this.LblApplying.Name = "LblApplying";
			this.LblApplying.Size = new System.Drawing.Size(136, 16);
			this.LblApplying.TabIndex = 14;
			this.LblApplying.Text = "Applying Update...";
			this.LblApplying.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblCleaning
			// 
			this.LblCleaning.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblCleaning.Location = new System.Drawing.Point(232, 280);
			this.LblCleaning.Name = "LblCleaning";
			this.LblCleaning.Size = new System.Drawing.Size(136, 16);
			this.LblCleaning.TabIndex = 15;
			this.LblCleaning.Text = "Cleaning up...";
			this.LblCleaning.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LblError
			// 
			this.LblError.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblError.ForeColor = System.Drawing.Color.Crimson;
			this.LblError.Location = new System.Drawing.Point(136, 56);
			this.LblError.Name = "LblError";
			this.LblError.Size = new System.Drawing.Size(272, 16);
			this.LblError.TabIndex = 17;
			this.LblError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label15.ForeColor = System.Drawing.Color.SteelBlue;
			this.label15.Location = new System.Drawing.Point(160, 8);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(192, 23);
			this.label15.TabIndex = 18;
			this.label15.Text = "Downloading Update";
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
			this.pictureBox4.Location = new System.Drawing.Point(208, 456);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(328, 8);
			this.pictureBox4.TabIndex = 19;
			this.pictureBox4.TabStop = false;
			// 
			// labSlash
			// 
			this.labSlash.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labSlash.Location = new System.Drawing.Point(248, 224);
			this.labSlash.Name = "labSlash";
			this.labSlash.Size = new System.Drawing.Size(16, 16);
			this.labSlash.TabIndex = 12;
			this.labSlash.Text = "of";
			this.labSlash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picBtnUpdate
			// 
			this.picBtnUpdate.BackColor = System.Drawing.Color.Transparent;
			this.picBtnUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBtnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("picBtnUpdate.Image")));
			this.picBtnUpdate.Location = new System.Drawing.Point(136, 400);
			this.picBtnUpdate.Name = "picBtnUpdate";
			this.picBtnUpdate.Size = new System.Drawing.Size(96, 24);
			this.picBtnUpdate.TabIndex = 21;
			this.picBtnUpdate.TabStop = false;
			this.picBtnUpdate.Click += new System.EventHandler(this.picBtnUpdate_Click);
			// 
			// picBtnCancel
			// 
			this.picBtnCancel.BackColor = System.Drawing.Color.Transparent;
			this.picBtnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBtnCancel.Image = ((System.Drawing.Image)(resources.GetObject("picBtnCancel.Image")));
			this.picBtnCancel.Location = new System.Drawing.Point(296, 80);
			this.picBtnCancel.Name = "picBtnCancel";
			this.picBtnCancel.Size = new System.Drawing.Size(96, 24);
			this.picBtnCancel.TabIndex = 20;
			this.picBtnCancel.TabStop = false;
			this.picBtnCancel.Click += new System.EventHandler(this.picBtnCancel_Click);
			// 
			// picCheckClean
			// 
			this.picCheckClean.BackColor = System.Drawing.Color.Transparent;
			this.picCheckClean.Image = ((System.Drawing.Image)(resources.GetObject("picCheckClean.Image")));
			this.picCheckClean.Location = new System.Drawing.Point(160, 296);
			this.picCheckClean.Name = "picCheckClean";
			this.picCheckClean.Size = new System.Drawing.Size(16, 16);
			this.picCheckClean.TabIndex = 24;
			this.picCheckClean.TabStop = false;
			this.picCheckClean.Visible = false;
			// 
			// picCheckDnld
			// 
			this.picCheckDnld.BackColor = System.Drawing.Color.Transparent;
			this.picCheckDnld.Image = ((System.Drawing.Image)(resources.GetObject("picCheckDnld.Image")));
			this.picCheckDnld.Location = new System.Drawing.Point(160, 264);
			this.picCheckDnld.Name = "picCheckDnld";
			this.picCheckDnld.Size = new System.Drawing.Size(16, 16);
			this.picCheckDnld.TabIndex = 25;
			this.picCheckDnld.TabStop = false;
			this.picCheckDnld.Visible = false;
			// 
			// picCheckPrepare
			// 
			this.picCheckPrepare.BackColor = System.Drawing.Color.Transparent;
			this.picCheckPrepare.Image = ((System.Drawing.Image)(resources.GetObject("picCheckPrepare.Image")));
			this.picCheckPrepare.Location = new System.Drawing.Point(160, 248);
			this.picCheckPrepare.Name = "picCheckPrepare";
			this.picCheckPrepare.Size = new System.Drawing.Size(16, 16);
			this.picCheckPrepare.TabIndex = 22;
			this.picCheckPrepare.TabStop = false;
			this.picCheckPrepare.Visible = false;
			// 
			// picCheckApply
			// 
			this.picCheckApply.BackColor = System.Drawing.Color.Transparent;
			this.picCheckApply.Image = ((System.Drawing.Image)(resources.GetObject("picCheckApply.Image")));
			this.picCheckApply.Location = new System.Drawing.Point(160, 280);
			this.picCheckApply.Name = "picCheckApply";
			this.picCheckApply.Size = new System.Drawing.Size(16, 16);
			this.picCheckApply.TabIndex = 23;
			this.picCheckApply.TabStop = false;
			this.picCheckApply.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.LblError);
			this.panel1.Controls.Add(this.progressBar);
			this.panel1.Controls.Add(this.picBtnCancel);
			this.panel1.Location = new System.Drawing.Point(0, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(408, 112);
			this.panel1.TabIndex = 26;
			// 
			// LblUpdate
			// 
			this.LblUpdate.Location = new System.Drawing.Point(224, 312);
			this.LblUpdate.Name = "LblUpdate";
			this.LblUpdate.Size = new System.Drawing.Size(200, 23);
			this.LblUpdate.TabIndex = 27;
			this.LblUpdate.Text = "Click on \"Update\" to begin updating.";
			// 
			// WebDownloadForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(402, 160);
			this.Controls.Add(this.LblUpdate);
            this.Controls.Add(this.picBtnUpdate);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.label15);
			this.Controls.Add(this.totalBytesTextBox);
			this.Controls.Add(this.bytesDownloadedTextBox);
            this.Controls.Add(this.labSlash);
            this.Controls.Add(this.LblCleaning);
            this.Controls.Add(this.LblApplying);
            this.Controls.Add(this.LblDownloading);
            this.Controls.Add(this.LblPreparing);
            this.Controls.Add(this.picCheckPrepare);
            this.Controls.Add(this.picCheckDnld);
            this.Controls.Add(this.picCheckClean);
            this.Controls.Add(this.picCheckApply);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WebDownloadForm";
			this.Text = "BriviRex";
			this.Load += new System.EventHandler(this.WebDownloadForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		[STAThread]
		static void Main(string[] args)
		{
			// Defaults to -1. Only a positive integer in args[0] replaces it: "abc" throws, the
			// exception is swallowed, and "abc" or "0" both keep -1.
			UpdateHelper.ParentID = -1;
			try
			{
				if (args.Length > 0)
				{
					int parentID = int.Parse (args[0]);
					if (parentID > 0)
						UpdateHelper.ParentID = parentID;
				}
			}
			catch (Exception) {}
			System.Windows.Forms.Application.Run(new WebDownloadForm());
		}

		private void DownloadProgressCallback (int bytesSoFar, int totalBytes)
		{
			//called on the download thread: the controls are changed on the form's own thread
			if (InvokeRequired)
			{
				// Invoke blocks the download thread until the form's thread has run this method
				// again, now with InvokeRequired false.
				Invoke (new DownloadProgressHandler (DownloadProgressCallback), new object[] { bytesSoFar, totalBytes });
				return;
			}
			bytesDownloadedTextBox.Text = bytesSoFar.ToString ("#,##0");
			// A total of -1 marks an unknown size, so the bar is hidden and only the byte count
			// grows.
			if (totalBytes != -1)
			{
				progressBar.Minimum = 0;
				// Maximum is set before Value so Value stays in range; for example, 51200 of
				// 102400 fills half the bar and shows "51,200".
				progressBar.Maximum = totalBytes;
				progressBar.Value = bytesSoFar;
				totalBytesTextBox.Text  = totalBytes.ToString ("#,##0");
			}
			else
			{
				progressBar.Visible = false;
				totalBytesTextBox.Text = "Total File Size Not Known"; 
			}
		}

		private void DownloadCompleteCallback (byte[] dataDownloaded)
		{
			if (InvokeRequired)
			{
				Invoke (new DownloadCompleteHandler (DownloadCompleteCallback), new object[] { dataDownloaded });
				return;
			}
			// A hidden bar means the size was unknown. Completion shows the bar full with the
			// range 0..1 and copies the downloaded count into the total.
			if (!progressBar.Visible)
			{	
				progressBar.Visible = true;
				progressBar.Minimum = 0;
				progressBar.Value = progressBar.Maximum = 1;
				totalBytesTextBox.Text = bytesDownloadedTextBox.Text;
			}
			LblDownloading.Text = "> " + LblDownloading.Text;
			LblDownloading.Font = NormalFont;

			Continue ();
		}

		private void WebDownloadForm_Load (object sender, EventArgs e)
		{
		}

		private bool Prepare ()
		{
			// Each attempt gets a fresh helper, so a retry does not reuse earlier state.
			Helper = new UpdateHelper ();

			if (!Helper.PrepareSource ())
			{
				LblError.Text = "Error retrieving update information.";
				picBtnUpdate.Enabled = true;
				return false;
			}
			if (!Helper.RemoveTargetFile ())
			{
				LblError.Text = "Error deleting old setup program.";
				picBtnUpdate.Enabled = true;
				return false;
			}

			Helper.ShutdownParent ();

			Thread.Sleep (1000);

			return true;
		}

		private void DoDownload ()
		{
			LblDownloading.Font = BoldFont;
			bytesDownloadedTextBox.Text = "";
			totalBytesTextBox.Text = "";
			progressBar.Minimum = 0;
			// A zero range clears the bar until the first progress report sets the real total.
			progressBar.Maximum = 0;
			progressBar.Value = 0;

			DownloadThread dnl = new DownloadThread ();
			dnl.DownloadUrl = Helper.UpdateURL;
			dnl.TargetFile = Helper.TargetFile;
			dnl.CompleteCallback += new DownloadCompleteHandler (DownloadCompleteCallback);
			dnl.ProgressCallback += new DownloadProgressHandler (DownloadProgressCallback);

			UpdateThread = new Thread (new ThreadStart (dnl.Download));
			UpdateThread.Start ();
		}

		private void Continue ()
		{
			// DownloadSuccess is a static flag set outside this form; when it is false the form
			// stays open with the error.
			if (!UpdateHelper.DownloadSuccess)
			{
				LblError.Text = "Error downloading update..";
				picBtnUpdate.Enabled = true;
				return;
			}

			Helper.RunSetup ();
			Application.Exit ();
		}

		private void picBtnUpdate_Click(object sender, EventArgs e)
		{
			LblUpdate.Visible = false;
			panel1.Visible = true;
			// The button stays disabled while Prepare runs and is re-enabled when Prepare succeeds
			// or fails.
			picBtnUpdate.Enabled = false;
			LblError.Text = "";
			if (UpdateThread != null && UpdateThread.IsAlive)
				UpdateThread.Abort();
			if (Prepare ())
			{
				picBtnUpdate.Enabled = true;
				DoDownload ();
			}
		}
        /// <summary>
        /// Performs the same steps as the Update click without the panel and label changes; the
        /// constructor calls it.
        /// </summary>
        public void doUpdate()
        {
            LblError.Text = "";
            if (UpdateThread != null && UpdateThread.IsAlive)
                UpdateThread.Abort();
            if (Prepare())
            {
                picBtnUpdate.Enabled = true;
                DoDownload();
            }
        }
		private void picBtnCancel_Click(object sender, EventArgs e)
		{
			DialogResult res = MessageBox.Show (this, "Are you sure you want to cancel the update download?", "Confirm Download Cancel", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// Only Yes aborts the download and exits; No leaves the download running.
			if (res == DialogResult.Yes)
			{
				if (UpdateThread != null && UpdateThread.IsAlive)
					UpdateThread.Abort();
				Application.Exit ();
			}
		}

	}
}
