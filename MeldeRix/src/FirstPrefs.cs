/*
 * Copies the stored preferences of one UserInfo into the controls, writes the edited values back
 * through its setters and saves only when Finish is clicked. Cancel writes nothing and clears the
 * shared miniGUI.ContinueLoading flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MeldeRixCore;

namespace MeldeRix
{
	/// <summary>
	/// First run: the preferences of the Prefs panel, saved as its Apply saves them. Cancel ends
	/// the program.
	/// </summary>
	public class FirstPrefs : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.CheckBox chkNewVersion;
		private System.Windows.Forms.CheckBox chkStartup;
		private System.Windows.Forms.Label labCheckServer;
		private System.Windows.Forms.DomainUpDown updnPoll;
		private System.Windows.Forms.Label labminutes;
		private System.Windows.Forms.RadioButton rbBroadband;
		private System.Windows.Forms.RadioButton rbDialup;
		private AquaButton abtnApply;
		private AquaButton abtnCancel;
		private UserInfo usr;

		public FirstPrefs(UserInfo user)
		{
			InitializeComponent();
			this.CenterToScreen();
			usr = user;
			chkNewVersion.Checked = usr.GetCheckNewVersion();
			chkStartup.Checked = usr.GetLaunchWithWindows();
			// The interval is kept as text: the stored string goes into the read-only list as it
			// is, and the same text is saved back on Finish, so values stay strings such as "60".
			updnPoll.Text = usr.GetSyncInterval();
			rbBroadband.Checked = usr.GetIsBroadBand();
			// Both buttons are set from the one flag, so exactly one of them starts checked.
			rbDialup.Checked = !usr.GetIsBroadBand();
		}

		private void InitializeComponent()
		{
			this.labTitle = new System.Windows.Forms.Label();
			this.chkNewVersion = new System.Windows.Forms.CheckBox();
			this.chkStartup = new System.Windows.Forms.CheckBox();
			this.labCheckServer = new System.Windows.Forms.Label();
			this.updnPoll = new System.Windows.Forms.DomainUpDown();
			this.labminutes = new System.Windows.Forms.Label();
			this.rbBroadband = new System.Windows.Forms.RadioButton();
			this.rbDialup = new System.Windows.Forms.RadioButton();
			this.abtnApply = new AquaButton();
			this.abtnCancel = new AquaButton();
			this.SuspendLayout();
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.SteelBlue;
			this.labTitle.Location = new System.Drawing.Point(16, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(280, 23);
			this.labTitle.Text = "Your Preferences";
			this.chkNewVersion.Location = new System.Drawing.Point(16, 40);
			this.chkNewVersion.Name = "chkNewVersion";
			this.chkNewVersion.Size = new System.Drawing.Size(280, 20);
			this.chkNewVersion.TabIndex = 0;
			this.chkNewVersion.Text = "Check for new version on startup";
			this.chkStartup.Location = new System.Drawing.Point(16, 64);
			this.chkStartup.Name = "chkStartup";
			this.chkStartup.Size = new System.Drawing.Size(280, 20);
			this.chkStartup.TabIndex = 1;
			this.chkStartup.Text = "Launch Obvotor when Windows starts up";
			this.labCheckServer.Location = new System.Drawing.Point(16, 94);
			this.labCheckServer.Name = "labCheckServer";
			this.labCheckServer.Size = new System.Drawing.Size(150, 16);
			this.labCheckServer.Text = "Check the server every";
			this.updnPoll.Items.Add("120");
			this.updnPoll.Items.Add("90");
			this.updnPoll.Items.Add("60");
			this.updnPoll.Items.Add("30");
			this.updnPoll.Items.Add("5");
			this.updnPoll.Location = new System.Drawing.Point(170, 92);
			this.updnPoll.Name = "updnPoll";
			this.updnPoll.ReadOnly = true;
			this.updnPoll.Size = new System.Drawing.Size(48, 21);
			this.updnPoll.TabIndex = 2;
			this.updnPoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.labminutes.Location = new System.Drawing.Point(226, 94);
			this.labminutes.Name = "labminutes";
			this.labminutes.Size = new System.Drawing.Size(60, 16);
			this.labminutes.Text = "minutes";
			this.rbBroadband.Location = new System.Drawing.Point(16, 122);
			this.rbBroadband.Name = "rbBroadband";
			this.rbBroadband.Size = new System.Drawing.Size(280, 20);
			this.rbBroadband.TabIndex = 3;
			this.rbBroadband.Text = "Broadband (DSL/Cable/T-1)";
			this.rbDialup.Location = new System.Drawing.Point(16, 144);
			this.rbDialup.Name = "rbDialup";
			this.rbDialup.Size = new System.Drawing.Size(280, 20);
			this.rbDialup.TabIndex = 4;
			this.rbDialup.Text = "Dial-up (56K)";
			this.abtnApply.Location = new System.Drawing.Point(180, 180);
			this.abtnApply.Name = "abtnApply";
			this.abtnApply.SizeToLabel = false;
			this.abtnApply.TabIndex = 5;
			this.abtnApply.Text = "Finish";
			this.abtnApply.Click += new System.EventHandler(this.abtnApply_Click);
			this.abtnCancel.Location = new System.Drawing.Point(60, 180);
			this.abtnCancel.Name = "abtnCancel";
			this.abtnCancel.SizeToLabel = false;
			this.abtnCancel.TabIndex = 6;
			this.abtnCancel.Text = "Cancel";
			this.abtnCancel.Click += new System.EventHandler(this.abtnCancel_Click);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(310, 240);
			this.ControlBox = false;
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.chkNewVersion);
			this.Controls.Add(this.chkStartup);
			this.Controls.Add(this.labCheckServer);
			this.Controls.Add(this.updnPoll);
			this.Controls.Add(this.labminutes);
			this.Controls.Add(this.rbBroadband);
			this.Controls.Add(this.rbDialup);
			this.Controls.Add(this.abtnApply);
			this.Controls.Add(this.abtnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FirstPrefs";
			this.Text = "Obvotor: Preferences";
			this.ResumeLayout(false);
		}

		private void abtnApply_Click(object sender, System.EventArgs e)
		{
			usr.SetCheckNewVersion(chkNewVersion.Checked);
			usr.SetLaunchWithWindows(chkStartup.Checked);
			usr.SetSyncInterval(updnPoll.Text);
			usr.SetIsBroadBand(rbBroadband.Checked);
			usr.Save();
			this.Close();
		}

		private void abtnCancel_Click(object sender, System.EventArgs e)
		{
			miniGUI.ContinueLoading = false;
			this.Close();
		}
	}
}
