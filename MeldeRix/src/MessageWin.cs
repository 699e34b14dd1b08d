/*
 * Pages through messages loaded from a MessageBox store, showing one at a time with its title,
 * sender, date and text, and offers actions by message type. The field i marks the shown message,
 * and showDetails reloads the list from a fresh MessageBox on every call. Accept and Decline start
 * asynchronous server calls whose callbacks pass results back to the UI thread through Invoke. On
 * success the remembered invite is found and deleted, and Accept first chains a fetch of
 * subscription info and applies it. Install deletes the shown message and hands off to an updater
 * process.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MeldeRixCore;
using System.Diagnostics;
namespace MeldeRix{
	public class MessageWin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox rtbMessage;
		private System.Windows.Forms.Panel pnlNav;
		private System.Windows.Forms.PictureBox picBtnPrev;
		private System.Windows.Forms.PictureBox picBtnNext;
		private System.Windows.Forms.PictureBox picBtnTrash;
		private System.Windows.Forms.Label labStatus;
		/// <summary>
		/// Replaced by a fresh list on every showDetails call, so it only stays in step with the
		/// store between calls.
		/// </summary>
		private System.Collections.ArrayList messages = new System.Collections.ArrayList();
		private int numMessages = 0;
		/// <summary>
		/// Index of the shown message. showDetails changes it only after a valid index has been
		/// read.
		/// </summary>
		private int i = 0;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labFrom;
		private System.Windows.Forms.Label labDate;
		private System.Windows.Forms.Label labHeader;
		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.PictureBox pictLine;
		private AquaButton AbtnAccept;
		private AquaButton AbtnDecline;
		private AquaButton AbtnCancel;
		private AquaButton AbtnInstall;
		private MeldeRixCore.MeldeRix sky;
		private MeldeRixCore.MessageBox mbox;
		// The invite that Accept or Decline acts upon, while the user may move to other messages.
		private SkyMessage invite;
		private System.Windows.Forms.Label lblError;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Loads the list, then shows index 0, which loads it again. With an empty list showDetails
		/// does nothing, and the action buttons and navigation stay hidden.
		/// </summary>
		public MessageWin(MeldeRixCore.MeldeRix melderix)
		{
			InitializeComponent();
			this.CenterToScreen();
			mbox = new MeldeRixCore.MessageBox();
			this.messages = mbox.GetMessages();
			this.numMessages = this.messages.Count;
			this.sky = melderix;
			this.showDetails(this.i);
			// With no message there is nothing to act upon or move through.
			if (this.numMessages == 0)
			{
				AbtnInstall.Visible = false;
				AbtnAccept.Visible = false;
				AbtnDecline.Visible = false;
				pnlNav.Visible = false;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MessageWin));
			this.rtbMessage = new System.Windows.Forms.RichTextBox();
			this.pnlNav = new System.Windows.Forms.Panel();
			this.picBtnPrev = new System.Windows.Forms.PictureBox();
			this.picBtnNext = new System.Windows.Forms.PictureBox();
			this.picBtnTrash = new System.Windows.Forms.PictureBox();
			this.labStatus = new System.Windows.Forms.Label();
			this.labTitle = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labFrom = new System.Windows.Forms.Label();
			this.labDate = new System.Windows.Forms.Label();
			this.pictLine = new System.Windows.Forms.PictureBox();
			this.labHeader = new System.Windows.Forms.Label();
			this.AbtnAccept = new AquaButton();
			this.AbtnDecline = new AquaButton();
			this.AbtnCancel = new AquaButton();
			this.AbtnInstall = new AquaButton();
			this.lblError = new System.Windows.Forms.Label();
			this.pnlNav.SuspendLayout();
			this.SuspendLayout();
			// 
			// rtbMessage
			// 
			this.rtbMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtbMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.rtbMessage.Location = new System.Drawing.Point(144, 112);
			this.rtbMessage.Name = "rtbMessage";
			this.rtbMessage.ReadOnly = true;
			this.rtbMessage.Size = new System.Drawing.Size(288, 64);
			this.rtbMessage.TabIndex = 0;
			this.rtbMessage.Text = "";
			this.rtbMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rtbMessage_KeyPress);
			// 
			// pnlNav
			// 
			this.pnlNav.Controls.Add(this.picBtnPrev);
			this.pnlNav.Controls.Add(this.picBtnNext);
			this.pnlNav.Controls.Add(this.picBtnTrash);
			this.pnlNav.Location = new System.Drawing.Point(368, 16);
			this.pnlNav.Name = "pnlNav";
			this.pnlNav.Size = new System.Drawing.Size(72, 32);
			this.pnlNav.TabIndex = 1;
			// 
			// picBtnPrev
			// 
			this.picBtnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBtnPrev.Image = ((System.Drawing.Image)(resources.GetObject("picBtnPrev.Image")));
			this.picBtnPrev.Location = new System.Drawing.Point(32, 8);
			this.picBtnPrev.Name = "picBtnPrev";
			this.picBtnPrev.Size = new System.Drawing.Size(16, 16);
			this.picBtnPrev.TabIndex = 2;
			this.picBtnPrev.TabStop = false;
			this.picBtnPrev.Click += new System.EventHandler(this.picBtnPrev_Click);
			// 
			// picBtnNext
			// 
			this.picBtnNext.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBtnNext.Image = ((System.Drawing.Image)(resources.GetObject("picBtnNext.Image")));
			this.picBtnNext.Location = new System.Drawing.Point(48, 8);
			this.picBtnNext.Name = "picBtnNext";
			this.picBtnNext.Size = new System.Drawing.Size(16, 16);
			this.picBtnNext.TabIndex = 2;
			this.picBtnNext.TabStop = false;
			this.picBtnNext.Click += new System.EventHandler(this.picBtnNext_Click);
			// 
			// picBtnTrash
			// 
			this.picBtnTrash.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picBtnTrash.Image = ((System.Drawing.Image)(resources.GetObject("picBtnTrash.Image")));
			this.picBtnTrash.Location = new System.Drawing.Point(8, 8);
			this.picBtnTrash.Name = "picBtnTrash";
			this.picBtnTrash.Size = new System.Drawing.Size(16, 16);
			this.picBtnTrash.TabIndex = 2;
			this.picBtnTrash.TabStop = false;
			this.picBtnTrash.Click += new System.EventHandler(this.picBtnTrash_Click);
			// 
			// labStatus
			// 
			this.labStatus.BackColor = System.Drawing.Color.White;
			this.labStatus.ForeColor = System.Drawing.Color.Chocolate;
			this.labStatus.Location = new System.Drawing.Point(336, 8);
			this.labStatus.Name = "labStatus";
			this.labStatus.Size = new System.Drawing.Size(104, 16);
			this.labStatus.TabIndex = 5;
			this.labStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labTitle
			// 
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.SteelBlue;
			this.labTitle.Location = new System.Drawing.Point(136, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(152, 23);
			this.labTitle.TabIndex = 9;
			this.labTitle.Text = "Your Messages:";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.White;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(136, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "From:";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.White;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(136, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 16);
			this.label2.TabIndex = 5;
			this.label2.Text = "Date:";
			// 
			// labFrom
			// 
			this.labFrom.BackColor = System.Drawing.Color.White;
			this.labFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labFrom.ForeColor = System.Drawing.Color.Black;
			this.labFrom.Location = new System.Drawing.Point(184, 64);
			this.labFrom.Name = "labFrom";
			this.labFrom.Size = new System.Drawing.Size(168, 16);
			this.labFrom.TabIndex = 5;
			// 
			// labDate
			// 
			this.labDate.BackColor = System.Drawing.Color.White;
			this.labDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labDate.ForeColor = System.Drawing.Color.Black;
			this.labDate.Location = new System.Drawing.Point(184, 80);
			this.labDate.Name = "labDate";
			this.labDate.Size = new System.Drawing.Size(168, 16);
			this.labDate.TabIndex = 5;
			// 
			// pictLine
			// 
			this.pictLine.BackColor = System.Drawing.Color.Transparent;
			this.pictLine.Image = ((System.Drawing.Image)(resources.GetObject("pictLine.Image")));
			this.pictLine.Location = new System.Drawing.Point(136, 96);
			this.pictLine.Name = "pictLine";
			this.pictLine.Size = new System.Drawing.Size(296, 8);
			this.pictLine.TabIndex = 15;
			this.pictLine.TabStop = false;
			// 
			// labHeader
			// 
			this.labHeader.BackColor = System.Drawing.Color.White;
			this.labHeader.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labHeader.ForeColor = System.Drawing.Color.Black;
			this.labHeader.Location = new System.Drawing.Point(136, 40);
			this.labHeader.Name = "labHeader";
			this.labHeader.Size = new System.Drawing.Size(216, 16);
			this.labHeader.TabIndex = 5;
			// 
			// AbtnAccept
			// 
			this.AbtnAccept.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnAccept.Location = new System.Drawing.Point(128, 184);
			this.AbtnAccept.Name = "AbtnAccept";
			this.AbtnAccept.SizeToLabel = false;
			this.AbtnAccept.TabIndex = 16;
			this.AbtnAccept.Text = "Accept";
			this.AbtnAccept.Click += new System.EventHandler(this.AbtnAccept_Click);
			// 
			// AbtnDecline
			// 
			this.AbtnDecline.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnDecline.Location = new System.Drawing.Point(232, 184);
			this.AbtnDecline.Name = "AbtnDecline";
			this.AbtnDecline.SizeToLabel = false;
			this.AbtnDecline.TabIndex = 17;
			this.AbtnDecline.Text = "Decline";
			this.AbtnDecline.Click += new System.EventHandler(this.AbtnDecline_Click);
			// 
			// AbtnCancel
			// 
			this.AbtnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnCancel.Location = new System.Drawing.Point(336, 184);
			this.AbtnCancel.Name = "AbtnCancel";
			this.AbtnCancel.SizeToLabel = false;
			this.AbtnCancel.TabIndex = 18;
			this.AbtnCancel.Text = "Close";
			this.AbtnCancel.Click += new System.EventHandler(this.AbtnCancel_Click);
			// 
			// AbtnInstall
			// 
			this.AbtnInstall.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnInstall.Location = new System.Drawing.Point(232, 184);
			this.AbtnInstall.Name = "AbtnInstall";
			this.AbtnInstall.SizeToLabel = false;
			this.AbtnInstall.TabIndex = 19;
			this.AbtnInstall.Text = "Install";
			this.AbtnInstall.Click += new System.EventHandler(this.AbtnInstall_Click);
			// 
			// lblError
			// 
			this.lblError.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblError.ForeColor = System.Drawing.Color.Crimson;
			this.lblError.Location = new System.Drawing.Point(120, 166);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(304, 16);
			this.lblError.TabIndex = 20;
			this.lblError.Text = "Error Message";
			this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblError.Visible = false;
			// 
			// MessageWin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(440, 216);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.AbtnCancel);
			this.Controls.Add(this.AbtnDecline);
			this.Controls.Add(this.AbtnAccept);
			this.Controls.Add(this.pictLine);
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.labStatus);
			this.Controls.Add(this.pnlNav);
			this.Controls.Add(this.rtbMessage);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.labFrom);
			this.Controls.Add(this.labDate);
			this.Controls.Add(this.labHeader);
			this.Controls.Add(this.AbtnInstall);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageWin";
			this.ShowInTaskbar = false;
			this.Text = "Skymarks: Messages";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MessageWin_KeyPress);
			this.pnlNav.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void picBtnPrev_Click(object sender, System.EventArgs e)
		{
			// There is no bounds check here; showDetails handles an index of -1 or one past the
			// end.
			showDetails(this.i-1);
		}

		private void picBtnNext_Click(object sender, System.EventArgs e)
		{
			showDetails(this.i+1);
		}


		private void picBtnTrash_Click(object sender, System.EventArgs e)
		{
			DeleteMessage();
		}

		private void AbtnAccept_Click(object sender, System.EventArgs e)
		{
			this.lblError.Visible = false;
			// The message is kept here so that the completion handler deletes this invite even if
			// the user has paged elsewhere meanwhile. Custom2 must be text that Convert.ToInt64
			// accepts, or the click throws.
			invite = (SkyMessage)messages[i];
			sky.BeginAcceptShareInvite(Convert.ToInt64(((SkyMessage)messages[i]).Custom2), new AsyncCallback(EndAcceptInvite), null);
		}

		private void AbtnDecline_Click(object sender, System.EventArgs e)
		{
			this.lblError.Visible = false;
			invite = (SkyMessage)messages[i];
			sky.BeginDeclineShareInvite(Convert.ToInt64(((SkyMessage)messages[i]).Custom2), new AsyncCallback(EndDeclineInvite), null);
		}

		private void AbtnCancel_Click(object sender, System.EventArgs e)
		{
			this.lblError.Visible = false;
			this.Close();
		}
		/// <summary>
		/// Lets the async callbacks run their Complete methods on the UI thread through Invoke.
		/// </summary>
		public delegate void ServerResponseClientDelegate(ServerResponse Response);

		/// <summary>
		/// Tells AsyncErrorHandler which call failed. Only error 301 acts on it.
		/// </summary>
		private enum ErrorSender
		{
			DECLINEINVITE = 0,
			ACCEPTINVITE = 1,
			SUBSCRIPTIONINFO = 2
		}

		private void AbtnInstall_Click(object sender, System.EventArgs e)
		{
			this.lblError.Visible = false;
			// Deletes first, because RunUpdater exits the application once the updater has
			// started.
			this.DeleteMessage();
			RunUpdater();
		}
		
		private void MessageWin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Escape closes the form from either the form or the message box.
			if (e.KeyChar == (char)Keys.Escape)
			{
				this.Close();
			}
		}

		private void rtbMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Escape)
			{
				this.Close();
			}
		}

		private void showDetails(int idx)
		{
			try
			{
				mbox = new MeldeRixCore.MessageBox();
				this.messages = mbox.GetMessages();
				this.numMessages = this.messages.Count;	
				// Skips everything when the list is empty and index 0 is asked for.
				if(!(this.numMessages == idx && idx == 0))
				{
					int labMsg = idx + 1;
					// Clamps the status number to the list. With 3 messages, idx 3 shows "Message
					// 3 of 3" and idx -1 shows "Message 1 of 3". The indexing below then throws,
					// so the old message stays on screen.
					if (idx >= numMessages)
					{
						labMsg = numMessages;
					}
					if (idx < 0)
					{
						labMsg = 1;
					}
					labStatus.Text = "Message "  + labMsg + " of " + messages.Count;	
					// Timestamp is read as a tick count for the DateTime(long) constructor.
					DateTime myDate = new System.DateTime(Convert.ToInt64(((SkyMessage)messages[idx]).Timestamp));
					rtbMessage.Text = ((SkyMessage)messages[idx]).Message;
					labHeader.Text = ((SkyMessage)messages[idx]).Title;
					labDate.Text = myDate.ToShortDateString();
					labFrom.Text = "Skymarks Support";

					// Reached only if every read above succeeded. An out-of-range idx throws
					// earlier, the empty catch swallows the exception, and i keeps its old value.
					this.i = idx;

					// The type code picks the buttons. "401" gets Install, and "201" gets Accept
					// and Decline with the sender taken from Custom1.
					if (((SkyMessage)messages[idx]).Type == "401")
					{
						AbtnInstall.Visible = true;
						AbtnAccept.Visible = false;
						AbtnDecline.Visible = false;
					}
					else if (((SkyMessage)messages[idx]).Type == "201")
					{
						labFrom.Text = ((SkyMessage)messages[idx]).Custom1;
						AbtnInstall.Visible = false;
						AbtnAccept.Visible = true;
						AbtnDecline.Visible = true;
					}
					else
					{
						AbtnInstall.Visible = false;
						AbtnAccept.Visible = false;
						AbtnDecline.Visible = false;
					}
				}
			}
			catch(Exception)
			{
			}
		}

		private void DeleteMessage()
		{
			// Removed from the store as well as from the local list. The next showDetails reloads
			// from a new MessageBox, so RemoveAt alone would not keep the message out of view.
			this.mbox.DeleteMessage( ((SkyMessage)messages[i]).ID );
			this.messages.RemoveAt(i);
			// With nothing left, the view is blanked rather than shown, since showDetails would
			// skip an empty list and leave the deleted text on screen.
			if(messages.Count == 0)
			{
				this.rtbMessage.Text = "No messages";
				AbtnInstall.Visible = false;
				AbtnAccept.Visible = false;
				AbtnDecline.Visible = false;
				pnlNav.Visible = false;
				labStatus.Visible = false;
				labHeader.Text = "";
				labDate.Text = "";
				labFrom.Text = "";
			}
			else
			{
				// If the removed message was the last one, it wraps to the first one. For example,
				// deleting index 2 of 3 leaves 2 messages, and 2 >= 2 resets i to 0. Otherwise the
				// message that slid into slot i is shown.
				if(i >= messages.Count)
				{
					i=0;
					showDetails(i);
				}
				else
				{
					showDetails(i);
				}
			}
		}

		/// <summary>
		/// Removes the invite that Accept or Decline was clicked on, wherever the user has moved
		/// since; the message then in its slot is shown.
		/// </summary>
		private void DeleteInvite()
		{
			// IndexOf returns -1 when the invite is no longer in the list, and then nothing is
			// deleted.
			int idx = messages.IndexOf(invite);
			if (idx > -1)
			{
				this.i = idx;
				this.DeleteMessage();
			}
		}

		private void EndDeclineInvite(System.IAsyncResult ar)
		{
			// Runs on the async callback thread. Invoke moves the completion onto the form's
			// thread, where controls may be changed, and waits for it to finish.
			ServerResponse Response = sky.EndDeclineShareInvite(ar);
			ServerResponseClientDelegate SrcDelegate = new ServerResponseClientDelegate(CompleteDeclineInviteSequence);
			this.Invoke(SrcDelegate, new object[] { Response });
		}

		private void CompleteDeclineInviteSequence(ServerResponse sr)
		{
			if( !sr.GetIsError() )
			{
				this.DeleteInvite();
			}
			else
			{
				AsyncErrorHandler(sr, ErrorSender.DECLINEINVITE);
			}
		}
		
		private void EndAcceptInvite(System.IAsyncResult ar)
		{
			ServerResponse Response = sky.EndAcceptShareInvite(ar);
			ServerResponseClientDelegate SrcDelegate = new ServerResponseClientDelegate(CompleteAcceptInviteSequence);
			this.Invoke(SrcDelegate, new object[] { Response });
		}

		private void CompleteAcceptInviteSequence(ServerResponse sr)
		{
			if( !sr.GetIsError() )
			{
				// Success chains a second server call. The invite is deleted only once
				// subscription info has come back and been applied.
				sky.BeginGetSubscriptionInfo( new AsyncCallback(EndGetSubscriptionInfo), null );
			}
			else
			{
				AsyncErrorHandler(sr, ErrorSender.ACCEPTINVITE);
			}
		}

		private void EndGetSubscriptionInfo(System.IAsyncResult ar)
		{
			ServerResponse Response = sky.EndGetSubscriptionInfo(ar);
			ServerResponseClientDelegate SrcDelegate = new ServerResponseClientDelegate(CompleteGetSubscriptionInfoSequence);
			this.Invoke(SrcDelegate, new object[] { Response });
		}

		private void CompleteGetSubscriptionInfoSequence(ServerResponse sr)
		{
			if( !sr.GetIsError() )
			{
				bool success = sky.ApplySubscriptons(sr.GetMessage());
				if (success)
				{
					this.DeleteInvite();
				}
				else
				{
					// The invite is deleted whether or not applying succeeds; failure is reported
					// only through the message box.
					this.DeleteInvite();
					System.Windows.Forms.MessageBox.Show("Error Applying Shared Structure");
				}
			}
			else
			{
				AsyncErrorHandler(sr, ErrorSender.SUBSCRIPTIONINFO);
			}
		}

		/// <summary>
		/// Maps server error codes to text in lblError. Codes not listed change nothing on screen.
		/// </summary>
		private void AsyncErrorHandler(ServerResponse Response, ErrorSender Sender)
		{
			switch (Response.ErrorCode)
			{
				case 101: case 102:
					lblError.Text = "Incorrect Login. Please restart the client";
					this.lblError.Visible = true;
					break;

				case 103: case 201:
					this.lblError.Text = "Unexpected Error.";
					this.lblError.Visible = true;
					break;

                case 301:
					// For accept or subscription info, a 301 shows a dialog and removes the
					// invite. For decline it does nothing.
					if (Sender != ErrorSender.DECLINEINVITE)
					{
                        System.Windows.Forms.MessageBox.Show(this, "The owner is no longer sharing these Skymarks.", "SharePassword",
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
						DeleteInvite();
					}
					break;

				case 700:
                    this.lblError.Text = "Server Timeout. Try again later.";
					this.lblError.Visible = true;
					break;

				case 701:
                    this.lblError.Text = "Server Busy. Try again later.";
					this.lblError.Visible = true;
					break;

				case 666:
                    this.lblError.Text = "Unexpected Error";
					this.lblError.Visible = true;
					break;
			}
		}

		/// <summary>
		/// Starts the updater from the application's startup folder with this process's id as its
		/// only argument, then exits. If anything throws, a message is shown and the application
		/// keeps running.
		/// </summary>
		private static void RunUpdater()
		{
			System.Diagnostics.Process updaterProcess = new System.Diagnostics.Process();
			try
			{
				updaterProcess.StartInfo.FileName = Application.StartupPath + "\\ObvotorUpdater.exe";
				System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
				updaterProcess.StartInfo.Arguments = thisProc.Id.ToString();
				updaterProcess.Start();
				Application.Exit();
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show("Error loading update program");
			}
		}
	}
}
