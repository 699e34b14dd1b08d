/*
 * A three-way radio choice, which starts on merge, becomes one string in shared static state when
 * Continue closes the form. Cancel leaves that string untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeRix
{
	/// <summary>
	/// First run: chooses the first sync, kept in miniGUI.InitialSyncType as "full", "server" or
	/// "client". Cancel ends the program.
	/// </summary>
	public class FirstSync : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.RadioButton rbFull;
		private System.Windows.Forms.RadioButton rbServer;
		private System.Windows.Forms.RadioButton rbClient;
		private AquaButton AbtnContinue;
		private AquaButton abtnCancel;

		public FirstSync()
		{
			InitializeComponent();
			this.CenterToScreen();
		}

		private void InitializeComponent()
		{
			this.labTitle = new System.Windows.Forms.Label();
			this.rbFull = new System.Windows.Forms.RadioButton();
			this.rbServer = new System.Windows.Forms.RadioButton();
			this.rbClient = new System.Windows.Forms.RadioButton();
			this.AbtnContinue = new AquaButton();
			this.abtnCancel = new AquaButton();
			this.SuspendLayout();
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.SteelBlue;
			this.labTitle.Location = new System.Drawing.Point(16, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(300, 23);
			this.labTitle.Text = "Your First Sync";
			this.rbFull.Checked = true;
			this.rbFull.Location = new System.Drawing.Point(16, 44);
			this.rbFull.Name = "rbFull";
			this.rbFull.Size = new System.Drawing.Size(320, 20);
			this.rbFull.TabIndex = 0;
			this.rbFull.Text = "Merge this computer's bookmarks with the server's";
			this.rbServer.Location = new System.Drawing.Point(16, 70);
			this.rbServer.Name = "rbServer";
			this.rbServer.Size = new System.Drawing.Size(320, 20);
			this.rbServer.TabIndex = 1;
			this.rbServer.Text = "Replace the server's bookmarks with this computer's";
			this.rbClient.Location = new System.Drawing.Point(16, 96);
			this.rbClient.Name = "rbClient";
			this.rbClient.Size = new System.Drawing.Size(320, 20);
			this.rbClient.TabIndex = 2;
			this.rbClient.Text = "Replace this computer's bookmarks with the server's";
			this.AbtnContinue.Location = new System.Drawing.Point(200, 132);
			this.AbtnContinue.Name = "AbtnContinue";
			this.AbtnContinue.SizeToLabel = false;
			this.AbtnContinue.TabIndex = 3;
			this.AbtnContinue.Text = "Continue";
			this.AbtnContinue.Click += new System.EventHandler(this.AbtnContinue_Click);
			this.abtnCancel.Location = new System.Drawing.Point(80, 132);
			this.abtnCancel.Name = "abtnCancel";
			this.abtnCancel.SizeToLabel = false;
			this.abtnCancel.TabIndex = 4;
			this.abtnCancel.Text = "Cancel";
			this.abtnCancel.Click += new System.EventHandler(this.abtnCancel_Click);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(350, 190);
			this.ControlBox = false;
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.rbFull);
			this.Controls.Add(this.rbServer);
			this.Controls.Add(this.rbClient);
			this.Controls.Add(this.AbtnContinue);
			this.Controls.Add(this.abtnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FirstSync";
			this.Text = "Obvotor: First Sync";
			this.ResumeLayout(false);
		}

		private void AbtnContinue_Click(object sender, System.EventArgs e)
		{
			if (rbFull.Checked)
			{
				miniGUI.InitialSyncType = "full";
			}
			else if (rbServer.Checked)
			{
				miniGUI.InitialSyncType = "server";
			}
			else
			{
				miniGUI.InitialSyncType = "client";
			}
			this.Close();
		}

		private void abtnCancel_Click(object sender, System.EventArgs e)
		{
			miniGUI.ContinueLoading = false;
			this.Close();
		}
	}
}
