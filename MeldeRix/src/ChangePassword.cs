/*
 * Results are not returned by the form but left in static fields on miniGUI, which outlive this
 * instance, so whoever opens it must read them after the form closes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MeldeRixCore;

namespace MeldeRix
{
	/// <summary>
	/// Asks for the current and the new password and hands them back through
	/// miniGUI.PopupCustom1 and PopupCustom2; Cancel sets miniGUI.PopupCancel.
	/// </summary>
	public class ChangePassword : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Label labOld;
		private System.Windows.Forms.Label labNew;
		private System.Windows.Forms.TextBox txtOld;
		private System.Windows.Forms.TextBox txtNew;
		private AquaButton AbtnOK;
		private AquaButton abtnCancel;

		/// <summary>
		/// The sky argument is not used; user only supplies the name shown in the title.
		/// </summary>
		public ChangePassword(MeldeRixCore.MeldeRix sky, UserInfo user)
		{
			InitializeComponent();
			this.CenterToScreen();
			labTitle.Text = "Change Password: " + user.GetUser();
		}

		private void InitializeComponent()
		{
			this.labTitle = new System.Windows.Forms.Label();
			this.labOld = new System.Windows.Forms.Label();
			this.labNew = new System.Windows.Forms.Label();
			this.txtOld = new System.Windows.Forms.TextBox();
			this.txtNew = new System.Windows.Forms.TextBox();
			this.AbtnOK = new AquaButton();
			this.abtnCancel = new AquaButton();
			this.SuspendLayout();
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.SteelBlue;
			this.labTitle.Location = new System.Drawing.Point(16, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(250, 23);
			this.labOld.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labOld.ForeColor = System.Drawing.Color.Peru;
			this.labOld.Location = new System.Drawing.Point(16, 44);
			this.labOld.Name = "labOld";
			this.labOld.Size = new System.Drawing.Size(120, 16);
			this.labOld.Text = "Current password:";
			this.labNew.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labNew.ForeColor = System.Drawing.Color.Peru;
			this.labNew.Location = new System.Drawing.Point(16, 70);
			this.labNew.Name = "labNew";
			this.labNew.Size = new System.Drawing.Size(120, 16);
			this.labNew.Text = "New password:";
			this.txtOld.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtOld.Location = new System.Drawing.Point(140, 42);
			this.txtOld.Name = "txtOld";
			this.txtOld.PasswordChar = '*';
			this.txtOld.Size = new System.Drawing.Size(124, 20);
			this.txtOld.TabIndex = 0;
			this.txtNew.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNew.Location = new System.Drawing.Point(140, 68);
			this.txtNew.Name = "txtNew";
			this.txtNew.PasswordChar = '*';
			this.txtNew.Size = new System.Drawing.Size(124, 20);
			this.txtNew.TabIndex = 1;
			this.AbtnOK.Location = new System.Drawing.Point(160, 104);
			this.AbtnOK.Name = "AbtnOK";
			this.AbtnOK.SizeToLabel = false;
			this.AbtnOK.TabIndex = 2;
			this.AbtnOK.Text = "OK";
			this.AbtnOK.Click += new System.EventHandler(this.AbtnOK_Click);
			this.abtnCancel.Location = new System.Drawing.Point(40, 104);
			this.abtnCancel.Name = "abtnCancel";
			this.abtnCancel.SizeToLabel = false;
			this.abtnCancel.TabIndex = 3;
			this.abtnCancel.Text = "Cancel";
			this.abtnCancel.Click += new System.EventHandler(this.abtnCancel_Click);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(280, 164);
			this.ControlBox = false;
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.labOld);
			this.Controls.Add(this.labNew);
			this.Controls.Add(this.txtOld);
			this.Controls.Add(this.txtNew);
			this.Controls.Add(this.AbtnOK);
			this.Controls.Add(this.abtnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ChangePassword";
			this.ShowInTaskbar = false;
			this.Text = "Obvotor: Change Password";
			this.ResumeLayout(false);
		}

		private void AbtnOK_Click(object sender, System.EventArgs e)
		{
			// The shared flag is cleared explicitly, because it may still hold true from an
			// earlier Cancel.
			miniGUI.PopupCancel = false;
			miniGUI.PopupCustom1 = txtOld.Text;
			miniGUI.PopupCustom2 = txtNew.Text;
			this.Close();
		}

		private void abtnCancel_Click(object sender, System.EventArgs e)
		{
			miniGUI.PopupCancel = true;
			this.Close();
		}
	}
}
