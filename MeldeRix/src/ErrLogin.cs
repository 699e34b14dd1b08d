/*
 * Login dialog that authenticates the given UserInfo asynchronously and reports the result through
 * static fields on miniGUI. Login or Enter calls doLogin, which stores the username and a hash on
 * LoginUser and starts BeginAuthenticate. EndErrorLogin takes the response in the callback and
 * hands it with Invoke to CompleteErrorLoginSequence. Success saves the user, fills the popup
 * fields and closes the form; failure shows a message chosen by error code. Cancel marks the popup
 * as cancelled and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using MeldeRixCore;

namespace MeldeRix
{
	public class ErrLogin : System.Windows.Forms.Form
	{
		public delegate void ServerResponseClientDelegate(ServerResponse Response);
		
		private System.Windows.Forms.Panel pnlLogin;
		private AquaButton AbtnContinue_Login;
		private System.Windows.Forms.TextBox txtUser;
		
		private System.Windows.Forms.LinkLabel linkRegister;
		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel linkForgetPWD;

		private UserInfo LoginUser;
		
		private AquaButton abtnCancel;
		private System.Windows.Forms.Label lblError;
		private Win32ClientUtil util;

		private System.ComponentModel.Container components = null;
		public ErrLogin(UserInfo user)
		{
			InitializeComponent();
			this.CenterToScreen();

			LoginUser = user;
			util = new Win32ClientUtil(user);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ErrLogin));
			this.pnlLogin = new System.Windows.Forms.Panel();
			this.lblError = new System.Windows.Forms.Label();
			this.abtnCancel = new AquaButton();
			this.AbtnContinue_Login = new AquaButton();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.linkRegister = new System.Windows.Forms.LinkLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.linkForgetPWD = new System.Windows.Forms.LinkLabel();
			this.pnlLogin.SuspendLayout();
			this.SuspendLayout();
			this.pnlLogin.Controls.Add(this.lblError);
			this.pnlLogin.Controls.Add(this.abtnCancel);
			this.pnlLogin.Controls.Add(this.AbtnContinue_Login);
			this.pnlLogin.Controls.Add(this.txtUser);
			this.pnlLogin.Controls.Add(this.linkRegister);
			this.pnlLogin.Controls.Add(this.label1);
			this.pnlLogin.Controls.Add(this.label3);
			this.pnlLogin.Controls.Add(this.label2);
			this.pnlLogin.Controls.Add(this.txtPwd);
			this.pnlLogin.Controls.Add(this.label4);
			this.pnlLogin.Controls.Add(this.linkForgetPWD);
			this.pnlLogin.Location = new System.Drawing.Point(160, 0);
			this.pnlLogin.Name = "pnlLogin";
			this.pnlLogin.Size = new System.Drawing.Size(280, 232);
			this.pnlLogin.TabIndex = 5;
			this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(0, 144);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(272, 16);
			this.lblError.TabIndex = 7;
			this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.abtnCancel.Location = new System.Drawing.Point(40, 184);
			this.abtnCancel.Name = "abtnCancel";
			this.abtnCancel.SizeToLabel = false;
			this.abtnCancel.TabIndex = 6;
			this.abtnCancel.Text = "Cancel";
			this.abtnCancel.Click += new System.EventHandler(this.abtnCancel_Click_1);
			this.AbtnContinue_Login.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.AbtnContinue_Login.Location = new System.Drawing.Point(160, 184);
			this.AbtnContinue_Login.Name = "AbtnContinue_Login";
			this.AbtnContinue_Login.SizeToLabel = false;
			this.AbtnContinue_Login.TabIndex = 5;
			this.AbtnContinue_Login.Text = "Login";
			this.AbtnContinue_Login.Click += new System.EventHandler(this.AbtnContinue_Login_Click);
			this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUser.Location = new System.Drawing.Point(88, 96);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(112, 20);
			this.txtUser.TabIndex = 0;
			this.txtUser.Text = "";
			this.linkRegister.ActiveLinkColor = System.Drawing.Color.DarkRed;
			this.linkRegister.BackColor = System.Drawing.Color.Transparent;
			this.linkRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.linkRegister.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linkRegister.Location = new System.Drawing.Point(112, 67);
			this.linkRegister.Name = "linkRegister";
			this.linkRegister.Size = new System.Drawing.Size(79, 23);
			this.linkRegister.TabIndex = 2;
			this.linkRegister.TabStop = true;
			this.linkRegister.Text = "click here now.";
			this.linkRegister.VisitedLinkColor = System.Drawing.Color.Navy;
			this.linkRegister.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRegister_LinkClicked);
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(224, 48);
			this.label1.TabIndex = 0;
			this.label1.Text = "Use the username and password that you registered with on the website.  If you ha" +
				"ve not yet registered, ";
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.Peru;
			this.label3.Location = new System.Drawing.Point(16, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Password:";
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.Peru;
			this.label2.Location = new System.Drawing.Point(16, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Username:";
			this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPwd.ForeColor = System.Drawing.Color.Black;
			this.txtPwd.Location = new System.Drawing.Point(88, 120);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(112, 20);
			this.txtPwd.TabIndex = 1;
			this.txtPwd.Text = "";
			this.txtPwd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPwd_KeyPress);
			this.label4.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.ForeColor = System.Drawing.Color.SteelBlue;
			this.label4.Location = new System.Drawing.Point(16, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Please Log In";
			this.linkForgetPWD.ActiveLinkColor = System.Drawing.Color.DarkRed;
			this.linkForgetPWD.BackColor = System.Drawing.Color.Transparent;
			this.linkForgetPWD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.linkForgetPWD.LinkColor = System.Drawing.Color.RoyalBlue;
			this.linkForgetPWD.Location = new System.Drawing.Point(96, 160);
			this.linkForgetPWD.Name = "linkForgetPWD";
			this.linkForgetPWD.Size = new System.Drawing.Size(104, 23);
			this.linkForgetPWD.TabIndex = 2;
			this.linkForgetPWD.TabStop = true;
			this.linkForgetPWD.Text = "Forgot Password?";
			this.linkForgetPWD.VisitedLinkColor = System.Drawing.Color.Navy;
			this.linkForgetPWD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkForgetPWD_LinkClicked);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(438, 214);
			this.Controls.Add(this.pnlLogin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ErrLogin";
			this.ShowInTaskbar = false;
			this.Text = "ErrLogin";
			this.pnlLogin.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		private void linkRegister_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
				util.LaunchWebsite(LoginUser.GetSkyURL());
            
		}
    
		/// <summary>
		/// On success stores the typed username and password on LoginUser, saves it and hides the
		/// form; on failure shows the mapped error and clears the password box.
		/// </summary>
		private void LoginComplete(IAsyncResult ar)
		{
			ServerResponse res = LoginUser.EndAuthenticate(ar);
			if (!res.GetIsError())
			{
				miniGUI.AltLoginSuccess = true;
			
				LoginUser.SetUser(txtUser.Text);
				LoginUser.SetPassword(txtPwd.Text);
				LoginUser.Save();
				          
				this.Hide();
				Thread.Sleep(1000);
			}
			else
			{
				AsyncErrorHandler(res);
				txtPwd.Text = "";
			}
		}

		private void EndErrorLogin(IAsyncResult ar)
		{
			// EndAuthenticate runs before the disposed check, so the call is completed even when
			// no form remains.
			ServerResponse res = LoginUser.EndAuthenticate(ar);
			ServerResponseClientDelegate srcd = new ServerResponseClientDelegate(CompleteErrorLoginSequence);
			// Cancel closes the form, and its owner disposes it, while the call may still run;
			// the answer then has no form to go to.
			if (this.IsDisposed)
				return;
			this.Invoke(srcd, new Object[] {res});
	
		}
		/// <summary>
		/// On success LoginUser already holds the username and hash set by doLogin, so Save stores
		/// those, while the popup fields get the trimmed plain text.
		/// </summary>
		private void CompleteErrorLoginSequence(ServerResponse sr)
		{    
			if (sr.GetIsError()==false)
			{
				miniGUI.AltLoginSuccess = true;
				LoginUser.Save();
				miniGUI.PopupCancel = false;
				miniGUI.PopupCustom1 = txtUser.Text.Trim();
				miniGUI.PopupCustom2 = txtPwd.Text.Trim();
				this.Close();
			}
			else
			{
				AsyncErrorHandler(sr);
			}
						
		}

		/// <summary>
		/// The password sent is the MD5 sum of username followed by password; user ann with
		/// password pw hashes annpw. The username is stored as typed, untrimmed.
		/// </summary>
		private void doLogin()
		{
			
			try
			{
				lblError.Text ="";
				String pw = txtUser.Text+txtPwd.Text;
				String md5sum = LoginUser.GetMd5Sum(pw);
				LoginUser.SetUser(txtUser.Text);
				LoginUser.SetPassword(md5sum);
				//Use async call
				LoginUser.BeginAuthenticate(new AsyncCallback(EndErrorLogin), null);


			}
			catch (Exception)
			{

			}
		}
		private void AbtnContinue_Login_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only fields count as empty, so no request is sent.
			if (txtUser.Text.Trim().Length<1 || txtPwd.Text.Trim().Length<1)
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter both your username and password","Login Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				doLogin();
			}
		}

		private void linkForgetPWD_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			util.LaunchWebsite(LoginUser.GetSkyURL()+"/RecoverPassword.aspx");
		}

		private void linkForgetPWD_LinkClicked_1(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		}
		#region Async callback error handling

		/// <summary>
		/// Codes 101 and 102 show an incorrect login, 700 a timeout, 701 a busy server, and every
		/// other code, listed or not, an unexpected-error text.
		/// </summary>
		private void AsyncErrorHandler(ServerResponse Response)
		{
			int ErrorCode = Response.ErrorCode;
			switch (ErrorCode)
			{
				case 101:
				case 102:
				{
					lblError.Text ="Incorrect Login";
					break;
				}
				case 103:
				case 201:
				case 301:
				{
					lblError.Text ="Unexpected Error.";
					break;
				}
				case 700:
				{
					lblError.Text ="Server Timeout. Try again later.";
					break;
				}
				case 701:
				{
					lblError.Text ="Server Busy. Try again later.";
					break;
				}
				case 666:
				{
					lblError.Text = "Unexpected Error";
					break;
				}
							
				

				default:
					lblError.Text = "Unexpected Error";
					break;
			}
		}


		#endregion

		private void abtnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


		private void txtPwd_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar ==(char) Keys.Return)
			{
				doLogin();
			}
		}

		/// <summary>
		/// The Cancel button is wired here; PopupCancel lets the caller tell a cancel from a
		/// success, which sets it false.
		/// </summary>
		private void abtnCancel_Click_1(object sender, System.EventArgs e)
		{
			miniGUI.PopupCancel = true;
			this.Close();
		}

	}
}
