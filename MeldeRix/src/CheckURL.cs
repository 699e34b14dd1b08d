/*
 * Checks each bookmark in the user's current structure for a broken link and lets the user delete
 * the ones that fail. Scan starts GetBadUrls on a background thread, which fills the shared
 * JobList queue and starts five workers running SpawnJobThread. Each worker takes one entry under
 * a lock, requests its URL and records failures in results and list404. Every control change goes
 * through Invoke onto the form's thread. Stop sets CancelScan and aborts the workers, Close aborts
 * them too, and Remove deletes what results holds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Reflection;
using MeldeRixCore;

namespace MeldeRix
{
	public class CheckURL : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox rtbLinks;
		private System.Windows.Forms.ProgressBar prog404;
		/// <summary>
		/// Holds the five workers of the current scan; StopThreads and each worker's finishing
		/// check walk this array.
		/// </summary>
		private System.Threading.Thread[] JobThreads;
		private System.Threading.Thread trd;
		/// <summary>
		/// Bookmarks whose check failed, added alongside list404 and deleted by the Remove button.
		/// </summary>
		private System.Collections.ArrayList results = new ArrayList();
		private bool CancelScan = false;
		
		//build the job using the skymark structure
		private Queue JobList;
		int numBookmarks = 0;
		int count = 0;
		int numBadUrls = 0;
		
	
		private System.Windows.Forms.Label labCount;
		private System.Windows.Forms.Label labTotal;
		
		private MeldeRixCore.MeldeRix meldeRix;
		private System.Windows.Forms.ListBox list404;
		private System.Windows.Forms.Label label11;
		private System.Resources.ResourceManager rm = new ResourceManager("MeldeRix.SkyResources2", System.Reflection.Assembly.GetExecutingAssembly());
		AquaButton abtnCheck;
		AquaButton abtnRemove;
		AquaButton abtnClose;
		/// <summary>
		/// True while abtnCheck reads Scan; decides whether a click starts or stops a scan and
		/// whether Remove acts.
		/// </summary>
		bool ScanButtonShowing;
		private System.ComponentModel.Container components = null;
		public CheckURL(MeldeRixCore.MeldeRix sky)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.CenterToScreen();

			meldeRix = sky;
			results = new ArrayList();
			JobList = new Queue();
			prog404.Minimum = 0;
			prog404.Maximum = numBookmarks;
			ScanButtonShowing = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckURL));
			this.labTotal = new System.Windows.Forms.Label();
			this.labCount = new System.Windows.Forms.Label();
			this.rtbLinks = new System.Windows.Forms.RichTextBox();
			this.prog404 = new System.Windows.Forms.ProgressBar();
			this.list404 = new System.Windows.Forms.ListBox();
			this.label11 = new System.Windows.Forms.Label();
			this.abtnCheck = new AquaButton();
			this.abtnRemove = new AquaButton();
			this.abtnClose = new AquaButton();
			this.SuspendLayout();
			this.labTotal.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTotal.ForeColor = System.Drawing.Color.Chocolate;
			this.labTotal.Location = new System.Drawing.Point(16, 198);
			this.labTotal.Name = "labTotal";
			this.labTotal.Size = new System.Drawing.Size(120, 16);
			this.labTotal.TabIndex = 6;
			this.labCount.BackColor = System.Drawing.Color.Transparent;
			this.labCount.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labCount.ForeColor = System.Drawing.Color.Chocolate;
			this.labCount.Location = new System.Drawing.Point(16, 182);
			this.labCount.Name = "labCount";
			this.labCount.Size = new System.Drawing.Size(112, 16);
			this.labCount.TabIndex = 5;
			this.rtbLinks.Location = new System.Drawing.Point(8, 312);
			this.rtbLinks.Name = "rtbLinks";
			this.rtbLinks.ReadOnly = true;
			this.rtbLinks.Size = new System.Drawing.Size(400, 104);
			this.rtbLinks.TabIndex = 1;
			this.rtbLinks.Text = "Broken Links:";
			this.prog404.Location = new System.Drawing.Point(16, 158);
			this.prog404.Name = "prog404";
			this.prog404.Size = new System.Drawing.Size(112, 20);
			this.prog404.TabIndex = 2;
			this.list404.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.list404.Location = new System.Drawing.Point(144, 32);
			this.list404.Name = "list404";
			this.list404.Size = new System.Drawing.Size(288, 145);
			this.list404.TabIndex = 7;
			this.label11.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.ForeColor = System.Drawing.Color.SteelBlue;
			this.label11.Location = new System.Drawing.Point(144, 8);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(264, 23);
			this.label11.TabIndex = 8;
			this.label11.Text = "Find/Remove Bad Links";
			this.abtnCheck.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.abtnCheck.Location = new System.Drawing.Point(144, 187);
			this.abtnCheck.Name = "abtnCheck";
			this.abtnCheck.SizeToLabel = false;
			this.abtnCheck.TabIndex = 9;
			this.abtnCheck.Text = "Scan";
			this.abtnCheck.Click += new System.EventHandler(this.abtnCheck_Click);
			this.abtnRemove.Enabled = false;
			this.abtnRemove.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.abtnRemove.Location = new System.Drawing.Point(248, 187);
			this.abtnRemove.Name = "abtnRemove";
			this.abtnRemove.SizeToLabel = false;
			this.abtnRemove.TabIndex = 10;
			this.abtnRemove.Text = "Remove";
			this.abtnRemove.Click += new System.EventHandler(this.abtnRemove_Click);
			this.abtnClose.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.abtnClose.Location = new System.Drawing.Point(344, 187);
			this.abtnClose.Name = "abtnClose";
			this.abtnClose.SizeToLabel = false;
			this.abtnClose.TabIndex = 11;
			this.abtnClose.Text = "Close";
			this.abtnClose.Click += new System.EventHandler(this.abtnClose_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(450, 224);
			this.Controls.Add(this.abtnClose);
			this.Controls.Add(this.abtnRemove);
			this.Controls.Add(this.abtnCheck);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.list404);
			this.Controls.Add(this.rtbLinks);
			this.Controls.Add(this.prog404);
			this.Controls.Add(this.labTotal);
			this.Controls.Add(this.labCount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CheckURL";
			this.ShowInTaskbar = false;
			this.Text = "Obvotor: Check Broken Links";
			this.ResumeLayout(false);
		}
		#endregion 

		

		/// <summary>
		/// Refreshes the structure, rebuilds the queue and resets progress and lists on the form's
		/// thread, then starts the workers and returns without waiting for them.
		/// </summary>
		public void GetBadUrls()
		{
			ClientSearch search = new ClientSearch();
			meldeRix.User.RefreshCurrentStructure();
			JobList.Clear();
			JobList = search.ScanBookmarks(meldeRix.User.GetCurrentStructure());
			
		    
			numBookmarks = JobList.Count;
			numBadUrls = 0;
			//progress bar: the scan runs on its own thread, the controls change on the form's thread
			Invoke(new MethodInvoker(delegate {
				prog404.Minimum = 0;
				prog404.Value = 0;
				prog404.Maximum = JobList.Count;
				count = 0;
				results.Clear();
				list404.Items.Clear();
			}));
			CancelScan = false;
			//spawn threads
			JobThreads = new Thread[5];
			for (int i = 0; i < 5; i++)
			{
				Thread thr = new Thread(new ThreadStart(SpawnJobThread));
				thr.Name = "Thread" + i;
				JobThreads[i] = thr;
				JobThreads[i].Start();
			}


		}

		private void StopThreads()
		{
			for (int i = 0; i < 5; i++)
			{
				if (JobThreads != null && JobThreads[i] != null && JobThreads[i].IsAlive)
				{
					JobThreads[i].Abort();
				}
			}
		}

		
		
		
		/// <summary>
		/// Each pass takes one job under the JobList lock, so two workers never get the same entry;
		/// the count test inside the lock catches a queue another worker emptied after the loop
		/// test.
		/// </summary>
		private void SpawnJobThread()
		{
			while (JobList.Count > 0 && CancelScan == false)
			{
			   ClientSearchResult result;
			   lock (JobList)
			   {
				   if (JobList.Count == 0)
				   {
					   break;
				   }
				   result = (ClientSearchResult)JobList.Dequeue();
			   }
			   // The bar moves when a job is taken, not when its check ends.
			   Invoke(new MethodInvoker(delegate { prog404.Value +=1; }));
			   String shortUrl = result.Name;
			   String fullUrl = result.URL;
			   try
				{
					HttpWebRequest req = (HttpWebRequest) WebRequest.Create(fullUrl);
					// Any response returned without an exception counts as a live link.
					HttpWebResponse res = (HttpWebResponse) req.GetResponse();
					res.Close();
				
				}
				catch (System.Net.WebException we)
				{
					// A WebException, such as an error status or an unreachable host, marks the
					// link bad.
					if (we.Response != null)
						we.Response.Close();
					Invoke(new MethodInvoker(delegate {
						list404.Items.Add(shortUrl.Substring(1));
						numBadUrls +=1;
						results.Add(result);
					}));
				}
				catch (System.UriFormatException)
				{
					Invoke(new MethodInvoker(delegate {
						list404.Items.Add(shortUrl.Substring(1));
						numBadUrls +=1;
						results.Add(result);
					}));
				}
				catch (Exception e)
				{
					// Other exceptions are only logged, so that bookmark is neither listed nor
					// removable.
					Debugger.Write("Error when checking " + shortUrl + ": " + e.Message);
				}
				Invoke(new MethodInvoker(delegate {
					count+=1;
					labCount.Text = "Checking "+count+ "/" + numBookmarks.ToString();
					labTotal.Text = "(" +numBadUrls + " bad links found)";
				}));

			}
			// Counts live workers, this one included; under two means the last worker is
			// finishing. Example: four workers done, numLive is 1, so the buttons reset.
			int numLive = 0;
			for (int i=0; i<5; i++)
			{
				if (JobThreads[i] != null)
				{
					if (JobThreads[i].IsAlive == true)
					{
						numLive +=1;
					}
				}
			}
			if (numLive < 2)
			{
				Invoke(new MethodInvoker(delegate {
					abtnCheck.Text = "Scan";
					ScanButtonShowing = true;
					abtnRemove.Enabled = true;
				}));
			}
		}

		private void picBtnStop_Click(object sender, System.EventArgs e)
		{
			CancelScan = true;
		}

		private void abtnCheck_Click(object sender, System.EventArgs e)
		{
			if (ScanButtonShowing == true)
			{
				abtnRemove.Enabled = false;
				abtnCheck.Text = "Stop";
				ScanButtonShowing = false;
				// The setup runs off the form's thread so the form stays responsive; its own
				// control changes go through Invoke.
				trd = new Thread(new ThreadStart(GetBadUrls));
				trd.IsBackground = true;
				trd.Start();
			}
			else
			{
				abtnCheck.Text = "Scan";
				ScanButtonShowing = true;
				CancelScan = true;
				StopThreads();
				abtnRemove.Enabled = true;
			}
		}

		private void abtnRemove_Click(object sender, System.EventArgs e)
		{
			if (ScanButtonShowing == true && list404.Items.Count > 0)
			{
				this.Cursor = Cursors.WaitCursor;

				foreach(ClientSearchResult result in results)
				{
					
					meldeRix.DeleteBookmark(result.Name);

				}//end foreach
				list404.Items.Clear();
				this.Cursor = Cursors.Default;
			}
		}
		
		

		private void abtnClose_Click(object sender, System.EventArgs e)
		{
			// Workers stop before the form closes, since their Invoke calls target this form.
			StopThreads();
			this.Close();
		}
	}
}
