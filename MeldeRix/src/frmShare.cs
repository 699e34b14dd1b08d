/*
 * Dialog that collects comma-separated email addresses and an optional message for inviting users
 * to a share, then hands them to the caller through static miniGUI fields instead of sending them
 * itself. Send checks that the address box is not blank, stores both trimmed texts, clears the
 * cancel flag and closes. Close sets the cancel flag. Escape closes without touching the flag.
 * EndShare is an asynchronous-completion callback that reads the server response, reports it and
 * closes the form.
 */
using System;
using MeldeRixCore;

namespace MeldeRix
{
	public class frmShare : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox rtbUsers;
		private System.Windows.Forms.RichTextBox rtbOptionalMessage;
		private System.Windows.Forms.Label labOptionalMsg;
		private System.Windows.Forms.Label labInvite;
		private System.Windows.Forms.Label labEnterEmails;
		private System.Windows.Forms.Label labSayWhy;
		private System.Windows.Forms.PictureBox picBoxInvite;
		private System.Windows.Forms.PictureBox picBoxMessage;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private MeldeRixCore.MeldeRix meldeRix;
        private AquaButton AbtnSend;
        private AquaButton AbtnClose;

        private long shareID = 0;
        private String subscribers = "";
        private String optionalMessage = "";
		/// <summary>
		/// The share ID is kept in a field; the form closes without using it.
		/// </summary>
		public frmShare(MeldeRixCore.MeldeRix sky, long shareID)
		{
			InitializeComponent();
            meldeRix = sky;
            this.shareID = shareID;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmShare));
			this.rtbUsers = new System.Windows.Forms.RichTextBox();
			this.rtbOptionalMessage = new System.Windows.Forms.RichTextBox();
			this.labOptionalMsg = new System.Windows.Forms.Label();
			this.labInvite = new System.Windows.Forms.Label();
			this.labEnterEmails = new System.Windows.Forms.Label();
			this.labSayWhy = new System.Windows.Forms.Label();
			this.picBoxInvite = new System.Windows.Forms.PictureBox();
			this.picBoxMessage = new System.Windows.Forms.PictureBox();
			this.AbtnClose = new AquaButton();
			this.AbtnSend = new AquaButton();
			this.SuspendLayout();
			// 
			// rtbUsers
			// 
			this.rtbUsers.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbUsers.Location = new System.Drawing.Point(16, 48);
			this.rtbUsers.Name = "rtbUsers";
			this.rtbUsers.Size = new System.Drawing.Size(240, 56);
			this.rtbUsers.TabIndex = 0;
			this.rtbUsers.Text = "";
			this.rtbUsers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbUsers_KeyPress);
			// 
			// rtbOptionalMessage
			// 
			this.rtbOptionalMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbOptionalMessage.Location = new System.Drawing.Point(16, 160);
			this.rtbOptionalMessage.Name = "rtbOptionalMessage";
			this.rtbOptionalMessage.Size = new System.Drawing.Size(240, 56);
			this.rtbOptionalMessage.TabIndex = 1;
			this.rtbOptionalMessage.Text = "";
			this.rtbOptionalMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbOptionalMessage_KeyPress);
			// 
			// labOptionalMsg
			// 
			this.labOptionalMsg.Location = new System.Drawing.Point(8, 120);
			this.labOptionalMsg.Name = "labOptionalMsg";
			this.labOptionalMsg.Size = new System.Drawing.Size(100, 16);
			this.labOptionalMsg.TabIndex = 2;
			this.labOptionalMsg.Text = "Add Message:";
			// 
			// labInvite
			// 
			this.labInvite.Location = new System.Drawing.Point(8, 8);
			this.labInvite.Name = "labInvite";
			this.labInvite.Size = new System.Drawing.Size(216, 16);
			this.labInvite.TabIndex = 4;
			this.labInvite.Text = "Invite users to share your Obvotor";
			// 
			// labEnterEmails
			// 
			this.labEnterEmails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labEnterEmails.ForeColor = System.Drawing.Color.DimGray;
			this.labEnterEmails.Location = new System.Drawing.Point(8, 24);
			this.labEnterEmails.Name = "labEnterEmails";
			this.labEnterEmails.Size = new System.Drawing.Size(256, 16);
			this.labEnterEmails.TabIndex = 5;
			this.labEnterEmails.Text = "Enter email addresses separated by commas (,)";
			// 
			// labSayWhy
			// 
			this.labSayWhy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labSayWhy.ForeColor = System.Drawing.Color.DimGray;
			this.labSayWhy.Location = new System.Drawing.Point(8, 136);
			this.labSayWhy.Name = "labSayWhy";
			this.labSayWhy.Size = new System.Drawing.Size(256, 16);
			this.labSayWhy.TabIndex = 5;
			this.labSayWhy.Text = "Say why you want to share your Obvotor";
			// 
			// picBoxInvite
			// 
			this.picBoxInvite.BackColor = System.Drawing.Color.Transparent;
			this.picBoxInvite.Image = ((System.Drawing.Image)(resources.GetObject("picBoxInvite.Image")));
			this.picBoxInvite.Location = new System.Drawing.Point(8, 40);
			this.picBoxInvite.Name = "picBoxInvite";
			this.picBoxInvite.Size = new System.Drawing.Size(256, 72);
			this.picBoxInvite.TabIndex = 6;
			this.picBoxInvite.TabStop = false;
			// 
			// picBoxMessage
			// 
			this.picBoxMessage.BackColor = System.Drawing.Color.Transparent;
			this.picBoxMessage.Image = ((System.Drawing.Image)(resources.GetObject("picBoxMessage.Image")));
			this.picBoxMessage.Location = new System.Drawing.Point(8, 152);
			this.picBoxMessage.Name = "picBoxMessage";
			this.picBoxMessage.Size = new System.Drawing.Size(256, 72);
			this.picBoxMessage.TabIndex = 7;
			this.picBoxMessage.TabStop = false;
            // 
			// AbtnClose
            // 
			this.AbtnClose.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnClose.Location = new System.Drawing.Point(40, 232);
			this.AbtnClose.Name = "AbtnClose";
            this.AbtnClose.SizeToLabel = false;
			this.AbtnClose.TabIndex = 9;
			this.AbtnClose.Text = "Close";
            this.AbtnClose.Click += new System.EventHandler(this.AbtnClose_Click);
			// 
			// AbtnSend
			// 
			this.AbtnSend.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnSend.Location = new System.Drawing.Point(144, 232);
			this.AbtnSend.Name = "AbtnSend";
            this.AbtnSend.SizeToLabel = false;
			this.AbtnSend.TabIndex = 10;
			this.AbtnSend.Text = "Send";
			this.AbtnSend.Click += new System.EventHandler(this.AbtnSend_Click);           
			// 
			// frmShare
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(274, 264);
            this.Controls.Add(this.AbtnSend);
            this.Controls.Add(this.AbtnClose);
			this.Controls.Add(this.rtbOptionalMessage);
			this.Controls.Add(this.picBoxMessage);
			this.Controls.Add(this.rtbUsers);
			this.Controls.Add(this.picBoxInvite);
			this.Controls.Add(this.labEnterEmails);
			this.Controls.Add(this.labInvite);
			this.Controls.Add(this.labOptionalMsg);
			this.Controls.Add(this.labSayWhy);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmShare";
			this.ShowInTaskbar = false;
			this.Text = "Obvotor: Invite Users";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmShare_KeyPress);
			this.ResumeLayout(false);

		}
		#endregion

		private void EndShare(IAsyncResult ar) {
			// Finishes the invite call that was started with this IAsyncResult. The form closes
			// whether or not the response is an error.
			ServerResponse response = meldeRix.EndSendShareInvite(ar);
			if (!response.GetIsError()) {
				// alert the user
				System.Windows.Forms.MessageBox.Show(this, "The invitee(s) have been notified.\nYou will receive a message when they have taken action");
			} else {
				System.Windows.Forms.MessageBox.Show(this, "An error has occurred when sending invitations.  \nPlease try again later");
			}
			this.Close();
		}

		/// <summary>
		/// KeyPreview is not set, so this form-level handler does not see keys typed into a focused
		/// text box. That is why each text box has its own Escape handler.
		/// </summary>
		private void frmShare_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// close on escape.
			if (e.KeyChar == (int)System.Windows.Forms.Keys.Escape) {
				this.Close();
			}
		}
		private void rtbUsers_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// close on escape.
			if (e.KeyChar == (int)System.Windows.Forms.Keys.Escape) {
				this.Close();
			}
		}

		private void rtbOptionalMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// close on escape.
			if (e.KeyChar == (int)System.Windows.Forms.Keys.Escape) {
				this.Close();
			}
		}

        private void AbtnClose_Click(object sender, System.EventArgs e)
        {
            // The caller reads this flag to know it must ignore PopupCustom1 and PopupCustom2.
            miniGUI.PopupCancel = true;
            this.Close();
        }

        private void AbtnSend_Click(object sender, System.EventArgs e)
        {
            // Whitespace-only input counts as empty, since "   " trims to "".
            if (this.rtbUsers.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show(this, "Please enter at least one email address");
                return;
            }
            miniGUI.PopupCancel = false;
            miniGUI.PopupCustom1 = this.rtbUsers.Text.Trim();
            miniGUI.PopupCustom2 = this.rtbOptionalMessage.Text.Trim();
            this.Close();
        }
	}
}
