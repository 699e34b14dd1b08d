/*
 * Checks that both fields are filled, stores the user name and a hash on the shared UserInfo, then
 * starts authentication asynchronously. EndLogin may run on another thread, so it passes the
 * result back through Invoke before any control is touched. On success a second, synchronous call
 * registers the client, and its reply becomes the client ID before the settings are saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MeldeRixCore;

namespace MeldeRix
{
	/// <summary>
	/// First run: logs the user in, registers this computer with the service and saves the
	/// settings. Cancel ends the program.
	/// </summary>
	public class Login : System.Windows.Forms.Form
	{
		public delegate void ServerResponseClientDelegate(ServerResponse Response);

		private System.Windows.Forms.Label labTitle;
		private System.Windows.Forms.Label labInfo;
		private System.Windows.Forms.Label labUser;
		private System.Windows.Forms.Label labPwd;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPwd;
		private System.Windows.Forms.Label lblError;
		private AquaButton AbtnLogin;
		private AquaButton abtnCancel;
		private UserInfo LoginUser;

		public Login(UserInfo user)
		{
			InitializeComponent();
			this.CenterToScreen();
			LoginUser = user;
		}

		private void InitializeComponent()
		{
			this.labTitle = new System.Windows.Forms.Label();
			this.labInfo = new System.Windows.Forms.Label();
			this.labUser = new System.Windows.Forms.Label();
			this.labPwd = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.txtPwd = new System.Windows.Forms.TextBox();
			this.lblError = new System.Windows.Forms.Label();
			this.AbtnLogin = new AquaButton();
			this.abtnCancel = new AquaButton();
			this.SuspendLayout();
			this.labTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labTitle.ForeColor = System.Drawing.Color.SteelBlue;
			this.labTitle.Location = new System.Drawing.Point(16, 8);
			this.labTitle.Name = "labTitle";
			this.labTitle.Size = new System.Drawing.Size(250, 23);
			this.labTitle.Text = "Welcome to Obvotor";
			this.labInfo.Location = new System.Drawing.Point(16, 40);
			this.labInfo.Name = "labInfo";
			this.labInfo.Size = new System.Drawing.Size(250, 32);
			this.labInfo.Text = "Log in with the username and password that you registered with on the website.";
			this.labUser.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labUser.ForeColor = System.Drawing.Color.Peru;
			this.labUser.Location = new System.Drawing.Point(16, 84);
			this.labUser.Name = "labUser";
			this.labUser.Size = new System.Drawing.Size(72, 16);
			this.labUser.Text = "Username:";
			this.labPwd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labPwd.ForeColor = System.Drawing.Color.Peru;
			this.labPwd.Location = new System.Drawing.Point(16, 110);
			this.labPwd.Name = "labPwd";
			this.labPwd.Size = new System.Drawing.Size(72, 16);
			this.labPwd.Text = "Password:";
			this.txtUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtUser.Location = new System.Drawing.Point(96, 82);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(140, 20);
			this.txtUser.TabIndex = 0;
			this.txtPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPwd.Location = new System.Drawing.Point(96, 108);
			this.txtPwd.Name = "txtPwd";
			this.txtPwd.PasswordChar = '*';
			this.txtPwd.Size = new System.Drawing.Size(140, 20);
			this.txtPwd.TabIndex = 1;
			this.lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(16, 136);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(250, 16);
			this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.AbtnLogin.Location = new System.Drawing.Point(160, 160);
			this.AbtnLogin.Name = "AbtnLogin";
			this.AbtnLogin.SizeToLabel = false;
			this.AbtnLogin.TabIndex = 2;
			this.AbtnLogin.Text = "Login";
			this.AbtnLogin.Click += new System.EventHandler(this.AbtnLogin_Click);
			this.abtnCancel.Location = new System.Drawing.Point(40, 160);
			this.abtnCancel.Name = "abtnCancel";
			this.abtnCancel.SizeToLabel = false;
			this.abtnCancel.TabIndex = 3;
			this.abtnCancel.Text = "Cancel";
			this.abtnCancel.Click += new System.EventHandler(this.abtnCancel_Click);
			this.AcceptButton = this.AbtnLogin;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(280, 220);
			this.ControlBox = false;
			this.Controls.Add(this.labTitle);
			this.Controls.Add(this.labInfo);
			this.Controls.Add(this.labUser);
			this.Controls.Add(this.labPwd);
			this.Controls.Add(this.txtUser);
			this.Controls.Add(this.txtPwd);
			this.Controls.Add(this.lblError);
			this.Controls.Add(this.AbtnLogin);
			this.Controls.Add(this.abtnCancel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Login";
			this.Text = "Obvotor: Login";
			this.ResumeLayout(false);
		}

		private void AbtnLogin_Click(object sender, System.EventArgs e)
		{
			if (txtUser.Text.Trim().Length<1 || txtPwd.Text.Trim().Length<1)
			{
				System.Windows.Forms.MessageBox.Show(this, "Please enter both your username and password","Login Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			lblError.Text = "";
			// This blocks a second request while one is pending. CompleteLoginSequence enables the
			// button again whatever the outcome.
			AbtnLogin.Enabled = false;
			LoginUser.SetUser(txtUser.Text);
			// The stored password is GetMd5Sum of the user name followed by the password, so user
			// "bob" with password "x" hashes "bobx". The plain password is not passed on.
			LoginUser.SetPassword(LoginUser.GetMd5Sum(txtUser.Text+txtPwd.Text));
			LoginUser.BeginAuthenticate(new AsyncCallback(EndLogin), null);
		}

		private void EndLogin(IAsyncResult ar)
		{
			ServerResponse res = LoginUser.EndAuthenticate(ar);
			this.Invoke(new ServerResponseClientDelegate(CompleteLoginSequence), new object[] { res });
		}

		/// <summary>After the login, registers this computer; its reply is the client ID.</summary>
		private void CompleteLoginSequence(ServerResponse sr)
		{
			AbtnLogin.Enabled = true;
			if (!sr.GetIsError())
			{
				sr = new WebServiceInterface(LoginUser).RegisterClient(LoginUser);
			}
			if (sr.GetIsError())
			{
				AsyncErrorHandler(sr);
				return;
			}
			// The reply message must be a decimal number; Int64.Parse throws otherwise.
			LoginUser.SetClientID(Int64.Parse(sr.GetMessage()));
			LoginUser.Save();
			this.Close();
		}

		private void AsyncErrorHandler(ServerResponse Response)
		{
			// A code without a case leaves lblError empty, because it was cleared before the
			// request.
			switch (Response.ErrorCode)
			{
				case 101:
				case 102:
					lblError.Text ="Incorrect Login";
					break;
				case 103:
				case 201:
				case 301:
					lblError.Text ="Unexpected Error.";
					break;
				case 700:
					lblError.Text ="Server Timeout. Try again later.";
					break;
				case 701:
					lblError.Text ="Server Busy. Try again later.";
					break;
				case 666:
					lblError.Text = "Unexpected Error";
					break;
			}
		}

		private void abtnCancel_Click(object sender, System.EventArgs e)
		{
			miniGUI.ContinueLoading = false;
			this.Close();
		}
	}
}
