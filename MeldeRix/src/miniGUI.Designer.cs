namespace MeldeRix
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Reflection;
    using System.IO;

    public partial class miniGUI : System.Windows.Forms.Form
    {


        private System.Drawing.Point mouseOffset;
        private bool isMouseDown = false;
        private System.Windows.Forms.RadioButton rbDialup;
        private System.Windows.Forms.RadioButton rbBroadband;
        private System.Windows.Forms.Label labBandwidth;
        private System.Resources.ResourceManager rm;
        private System.Windows.Forms.Panel pnlHelpDetails;
        private System.Windows.Forms.PictureBox picShrinkHelp;
        private System.Windows.Forms.ToolBarButton btnHelp;
        private System.Windows.Forms.RichTextBox rtbAbout;
        private System.Windows.Forms.LinkLabel linkTermsOfUse;
        private System.Windows.Forms.LinkLabel linkWeb;
        private System.Windows.Forms.LinkLabel linkHelp;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.LinkLabel linkGetLatestVersion;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlPleaseWait;
        private System.Windows.Forms.Label labPleaseWait;
        private System.Windows.Forms.LinkLabel linkCancelWait;
        private AquaButton abtnSend;
        private AquaButton abtnInviteSubscriber;
        private AquaButton abtnDel;
        private AquaButton abtnSync;
        private AquaButton abtnCheck404;
        private AquaButton abtnApply;
        private AquaButton abtnChangePwd;
        private System.Windows.Forms.CheckBox chkStartup;
        private System.Windows.Forms.ListBox listSearchResults;
        private System.Windows.Forms.Label labStartOptions;
        private System.Windows.Forms.CheckBox chkNewVersion;
        private System.Windows.Forms.Panel pnlStartup;
        private System.Windows.Forms.Label labStartup;
        private System.Windows.Forms.PictureBox picStartup;
        private System.Windows.Forms.Label labSearchTip;
        private System.Windows.Forms.PictureBox picBtnClose;
        private System.Windows.Forms.Label labSyncStatus;
        private System.Windows.Forms.Label labSyncMsgStatus;
        public System.Windows.Forms.PictureBox picCheckSync;
        public System.Windows.Forms.PictureBox picCheckMessages;
        private System.Windows.Forms.LinkLabel linkClearResults;
        private System.Windows.Forms.DomainUpDown updnPoll;
        private System.Windows.Forms.Button btnSyncClient;
        private System.Windows.Forms.PictureBox picBoxDetails;
        private System.Windows.Forms.Label labUsername;
        private System.Windows.Forms.PictureBox picBtnControl;
        private System.Windows.Forms.ContextMenu controlContextMenu;
        private System.Windows.Forms.MenuItem mnu_ctrlAbout;
        private System.Windows.Forms.MenuItem mnu_ctrlWeb;
        private System.Windows.Forms.MenuItem mnu_ctrlHide;
        private System.Windows.Forms.MenuItem mnu_ctrlQuit;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItem6;
        private bool isMaximized = false;
        private System.Windows.Forms.ListBox listSubscribers;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ContextMenu basicContentMenu;
        private System.Windows.Forms.MenuItem mnuBasicHide;
        private System.Windows.Forms.MenuItem mnuBasicQuit;
        private ImageList skyImages;
        private System.Windows.Forms.Button btnSyncServer;
        private Label labSearch;
        private TextBox txtSearch;
        private PictureBox skyPicBox;
        private Panel pnlSearchResults;
        private Panel pnlWebDetails;
        private Panel pnlSyncDetails;
        private Panel pnlPrefDetails;
        private RichTextBox rtbDetails;
        private System.Windows.Forms.Label labUserInfo;
        private System.Windows.Forms.Label labUser;
        private System.Windows.Forms.TextBox txtPwd;
        private System.Windows.Forms.Label labPwd;
        private System.Windows.Forms.Label labPolling;
        private System.Windows.Forms.Label labCheckServer;
        private System.Windows.Forms.Label labminutes;
        private ComboBox cmbFolder;
        private Label labChooseFolder;
        private TextBox txtShareName;
        private PictureBox picExpand;
        private PictureBox picShrinkWeb;
        private Panel pnlShareDetails;
        private PictureBox picShrinkShare;
        private PictureBox picShrinkSync;
        private PictureBox picShrinkPrefs;

        private System.ComponentModel.IContainer components;
        private ToolBar toolBar1;
        private ToolBarButton btnSync;
        private ToolBarButton btnShare;
        private ToolBarButton btnPrefs;
        private ToolBarButton btnWeb;
        private Panel pnlSearch;
        private ToolTip toolTip1;
        private PictureBox picBtnSearch;
        private PictureBox picBtnMessages;
        private PictureBox picLineBottom;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox7;
        private ContextMenu SkyContextMenu;
        private MenuItem mnuSync;
        private MenuItem mnuWebsite;
        private MenuItem menuItem4;
        private MenuItem mnuShow;
        private MenuItem mnuHide;
        private MenuItem mnuQuit;
        private MenuItem menuItem8;
        private MenuItem mnuHelp;
        private MenuItem mnuFullSync;
        private MenuItem mnuSharing;
        private MenuItem mnuPrefs;
        public static bool ContinueLoading = true;
        public static bool AltLoginSuccess = true;
        public static string InitialSyncType = "full";
        public static bool DoStartUpSequence = true;
        public static bool FirstSyncOK= false;
        public static bool VersionCheckOK = false;
        public static bool PopupFlag = false;
        public static string PopupCustom1;
        public static string PopupCustom2;
        private static bool StartingUp = false;
        private static bool ManualSyncing = false;
        private static bool IsPassivePoll= false;
        private static bool IgnoreNoUpdates = false;
        private NotifyIcon SkyNotifyIcon;
        private ContextMenu SyncContextMenu;
        private MenuItem sync_mnuFullSync;
        private MenuItem sync_mnuCheckURLs;
        private MenuItem sync_mnuMoreOptions;
        private MenuItem menuItem1;
        private ContextMenu WebContextMenu;
        private GroupBox groupBox1;
        private RadioButton rbBug;
        private RadioButton rbFeature;
        private RadioButton rbComment;
        private RichTextBox rtbRecipients;
        private PictureBox picBoxRecipient;
        private MenuItem web_mnuFeedback;
        private MenuItem web_mnuTellaFriend;
        private Label labIWantTo;
        private Label labTellAFriend;
        private Label labEnterEmails;
        private Label labSyncExplanation;
        private Label labServerSyncExplanation;
        private Label labClientSyncExplanation;
        private Label label1;
        private MenuItem menuItem3;
        private MenuItem mnuCheckURLs;
        private Label label8;
        private MeldeRixCore.MeldeRix sky;
        public MeldeRixCore.IEInterface IE;
        System.Collections.ArrayList results = null;
        System.Collections.ArrayList msgs = null;
        System.Collections.ArrayList shares = null;
        System.Collections.ArrayList sharePaths = null;
        private int share_idx;
        private bool SelectedFolderShared;
        MeldeRixCore.Win32ClientUtil util;

        #region simple tray
        private CustomUIControls.TaskbarNotifier tbNotify;
        #endregion

        private System.Timers.Timer t =null;
      
        private System.Timers.Timer FlasherTimer = null;
        private static bool FlashShorter = false;
        private string init_sync_type;
        private static bool StartupLoginFail;
        private System.Windows.Forms.RadioButton rbNotShared;
        private System.Windows.Forms.RadioButton rbShared;
        private AquaButton aBtnApplyShare;
        private System.Windows.Forms.MenuItem menuItem2;
        public static bool PopupCancel = false;
        private System.Timers.Timer popup = null;
        public static MeldeRixCore.UserInfo usr= null;

        public void Init()
        {
            FirstSyncOK = false;
            PostInstall();
            StartupStep0();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(t != null) t.Dispose();
                if(FlasherTimer != null) FlasherTimer.Dispose();
                if(popup != null) popup.Dispose();
                SkyNotifyIcon.Visible = false;
                SkyNotifyIcon.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MeldeRix.miniGUI));
            this.txtSearch = new System.Windows.Forms.TextBox();
            this.labSearch = new System.Windows.Forms.Label();
            this.skyPicBox = new System.Windows.Forms.PictureBox();
            this.pnlSearchResults = new System.Windows.Forms.Panel();
            this.linkClearResults = new System.Windows.Forms.LinkLabel();
            this.listSearchResults = new System.Windows.Forms.ListBox();
            this.labSearchTip = new System.Windows.Forms.Label();
            this.picExpand = new System.Windows.Forms.PictureBox();
            this.pnlWebDetails = new System.Windows.Forms.Panel();
            this.abtnSend = new AquaButton();
            this.labEnterEmails = new System.Windows.Forms.Label();
            this.labTellAFriend = new System.Windows.Forms.Label();
            this.rtbRecipients = new System.Windows.Forms.RichTextBox();
            this.rbComment = new System.Windows.Forms.RadioButton();
            this.rbFeature = new System.Windows.Forms.RadioButton();
            this.rbBug = new System.Windows.Forms.RadioButton();
            this.rtbDetails = new System.Windows.Forms.RichTextBox();
            this.picShrinkWeb = new System.Windows.Forms.PictureBox();
            this.labIWantTo = new System.Windows.Forms.Label();
            this.picBoxDetails = new System.Windows.Forms.PictureBox();
            this.picBoxRecipient = new System.Windows.Forms.PictureBox();
            this.pnlShareDetails = new System.Windows.Forms.Panel();
            this.rbNotShared = new System.Windows.Forms.RadioButton();
            this.abtnDel = new AquaButton();
            this.abtnInviteSubscriber = new AquaButton();
            this.picShrinkShare = new System.Windows.Forms.PictureBox();
            this.cmbFolder = new System.Windows.Forms.ComboBox();
            this.labChooseFolder = new System.Windows.Forms.Label();
            this.txtShareName = new System.Windows.Forms.TextBox();
            this.listSubscribers = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rbShared = new System.Windows.Forms.RadioButton();
            this.aBtnApplyShare = new AquaButton();
            this.pnlHelpDetails = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.linkWeb = new System.Windows.Forms.LinkLabel();
            this.linkHelp = new System.Windows.Forms.LinkLabel();
            this.rtbAbout = new System.Windows.Forms.RichTextBox();
            this.picShrinkHelp = new System.Windows.Forms.PictureBox();
            this.linkTermsOfUse = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.linkGetLatestVersion = new System.Windows.Forms.LinkLabel();
            this.pnlSyncDetails = new System.Windows.Forms.Panel();
            this.abtnCheck404 = new AquaButton();
            this.abtnSync = new AquaButton();
            this.labSyncStatus = new System.Windows.Forms.Label();
            this.labSyncMsgStatus = new System.Windows.Forms.Label();
            this.picCheckSync = new System.Windows.Forms.PictureBox();
            this.picCheckMessages = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labClientSyncExplanation = new System.Windows.Forms.Label();
            this.labServerSyncExplanation = new System.Windows.Forms.Label();
            this.btnSyncServer = new System.Windows.Forms.Button();
            this.btnSyncClient = new System.Windows.Forms.Button();
            this.labSyncExplanation = new System.Windows.Forms.Label();
            this.picShrinkSync = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlPrefDetails = new System.Windows.Forms.Panel();
            this.abtnChangePwd = new AquaButton();
            this.abtnApply = new AquaButton();
            this.rbDialup = new System.Windows.Forms.RadioButton();
            this.rbBroadband = new System.Windows.Forms.RadioButton();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.chkNewVersion = new System.Windows.Forms.CheckBox();
            this.labStartOptions = new System.Windows.Forms.Label();
            this.chkStartup = new System.Windows.Forms.CheckBox();
            this.updnPoll = new System.Windows.Forms.DomainUpDown();
            this.labUsername = new System.Windows.Forms.Label();
            this.labminutes = new System.Windows.Forms.Label();
            this.labCheckServer = new System.Windows.Forms.Label();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.labUser = new System.Windows.Forms.Label();
            this.labUserInfo = new System.Windows.Forms.Label();
            this.picShrinkPrefs = new System.Windows.Forms.PictureBox();
            this.labPolling = new System.Windows.Forms.Label();
            this.labPwd = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.labBandwidth = new System.Windows.Forms.Label();
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.btnSync = new System.Windows.Forms.ToolBarButton();
            this.SyncContextMenu = new System.Windows.Forms.ContextMenu();
            this.sync_mnuFullSync = new System.Windows.Forms.MenuItem();
            this.sync_mnuCheckURLs = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.sync_mnuMoreOptions = new System.Windows.Forms.MenuItem();
            this.btnShare = new System.Windows.Forms.ToolBarButton();
            this.btnPrefs = new System.Windows.Forms.ToolBarButton();
            this.btnWeb = new System.Windows.Forms.ToolBarButton();
            this.WebContextMenu = new System.Windows.Forms.ContextMenu();
            this.web_mnuFeedback = new System.Windows.Forms.MenuItem();
            this.web_mnuTellaFriend = new System.Windows.Forms.MenuItem();
            this.btnHelp = new System.Windows.Forms.ToolBarButton();
            this.skyImages = new System.Windows.Forms.ImageList(this.components);
            this.pnlSearch = new System.Windows.Forms.Panel();
            this.picBtnMessages = new System.Windows.Forms.PictureBox();
            this.picBtnSearch = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picBtnClose = new System.Windows.Forms.PictureBox();
            this.picLineBottom = new System.Windows.Forms.PictureBox();
            this.SkyContextMenu = new System.Windows.Forms.ContextMenu();
            this.mnuSync = new System.Windows.Forms.MenuItem();
            this.mnuFullSync = new System.Windows.Forms.MenuItem();
            this.mnuCheckURLs = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuHelp = new System.Windows.Forms.MenuItem();
            this.mnuPrefs = new System.Windows.Forms.MenuItem();
            this.mnuSharing = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.mnuWebsite = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuShow = new System.Windows.Forms.MenuItem();
            this.mnuHide = new System.Windows.Forms.MenuItem();
            this.mnuQuit = new System.Windows.Forms.MenuItem();
            this.SkyNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.picBtnControl = new System.Windows.Forms.PictureBox();
            this.controlContextMenu = new System.Windows.Forms.ContextMenu();
            this.mnu_ctrlAbout = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.mnu_ctrlWeb = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.mnu_ctrlHide = new System.Windows.Forms.MenuItem();
            this.mnu_ctrlQuit = new System.Windows.Forms.MenuItem();
            this.basicContentMenu = new System.Windows.Forms.ContextMenu();
            this.mnuBasicHide = new System.Windows.Forms.MenuItem();
            this.mnuBasicQuit = new System.Windows.Forms.MenuItem();
            this.label8 = new System.Windows.Forms.Label();
            this.pnlStartup = new System.Windows.Forms.Panel();
            this.picStartup = new System.Windows.Forms.PictureBox();
            this.labStartup = new System.Windows.Forms.Label();
            this.pnlPleaseWait = new System.Windows.Forms.Panel();
            this.linkCancelWait = new System.Windows.Forms.LinkLabel();
            this.labPleaseWait = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlSearchResults.SuspendLayout();
            this.pnlWebDetails.SuspendLayout();
            this.pnlShareDetails.SuspendLayout();
            this.pnlHelpDetails.SuspendLayout();
            this.pnlSyncDetails.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlPrefDetails.SuspendLayout();
            this.pnlSearch.SuspendLayout();
            this.pnlStartup.SuspendLayout();
            this.pnlPleaseWait.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.BackColor = System.Drawing.Color.White;
            this.txtSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSearch.ForeColor = System.Drawing.Color.MidnightBlue;
            this.txtSearch.Location = new System.Drawing.Point(56, 11);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(168, 14);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.Text = "";
            this.toolTip1.SetToolTip(this.txtSearch, "Enter search term then hit enter");
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            // 
            // labSearch
            // 
            this.labSearch.BackColor = System.Drawing.Color.Transparent;
            this.labSearch.Location = new System.Drawing.Point(8, 8);
            this.labSearch.Name = "labSearch";
            this.labSearch.Size = new System.Drawing.Size(48, 16);
            this.labSearch.TabIndex = 1;
            this.labSearch.Text = "Search:";
            this.labSearch.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // skyPicBox
            // 
            this.skyPicBox.BackColor = System.Drawing.Color.Transparent;
            this.skyPicBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.skyPicBox.Image = ((System.Drawing.Image)(resources.GetObject("skyPicBox.Image")));
            this.skyPicBox.Location = new System.Drawing.Point(280, 312);
            this.skyPicBox.Name = "skyPicBox";
            this.skyPicBox.Size = new System.Drawing.Size(18, 14);
            this.skyPicBox.TabIndex = 7;
            this.skyPicBox.TabStop = false;
            this.toolTip1.SetToolTip(this.skyPicBox, "Back to mini-view");
            this.skyPicBox.Click += new System.EventHandler(this.skyPicBox_Click);
            // 
            // pnlSearchResults
            // 
            this.pnlSearchResults.BackColor = System.Drawing.Color.Transparent;
            this.pnlSearchResults.Controls.Add(this.linkClearResults);
            this.pnlSearchResults.Controls.Add(this.listSearchResults);
            this.pnlSearchResults.Controls.Add(this.skyPicBox);
            this.pnlSearchResults.Controls.Add(this.labSearchTip);
            this.pnlSearchResults.Location = new System.Drawing.Point(0, 104);
            this.pnlSearchResults.Name = "pnlSearchResults";
            this.pnlSearchResults.Size = new System.Drawing.Size(304, 328);
            this.pnlSearchResults.TabIndex = 9;
            // 
            // linkClearResults
            // 
            this.linkClearResults.ActiveLinkColor = System.Drawing.Color.DarkRed;
            this.linkClearResults.LinkColor = System.Drawing.Color.Peru;
            this.linkClearResults.Location = new System.Drawing.Point(56, 275);
            this.linkClearResults.Name = "linkClearResults";
            this.linkClearResults.Size = new System.Drawing.Size(136, 16);
            this.linkClearResults.TabIndex = 22;
            this.linkClearResults.TabStop = true;
            this.linkClearResults.Text = "Click here to clear results";
            this.linkClearResults.VisitedLinkColor = System.Drawing.Color.Peru;
            this.linkClearResults.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkClearResults_LinkClicked);
            // 
            // listSearchResults
            // 
            this.listSearchResults.Location = new System.Drawing.Point(8, 16);
            this.listSearchResults.Name = "listSearchResults";
            this.listSearchResults.Size = new System.Drawing.Size(280, 225);
            this.listSearchResults.TabIndex = 9;
            this.listSearchResults.DoubleClick += new System.EventHandler(this.listSearchResults_DoubleClick);
            this.listSearchResults.Click += new System.EventHandler(this.listSearchResults_Click);
            // 
            // labSearchTip
            // 
            this.labSearchTip.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSearchTip.ForeColor = System.Drawing.Color.DimGray;
            this.labSearchTip.Location = new System.Drawing.Point(8, 264);
            this.labSearchTip.Name = "labSearchTip";
            this.labSearchTip.Size = new System.Drawing.Size(280, 24);
            this.labSearchTip.TabIndex = 21;
            this.labSearchTip.Text = "Tip: Double-click the bookmark name to open in a new browser.";
            this.labSearchTip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picExpand
            // 
            this.picExpand.BackColor = System.Drawing.Color.Transparent;
            this.picExpand.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picExpand.Image = ((System.Drawing.Image)(resources.GetObject("picExpand.Image")));
            this.picExpand.Location = new System.Drawing.Point(268, 13);
            this.picExpand.Name = "picExpand";
            this.picExpand.Size = new System.Drawing.Size(18, 14);
            this.picExpand.TabIndex = 7;
            this.picExpand.TabStop = false;
            this.toolTip1.SetToolTip(this.picExpand, "Click to expand window");
            this.picExpand.Click += new System.EventHandler(this.picExpand_Click);
            this.picExpand.MouseEnter += new System.EventHandler(this.picExpand_MouseEnter);
            this.picExpand.MouseLeave += new System.EventHandler(this.picExpand_MouseLeave);
            // 
            // pnlWebDetails
            // 
            this.pnlWebDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlWebDetails.Controls.Add(this.abtnSend);
            this.pnlWebDetails.Controls.Add(this.labEnterEmails);
            this.pnlWebDetails.Controls.Add(this.labTellAFriend);
            this.pnlWebDetails.Controls.Add(this.rtbRecipients);
            this.pnlWebDetails.Controls.Add(this.rbComment);
            this.pnlWebDetails.Controls.Add(this.rbFeature);
            this.pnlWebDetails.Controls.Add(this.rbBug);
            this.pnlWebDetails.Controls.Add(this.rtbDetails);
            this.pnlWebDetails.Controls.Add(this.picShrinkWeb);
            this.pnlWebDetails.Controls.Add(this.labIWantTo);
            this.pnlWebDetails.Controls.Add(this.picBoxDetails);
            this.pnlWebDetails.Controls.Add(this.picBoxRecipient);
            this.pnlWebDetails.Location = new System.Drawing.Point(312, 40);
            this.pnlWebDetails.Name = "pnlWebDetails";
            this.pnlWebDetails.Size = new System.Drawing.Size(304, 328);
            this.pnlWebDetails.TabIndex = 9;
            // 
            // abtnSend
            // 
            this.abtnSend.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnSend.Location = new System.Drawing.Point(24, 248);
            this.abtnSend.Name = "abtnSend";
            this.abtnSend.SizeToLabel = false;
            this.abtnSend.TabIndex = 22;
            this.abtnSend.Text = "Send";
            this.abtnSend.Click += new System.EventHandler(this.abtnSend_Click);
            // 
            // labEnterEmails
            // 
            this.labEnterEmails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labEnterEmails.ForeColor = System.Drawing.Color.DimGray;
            this.labEnterEmails.Location = new System.Drawing.Point(24, 24);
            this.labEnterEmails.Name = "labEnterEmails";
            this.labEnterEmails.Size = new System.Drawing.Size(256, 16);
            this.labEnterEmails.TabIndex = 21;
            this.labEnterEmails.Text = "Enter email addresses separated by commas (,)";
            // 
            // labTellAFriend
            // 
            this.labTellAFriend.Location = new System.Drawing.Point(24, 8);
            this.labTellAFriend.Name = "labTellAFriend";
            this.labTellAFriend.Size = new System.Drawing.Size(176, 16);
            this.labTellAFriend.TabIndex = 20;
            this.labTellAFriend.Text = "Tell your friends about Obvotor";
            // 
            // rtbRecipients
            // 
            this.rtbRecipients.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbRecipients.Location = new System.Drawing.Point(32, 48);
            this.rtbRecipients.Name = "rtbRecipients";
            this.rtbRecipients.Size = new System.Drawing.Size(240, 56);
            this.rtbRecipients.TabIndex = 18;
            this.rtbRecipients.Text = "";
            // 
            // rbComment
            // 
            this.rbComment.Checked = true;
            this.rbComment.Location = new System.Drawing.Point(40, 32);
            this.rbComment.Name = "rbComment";
            this.rbComment.Size = new System.Drawing.Size(152, 24);
            this.rbComment.TabIndex = 17;
            this.rbComment.TabStop = true;
            this.rbComment.Text = "Send a general comment";
            // 
            // rbFeature
            // 
            this.rbFeature.Location = new System.Drawing.Point(40, 56);
            this.rbFeature.Name = "rbFeature";
            this.rbFeature.Size = new System.Drawing.Size(120, 24);
            this.rbFeature.TabIndex = 16;
            this.rbFeature.Text = "Request a feature";
            // 
            // rbBug
            // 
            this.rbBug.Location = new System.Drawing.Point(40, 80);
            this.rbBug.Name = "rbBug";
            this.rbBug.Size = new System.Drawing.Size(88, 24);
            this.rbBug.TabIndex = 15;
            this.rbBug.Text = "Report a bug";
            // 
            // rtbDetails
            // 
            this.rtbDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDetails.Location = new System.Drawing.Point(32, 120);
            this.rtbDetails.Name = "rtbDetails";
            this.rtbDetails.Size = new System.Drawing.Size(240, 104);
            this.rtbDetails.TabIndex = 19;
            this.rtbDetails.Text = "Enter message here";
            this.rtbDetails.Enter += new System.EventHandler(this.rtbDetails_Entered);
            // 
            // picShrinkWeb
            // 
            this.picShrinkWeb.BackColor = System.Drawing.Color.Transparent;
            this.picShrinkWeb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picShrinkWeb.Image = ((System.Drawing.Image)(resources.GetObject("picShrinkWeb.Image")));
            this.picShrinkWeb.Location = new System.Drawing.Point(280, 312);
            this.picShrinkWeb.Name = "picShrinkWeb";
            this.picShrinkWeb.Size = new System.Drawing.Size(18, 14);
            this.picShrinkWeb.TabIndex = 7;
            this.picShrinkWeb.TabStop = false;
            this.toolTip1.SetToolTip(this.picShrinkWeb, "Back to mini-view");
            this.picShrinkWeb.Click += new System.EventHandler(this.picShrinkWeb_Click);
            this.picShrinkWeb.MouseEnter += new System.EventHandler(this.picShrinkWeb_MouseEnter);
            this.picShrinkWeb.MouseLeave += new System.EventHandler(this.picShrinkWeb_MouseLeave);
            // 
            // labIWantTo
            // 
            this.labIWantTo.Location = new System.Drawing.Point(24, 8);
            this.labIWantTo.Name = "labIWantTo";
            this.labIWantTo.Size = new System.Drawing.Size(64, 16);
            this.labIWantTo.TabIndex = 11;
            this.labIWantTo.Text = "I want to:";
            // 
            // picBoxDetails
            // 
            this.picBoxDetails.BackColor = System.Drawing.Color.White;
            this.picBoxDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.picBoxDetails.Image = ((System.Drawing.Image)(resources.GetObject("picBoxDetails.Image")));
            this.picBoxDetails.Location = new System.Drawing.Point(24, 112);
            this.picBoxDetails.Name = "picBoxDetails";
            this.picBoxDetails.Size = new System.Drawing.Size(264, 128);
            this.picBoxDetails.TabIndex = 14;
            this.picBoxDetails.TabStop = false;
            // 
            // picBoxRecipient
            // 
            this.picBoxRecipient.BackColor = System.Drawing.Color.Transparent;
            this.picBoxRecipient.Image = ((System.Drawing.Image)(resources.GetObject("picBoxRecipient.Image")));
            this.picBoxRecipient.Location = new System.Drawing.Point(24, 40);
            this.picBoxRecipient.Name = "picBoxRecipient";
            this.picBoxRecipient.Size = new System.Drawing.Size(256, 72);
            this.picBoxRecipient.TabIndex = 19;
            this.picBoxRecipient.TabStop = false;
            // 
            // pnlShareDetails
            // 
            this.pnlShareDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlShareDetails.Controls.Add(this.rbNotShared);
            this.pnlShareDetails.Controls.Add(this.abtnDel);
            this.pnlShareDetails.Controls.Add(this.abtnInviteSubscriber);
            this.pnlShareDetails.Controls.Add(this.picShrinkShare);
            this.pnlShareDetails.Controls.Add(this.cmbFolder);
            this.pnlShareDetails.Controls.Add(this.labChooseFolder);
            this.pnlShareDetails.Controls.Add(this.txtShareName);
            this.pnlShareDetails.Controls.Add(this.listSubscribers);
            this.pnlShareDetails.Controls.Add(this.label3);
            this.pnlShareDetails.Controls.Add(this.rbShared);
            this.pnlShareDetails.Controls.Add(this.aBtnApplyShare);
            this.pnlShareDetails.Location = new System.Drawing.Point(632, 16);
            this.pnlShareDetails.Name = "pnlShareDetails";
            this.pnlShareDetails.Size = new System.Drawing.Size(304, 344);
            this.pnlShareDetails.TabIndex = 9;
            // 
            // rbNotShared
            // 
            this.rbNotShared.Enabled = false;
            this.rbNotShared.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbNotShared.Location = new System.Drawing.Point(24, 60);
            this.rbNotShared.Name = "rbNotShared";
            this.rbNotShared.Size = new System.Drawing.Size(80, 18);
            this.rbNotShared.TabIndex = 20;
            this.rbNotShared.Text = "Not Shared";
            this.rbNotShared.CheckedChanged += new System.EventHandler(this.rbNotShared_CheckedChanged);
            // 
            // abtnDel
            // 
            this.abtnDel.Enabled = false;
            this.abtnDel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnDel.Location = new System.Drawing.Point(219, 216);
            this.abtnDel.Name = "abtnDel";
            this.abtnDel.SizeToLabel = false;
            this.abtnDel.TabIndex = 17;
            this.abtnDel.Text = "Remove";
            this.abtnDel.Click += new System.EventHandler(this.abtnDel_Click);
            // 
            // abtnInviteSubscriber
            // 
            this.abtnInviteSubscriber.Enabled = false;
            this.abtnInviteSubscriber.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnInviteSubscriber.Location = new System.Drawing.Point(219, 184);
            this.abtnInviteSubscriber.Name = "abtnInviteSubscriber";
            this.abtnInviteSubscriber.SizeToLabel = false;
            this.abtnInviteSubscriber.TabIndex = 16;
            this.abtnInviteSubscriber.Text = "Add";
            this.abtnInviteSubscriber.Click += new System.EventHandler(this.abtnInviteSubscriber_Click);
            // 
            // picShrinkShare
            // 
            this.picShrinkShare.BackColor = System.Drawing.Color.Transparent;
            this.picShrinkShare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picShrinkShare.Image = ((System.Drawing.Image)(resources.GetObject("picShrinkShare.Image")));
            this.picShrinkShare.Location = new System.Drawing.Point(280, 312);
            this.picShrinkShare.Name = "picShrinkShare";
            this.picShrinkShare.Size = new System.Drawing.Size(18, 14);
            this.picShrinkShare.TabIndex = 7;
            this.picShrinkShare.TabStop = false;
            this.toolTip1.SetToolTip(this.picShrinkShare, "Back to mini-view");
            this.picShrinkShare.Click += new System.EventHandler(this.picShrinkShare_Click);
            this.picShrinkShare.MouseEnter += new System.EventHandler(this.picShrinkShare_MouseEnter);
            this.picShrinkShare.MouseLeave += new System.EventHandler(this.picShrinkShare_MouseLeave);
            // 
            // cmbFolder
            // 
            this.cmbFolder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFolder.Location = new System.Drawing.Point(24, 24);
            this.cmbFolder.Name = "cmbFolder";
            this.cmbFolder.Size = new System.Drawing.Size(248, 22);
            this.cmbFolder.TabIndex = 9;
            this.cmbFolder.SelectedIndexChanged += new System.EventHandler(this.cmbFolder_SelectedIndexChanged);
            this.cmbFolder.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmbFolder_DrawItem);
            // 
            // labChooseFolder
            // 
            this.labChooseFolder.Location = new System.Drawing.Point(24, 8);
            this.labChooseFolder.Name = "labChooseFolder";
            this.labChooseFolder.Size = new System.Drawing.Size(192, 16);
            this.labChooseFolder.TabIndex = 11;
            this.labChooseFolder.Text = "Select a bookmark folder";
            // 
            // txtShareName
            // 
            this.txtShareName.Enabled = false;
            this.txtShareName.Location = new System.Drawing.Point(24, 96);
            this.txtShareName.Name = "txtShareName";
            this.txtShareName.Size = new System.Drawing.Size(192, 21);
            this.txtShareName.TabIndex = 10;
            this.txtShareName.Text = "";
            this.txtShareName.TextChanged += new System.EventHandler(this.txtShareName_TextChanged);
            // 
            // listSubscribers
            // 
            this.listSubscribers.Location = new System.Drawing.Point(24, 152);
            this.listSubscribers.Name = "listSubscribers";
            this.listSubscribers.Size = new System.Drawing.Size(192, 134);
            this.listSubscribers.TabIndex = 15;
            this.listSubscribers.Click += new System.EventHandler(this.listSubscribers_Click);
            this.listSubscribers.SelectedIndexChanged += new System.EventHandler(this.listSubscribers_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(24, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 9;
            this.label3.Text = "Subscribers:";
            // 
            // rbShared
            // 
            this.rbShared.Enabled = false;
            this.rbShared.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.rbShared.Location = new System.Drawing.Point(24, 75);
            this.rbShared.Name = "rbShared";
            this.rbShared.Size = new System.Drawing.Size(88, 24);
            this.rbShared.TabIndex = 20;
            this.rbShared.Text = "Shared As:";
            this.rbShared.CheckedChanged += new System.EventHandler(this.rbShared_CheckedChanged);
            // 
            // aBtnApplyShare
            // 
            this.aBtnApplyShare.Enabled = false;
            this.aBtnApplyShare.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aBtnApplyShare.Location = new System.Drawing.Point(224, 96);
            this.aBtnApplyShare.Name = "aBtnApplyShare";
            this.aBtnApplyShare.TabIndex = 17;
            this.aBtnApplyShare.Text = "Save";
            this.aBtnApplyShare.Click += new System.EventHandler(this.aBtnApplyShare_Click);
            // 
            // pnlHelpDetails
            // 
            this.pnlHelpDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlHelpDetails.Controls.Add(this.label5);
            this.pnlHelpDetails.Controls.Add(this.linkWeb);
            this.pnlHelpDetails.Controls.Add(this.linkHelp);
            this.pnlHelpDetails.Controls.Add(this.rtbAbout);
            this.pnlHelpDetails.Controls.Add(this.picShrinkHelp);
            this.pnlHelpDetails.Controls.Add(this.linkTermsOfUse);
            this.pnlHelpDetails.Controls.Add(this.label2);
            this.pnlHelpDetails.Controls.Add(this.label4);
            this.pnlHelpDetails.Controls.Add(this.linkGetLatestVersion);
            this.pnlHelpDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlHelpDetails.Location = new System.Drawing.Point(632, 360);
            this.pnlHelpDetails.Name = "pnlHelpDetails";
            this.pnlHelpDetails.Size = new System.Drawing.Size(304, 336);
            this.pnlHelpDetails.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Peru;
            this.label5.Location = new System.Drawing.Point(24, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(248, 24);
            this.label5.TabIndex = 26;
            this.label5.Text = "Obvotor Help";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkWeb
            // 
            this.linkWeb.ActiveLinkColor = System.Drawing.Color.DarkRed;
            this.linkWeb.LinkColor = System.Drawing.Color.MediumBlue;
            this.linkWeb.Location = new System.Drawing.Point(24, 88);
            this.linkWeb.Name = "linkWeb";
            this.linkWeb.Size = new System.Drawing.Size(144, 16);
            this.linkWeb.TabIndex = 23;
            this.linkWeb.TabStop = true;
            this.linkWeb.Text = "Launch Obvotor Website";
            this.linkWeb.VisitedLinkColor = System.Drawing.Color.Peru;
            this.linkWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWeb_LinkClicked);
            // 
            // linkHelp
            // 
            this.linkHelp.ActiveLinkColor = System.Drawing.Color.DarkRed;
            this.linkHelp.LinkColor = System.Drawing.Color.MediumBlue;
            this.linkHelp.Location = new System.Drawing.Point(24, 40);
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.Size = new System.Drawing.Size(120, 16);
            this.linkHelp.TabIndex = 24;
            this.linkHelp.TabStop = true;
            this.linkHelp.Text = "Launch Obvotor Help";
            this.linkHelp.VisitedLinkColor = System.Drawing.Color.Peru;
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // rtbAbout
            // 
            this.rtbAbout.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rtbAbout.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbAbout.Location = new System.Drawing.Point(24, 176);
            this.rtbAbout.Name = "rtbAbout";
            this.rtbAbout.ReadOnly = true;
            this.rtbAbout.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbAbout.Size = new System.Drawing.Size(248, 104);
            this.rtbAbout.TabIndex = 11;
            this.rtbAbout.Text = "";
            // 
            // picShrinkHelp
            // 
            this.picShrinkHelp.BackColor = System.Drawing.Color.Transparent;
            this.picShrinkHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picShrinkHelp.Image = ((System.Drawing.Image)(resources.GetObject("picShrinkHelp.Image")));
            this.picShrinkHelp.Location = new System.Drawing.Point(280, 312);
            this.picShrinkHelp.Name = "picShrinkHelp";
            this.picShrinkHelp.Size = new System.Drawing.Size(18, 14);
            this.picShrinkHelp.TabIndex = 7;
            this.picShrinkHelp.TabStop = false;
            this.toolTip1.SetToolTip(this.picShrinkHelp, "Back to mini-view");
            this.picShrinkHelp.Click += new System.EventHandler(this.picShrinkHelp_Click);
            this.picShrinkHelp.MouseEnter += new System.EventHandler(this.picShrinkHelp_MouseEnter);
            this.picShrinkHelp.MouseLeave += new System.EventHandler(this.picShrinkHelp_MouseLeave);
            // 
            // linkTermsOfUse
            // 
            this.linkTermsOfUse.ActiveLinkColor = System.Drawing.Color.DarkRed;
            this.linkTermsOfUse.LinkColor = System.Drawing.Color.Peru;
            this.linkTermsOfUse.Location = new System.Drawing.Point(24, 288);
            this.linkTermsOfUse.Name = "linkTermsOfUse";
            this.linkTermsOfUse.Size = new System.Drawing.Size(72, 16);
            this.linkTermsOfUse.TabIndex = 22;
            this.linkTermsOfUse.TabStop = true;
            this.linkTermsOfUse.Text = "Terms of Use";
            this.linkTermsOfUse.VisitedLinkColor = System.Drawing.Color.Peru;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.DimGray;
            this.label2.Location = new System.Drawing.Point(24, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(224, 40);
            this.label2.TabIndex = 25;
            this.label2.Text = "Get help on using and getting the most out of Obvotor.";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.Color.DimGray;
            this.label4.Location = new System.Drawing.Point(24, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(224, 32);
            this.label4.TabIndex = 25;
            this.label4.Text = "Get updated information on Obvotor,  login to your account and more.";
            // 
            // linkGetLatestVersion
            // 
            this.linkGetLatestVersion.ActiveLinkColor = System.Drawing.Color.DarkRed;
            this.linkGetLatestVersion.LinkColor = System.Drawing.Color.MediumBlue;
            this.linkGetLatestVersion.Location = new System.Drawing.Point(24, 144);
            this.linkGetLatestVersion.Name = "linkGetLatestVersion";
            this.linkGetLatestVersion.Size = new System.Drawing.Size(120, 16);
            this.linkGetLatestVersion.TabIndex = 23;
            this.linkGetLatestVersion.TabStop = true;
            this.linkGetLatestVersion.Text = "Check for new version";
            this.linkGetLatestVersion.VisitedLinkColor = System.Drawing.Color.Peru;
            this.linkGetLatestVersion.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGetLatestVersion_LinkClicked);
            // 
            // pnlSyncDetails
            // 
            this.pnlSyncDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlSyncDetails.Controls.Add(this.abtnCheck404);
            this.pnlSyncDetails.Controls.Add(this.abtnSync);
            this.pnlSyncDetails.Controls.Add(this.labSyncStatus);
            this.pnlSyncDetails.Controls.Add(this.labSyncMsgStatus);
            this.pnlSyncDetails.Controls.Add(this.picCheckSync);
            this.pnlSyncDetails.Controls.Add(this.picCheckMessages);
            this.pnlSyncDetails.Controls.Add(this.groupBox1);
            this.pnlSyncDetails.Controls.Add(this.labSyncExplanation);
            this.pnlSyncDetails.Controls.Add(this.picShrinkSync);
            this.pnlSyncDetails.Controls.Add(this.label1);
            this.pnlSyncDetails.Location = new System.Drawing.Point(0, 456);
            this.pnlSyncDetails.Name = "pnlSyncDetails";
            this.pnlSyncDetails.Size = new System.Drawing.Size(304, 344);
            this.pnlSyncDetails.TabIndex = 9;
            // 
            // abtnCheck404
            // 
            this.abtnCheck404.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnCheck404.Location = new System.Drawing.Point(24, 291);
            this.abtnCheck404.Name = "abtnCheck404";
            this.abtnCheck404.TabIndex = 29;
            this.abtnCheck404.Text = "Find Broken Links";
            this.abtnCheck404.Click += new System.EventHandler(this.abtnCheck404_Click);
            // 
            // abtnSync
            // 
            this.abtnSync.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnSync.Location = new System.Drawing.Point(24, 24);
            this.abtnSync.Name = "abtnSync";
            this.abtnSync.SizeToLabel = false;
            this.abtnSync.TabIndex = 28;
            this.abtnSync.Text = "Sync";
            this.abtnSync.Click += new System.EventHandler(this.abtnSync_Click);
            // 
            // labSyncStatus
            // 
            this.labSyncStatus.BackColor = System.Drawing.Color.Transparent;
            this.labSyncStatus.ForeColor = System.Drawing.Color.DarkGray;
            this.labSyncStatus.Location = new System.Drawing.Point(40, 72);
            this.labSyncStatus.Name = "labSyncStatus";
            this.labSyncStatus.Size = new System.Drawing.Size(168, 16);
            this.labSyncStatus.TabIndex = 25;
            this.labSyncStatus.Text = "Synchronizing bookmarks...";
            this.labSyncStatus.Visible = false;
            // 
            // labSyncMsgStatus
            // 
            this.labSyncMsgStatus.BackColor = System.Drawing.Color.Transparent;
            this.labSyncMsgStatus.ForeColor = System.Drawing.Color.DarkGray;
            this.labSyncMsgStatus.Location = new System.Drawing.Point(40, 56);
            this.labSyncMsgStatus.Name = "labSyncMsgStatus";
            this.labSyncMsgStatus.Size = new System.Drawing.Size(216, 16);
            this.labSyncMsgStatus.TabIndex = 24;
            this.labSyncMsgStatus.Text = "Getting data and messages from server...";
            this.labSyncMsgStatus.Visible = false;
            // 
            // picCheckSync
            // 
            this.picCheckSync.BackColor = System.Drawing.Color.Transparent;
            this.picCheckSync.Image = ((System.Drawing.Image)(resources.GetObject("picCheckSync.Image")));
            this.picCheckSync.Location = new System.Drawing.Point(24, 72);
            this.picCheckSync.Name = "picCheckSync";
            this.picCheckSync.Size = new System.Drawing.Size(16, 16);
            this.picCheckSync.TabIndex = 27;
            this.picCheckSync.TabStop = false;
            this.picCheckSync.Visible = false;
            // 
            // picCheckMessages
            // 
            this.picCheckMessages.BackColor = System.Drawing.Color.Transparent;
            this.picCheckMessages.Image = ((System.Drawing.Image)(resources.GetObject("picCheckMessages.Image")));
            this.picCheckMessages.Location = new System.Drawing.Point(24, 56);
            this.picCheckMessages.Name = "picCheckMessages";
            this.picCheckMessages.Size = new System.Drawing.Size(16, 16);
            this.picCheckMessages.TabIndex = 26;
            this.picCheckMessages.TabStop = false;
            this.picCheckMessages.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.labClientSyncExplanation);
            this.groupBox1.Controls.Add(this.labServerSyncExplanation);
            this.groupBox1.Controls.Add(this.btnSyncServer);
            this.groupBox1.Controls.Add(this.btnSyncClient);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBox1.Location = new System.Drawing.Point(24, 104);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 152);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Advanced Sync Options";
            // 
            // labClientSyncExplanation
            // 
            this.labClientSyncExplanation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labClientSyncExplanation.ForeColor = System.Drawing.Color.DimGray;
            this.labClientSyncExplanation.Location = new System.Drawing.Point(16, 120);
            this.labClientSyncExplanation.Name = "labClientSyncExplanation";
            this.labClientSyncExplanation.Size = new System.Drawing.Size(216, 32);
            this.labClientSyncExplanation.TabIndex = 23;
            this.labClientSyncExplanation.Text = "Use this Sync option if you want overwrite your local bookmarks";
            // 
            // labServerSyncExplanation
            // 
            this.labServerSyncExplanation.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labServerSyncExplanation.ForeColor = System.Drawing.Color.DimGray;
            this.labServerSyncExplanation.Location = new System.Drawing.Point(16, 48);
            this.labServerSyncExplanation.Name = "labServerSyncExplanation";
            this.labServerSyncExplanation.Size = new System.Drawing.Size(216, 32);
            this.labServerSyncExplanation.TabIndex = 22;
            this.labServerSyncExplanation.Text = "Use this Sync option if you want overwrite your bookmarks on the server";
            // 
            // btnSyncServer
            // 
            this.btnSyncServer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncServer.Location = new System.Drawing.Point(16, 24);
            this.btnSyncServer.Name = "btnSyncServer";
            this.btnSyncServer.Size = new System.Drawing.Size(144, 19);
            this.btnSyncServer.TabIndex = 26;
            this.btnSyncServer.Text = "Replace Server Obvotor";
            this.btnSyncServer.Click += new System.EventHandler(this.btnSyncServer_Click);
            // 
            // btnSyncClient
            // 
            this.btnSyncClient.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSyncClient.Location = new System.Drawing.Point(16, 96);
            this.btnSyncClient.Name = "btnSyncClient";
            this.btnSyncClient.Size = new System.Drawing.Size(144, 19);
            this.btnSyncClient.TabIndex = 26;
            this.btnSyncClient.Text = "Replace Local Obvotor";
            this.btnSyncClient.Click += new System.EventHandler(this.btnSyncClient_Click);
            // 
            // labSyncExplanation
            // 
            this.labSyncExplanation.Location = new System.Drawing.Point(24, 8);
            this.labSyncExplanation.Name = "labSyncExplanation";
            this.labSyncExplanation.Size = new System.Drawing.Size(264, 24);
            this.labSyncExplanation.TabIndex = 9;
            this.labSyncExplanation.Text = "Click the button to fully synchronize with the server";
            // 
            // picShrinkSync
            // 
            this.picShrinkSync.BackColor = System.Drawing.Color.Transparent;
            this.picShrinkSync.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picShrinkSync.Image = ((System.Drawing.Image)(resources.GetObject("picShrinkSync.Image")));
            this.picShrinkSync.Location = new System.Drawing.Point(280, 312);
            this.picShrinkSync.Name = "picShrinkSync";
            this.picShrinkSync.Size = new System.Drawing.Size(18, 14);
            this.picShrinkSync.TabIndex = 7;
            this.picShrinkSync.TabStop = false;
            this.toolTip1.SetToolTip(this.picShrinkSync, "Back to mini-view");
            this.picShrinkSync.Click += new System.EventHandler(this.picShrinkSync_Click);
            this.picShrinkSync.MouseEnter += new System.EventHandler(this.picShrinkSync_MouseEnter);
            this.picShrinkSync.MouseLeave += new System.EventHandler(this.picShrinkSync_MouseLeave);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(24, 272);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(272, 14);
            this.label1.TabIndex = 23;
            this.label1.Text = "Click the button to find and remove broken links";
            // 
            // pnlPrefDetails
            // 
            this.pnlPrefDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlPrefDetails.Controls.Add(this.abtnChangePwd);
            this.pnlPrefDetails.Controls.Add(this.abtnApply);
            this.pnlPrefDetails.Controls.Add(this.rbDialup);
            this.pnlPrefDetails.Controls.Add(this.rbBroadband);
            this.pnlPrefDetails.Controls.Add(this.pictureBox5);
            this.pnlPrefDetails.Controls.Add(this.chkNewVersion);
            this.pnlPrefDetails.Controls.Add(this.labStartOptions);
            this.pnlPrefDetails.Controls.Add(this.chkStartup);
            this.pnlPrefDetails.Controls.Add(this.updnPoll);
            this.pnlPrefDetails.Controls.Add(this.labUsername);
            this.pnlPrefDetails.Controls.Add(this.labminutes);
            this.pnlPrefDetails.Controls.Add(this.labCheckServer);
            this.pnlPrefDetails.Controls.Add(this.txtPwd);
            this.pnlPrefDetails.Controls.Add(this.labUser);
            this.pnlPrefDetails.Controls.Add(this.labUserInfo);
            this.pnlPrefDetails.Controls.Add(this.picShrinkPrefs);
            this.pnlPrefDetails.Controls.Add(this.labPolling);
            this.pnlPrefDetails.Controls.Add(this.labPwd);
            this.pnlPrefDetails.Controls.Add(this.pictureBox4);
            this.pnlPrefDetails.Controls.Add(this.pictureBox7);
            this.pnlPrefDetails.Controls.Add(this.labBandwidth);
            this.pnlPrefDetails.Location = new System.Drawing.Point(320, 456);
            this.pnlPrefDetails.Name = "pnlPrefDetails";
            this.pnlPrefDetails.Size = new System.Drawing.Size(304, 336);
            this.pnlPrefDetails.TabIndex = 9;
            // 
            // abtnChangePwd
            // 
            this.abtnChangePwd.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnChangePwd.Location = new System.Drawing.Point(192, 48);
            this.abtnChangePwd.Name = "abtnChangePwd";
            this.abtnChangePwd.SizeToLabel = false;
            this.abtnChangePwd.TabIndex = 27;
            this.abtnChangePwd.Text = "Change";
            this.abtnChangePwd.Click += new System.EventHandler(this.abtnChangePwd_Click);
            // 
            // abtnApply
            // 
            this.abtnApply.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.abtnApply.Location = new System.Drawing.Point(24, 280);
            this.abtnApply.Name = "abtnApply";
            this.abtnApply.SizeToLabel = false;
            this.abtnApply.TabIndex = 26;
            this.abtnApply.Text = "Apply";
            this.abtnApply.Click += new System.EventHandler(this.abtnApply_Click);
            // 
            // rbDialup
            // 
            this.rbDialup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbDialup.Location = new System.Drawing.Point(24, 112);
            this.rbDialup.Name = "rbDialup";
            this.rbDialup.Size = new System.Drawing.Size(88, 16);
            this.rbDialup.TabIndex = 25;
            this.rbDialup.Text = "Dial-up (56K)";
            // 
            // rbBroadband
            // 
            this.rbBroadband.Checked = true;
            this.rbBroadband.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbBroadband.Location = new System.Drawing.Point(120, 112);
            this.rbBroadband.Name = "rbBroadband";
            this.rbBroadband.Size = new System.Drawing.Size(160, 16);
            this.rbBroadband.TabIndex = 24;
            this.rbBroadband.TabStop = true;
            this.rbBroadband.Text = "Broadband (DSL/Cable/T-1)";
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(24, 136);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(256, 8);
            this.pictureBox5.TabIndex = 14;
            this.pictureBox5.TabStop = false;
            // 
            // chkNewVersion
            // 
            this.chkNewVersion.Checked = true;
            this.chkNewVersion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNewVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkNewVersion.Location = new System.Drawing.Point(24, 240);
            this.chkNewVersion.Name = "chkNewVersion";
            this.chkNewVersion.Size = new System.Drawing.Size(192, 16);
            this.chkNewVersion.TabIndex = 22;
            this.chkNewVersion.Text = "Check for new version on startup";
            // 
            // labStartOptions
            // 
            this.labStartOptions.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labStartOptions.Location = new System.Drawing.Point(24, 208);
            this.labStartOptions.Name = "labStartOptions";
            this.labStartOptions.Size = new System.Drawing.Size(160, 16);
            this.labStartOptions.TabIndex = 20;
            this.labStartOptions.Text = "STARTUP OPTIONS:";
            // 
            // chkStartup
            // 
            this.chkStartup.Checked = true;
            this.chkStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkStartup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkStartup.Location = new System.Drawing.Point(24, 224);
            this.chkStartup.Name = "chkStartup";
            this.chkStartup.Size = new System.Drawing.Size(240, 16);
            this.chkStartup.TabIndex = 19;
            this.chkStartup.Text = "Launch Obvotor when Windows starts up";
            // 
            // updnPoll
            // 
            this.updnPoll.Items.Add("120");
            this.updnPoll.Items.Add("90");
            this.updnPoll.Items.Add("60");
            this.updnPoll.Items.Add("30");
            this.updnPoll.Items.Add("5");
            this.updnPoll.Location = new System.Drawing.Point(200, 166);
            this.updnPoll.Name = "updnPoll";
            this.updnPoll.ReadOnly = true;
            this.updnPoll.Size = new System.Drawing.Size(40, 21);
            this.updnPoll.TabIndex = 18;
            this.updnPoll.Text = "90";
            this.updnPoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labUsername
            // 
            this.labUsername.Location = new System.Drawing.Point(80, 32);
            this.labUsername.Name = "labUsername";
            this.labUsername.Size = new System.Drawing.Size(100, 16);
            this.labUsername.TabIndex = 17;
            // 
            // labminutes
            // 
            this.labminutes.Location = new System.Drawing.Point(248, 168);
            this.labminutes.Name = "labminutes";
            this.labminutes.Size = new System.Drawing.Size(48, 16);
            this.labminutes.TabIndex = 13;
            this.labminutes.Text = "minutes";
            // 
            // labCheckServer
            // 
            this.labCheckServer.Location = new System.Drawing.Point(24, 168);
            this.labCheckServer.Name = "labCheckServer";
            this.labCheckServer.Size = new System.Drawing.Size(192, 16);
            this.labCheckServer.TabIndex = 11;
            this.labCheckServer.Text = "Check for bookmark updates every";
            // 
            // txtPwd
            // 
            this.txtPwd.Enabled = false;
            this.txtPwd.Location = new System.Drawing.Point(80, 48);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(104, 21);
            this.txtPwd.TabIndex = 10;
            this.txtPwd.Text = "********";
            // 
            // labUser
            // 
            this.labUser.Location = new System.Drawing.Point(24, 32);
            this.labUser.Name = "labUser";
            this.labUser.Size = new System.Drawing.Size(64, 16);
            this.labUser.TabIndex = 9;
            this.labUser.Text = "username:";
            // 
            // labUserInfo
            // 
            this.labUserInfo.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labUserInfo.Location = new System.Drawing.Point(24, 8);
            this.labUserInfo.Name = "labUserInfo";
            this.labUserInfo.Size = new System.Drawing.Size(128, 16);
            this.labUserInfo.TabIndex = 8;
            this.labUserInfo.Text = "USER INFORMATION:";
            // 
            // picShrinkPrefs
            // 
            this.picShrinkPrefs.BackColor = System.Drawing.Color.Transparent;
            this.picShrinkPrefs.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picShrinkPrefs.Image = ((System.Drawing.Image)(resources.GetObject("picShrinkPrefs.Image")));
            this.picShrinkPrefs.Location = new System.Drawing.Point(280, 312);
            this.picShrinkPrefs.Name = "picShrinkPrefs";
            this.picShrinkPrefs.Size = new System.Drawing.Size(18, 14);
            this.picShrinkPrefs.TabIndex = 7;
            this.picShrinkPrefs.TabStop = false;
            this.toolTip1.SetToolTip(this.picShrinkPrefs, "Back to mini-view");
            this.picShrinkPrefs.Click += new System.EventHandler(this.picShrinkPrefs_Click);
            this.picShrinkPrefs.MouseEnter += new System.EventHandler(this.picShrinkPrefs_MouseEnter);
            this.picShrinkPrefs.MouseLeave += new System.EventHandler(this.picShrinkPrefs_MouseLeave);
            // 
            // labPolling
            // 
            this.labPolling.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labPolling.Location = new System.Drawing.Point(24, 152);
            this.labPolling.Name = "labPolling";
            this.labPolling.Size = new System.Drawing.Size(160, 16);
            this.labPolling.TabIndex = 8;
            this.labPolling.Text = "BACKGROUND OPERATIONS:";
            // 
            // labPwd
            // 
            this.labPwd.Location = new System.Drawing.Point(24, 51);
            this.labPwd.Name = "labPwd";
            this.labPwd.Size = new System.Drawing.Size(64, 16);
            this.labPwd.TabIndex = 9;
            this.labPwd.Text = "password:";
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(24, 80);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(256, 8);
            this.pictureBox4.TabIndex = 14;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(24, 192);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(256, 8);
            this.pictureBox7.TabIndex = 14;
            this.pictureBox7.TabStop = false;
            // 
            // labBandwidth
            // 
            this.labBandwidth.ForeColor = System.Drawing.Color.MidnightBlue;
            this.labBandwidth.Location = new System.Drawing.Point(24, 96);
            this.labBandwidth.Name = "labBandwidth";
            this.labBandwidth.Size = new System.Drawing.Size(176, 16);
            this.labBandwidth.TabIndex = 8;
            this.labBandwidth.Text = "INTERNET CONNECTION SPEED:";
            // 
            // toolBar1
            // 
            this.toolBar1.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.btnSync,
            this.btnShare,
            this.btnPrefs,
            this.btnWeb,
            this.btnHelp});
            this.toolBar1.Divider = false;
            this.toolBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.skyImages;
            this.toolBar1.Location = new System.Drawing.Point(24, 8);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(264, 56);
            this.toolBar1.TabIndex = 10;
            this.toolBar1.Wrappable = false;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // btnSync
            // 
            this.btnSync.DropDownMenu = this.SyncContextMenu;
            this.btnSync.ImageIndex = 0;
            this.btnSync.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.btnSync.Text = "Sync";
            // 
            // SyncContextMenu
            // 
            this.SyncContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.sync_mnuFullSync,
            this.sync_mnuCheckURLs,
            this.menuItem1,
            this.sync_mnuMoreOptions});
            // 
            // sync_mnuFullSync
            // 
            this.sync_mnuFullSync.Index = 0;
            this.sync_mnuFullSync.Text = "Synchronize Now";
            this.sync_mnuFullSync.Click += new System.EventHandler(this.sync_mnuFullSync_Click);
            // 
            // sync_mnuCheckURLs
            // 
            this.sync_mnuCheckURLs.Index = 1;
            this.sync_mnuCheckURLs.Text = "Find Broken Links...";
            this.sync_mnuCheckURLs.Click += new System.EventHandler(this.sync_mnuCheckURLs_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 2;
            this.menuItem1.Text = "-";
            // 
            // sync_mnuMoreOptions
            // 
            this.sync_mnuMoreOptions.Index = 3;
            this.sync_mnuMoreOptions.Text = "More Options...";
            this.sync_mnuMoreOptions.Click += new System.EventHandler(this.sync_mnuMoreOptions_Click);
            // 
            // btnShare
            // 
            this.btnShare.ImageIndex = 1;
            this.btnShare.Text = "Share";
            // 
            // btnPrefs
            // 
            this.btnPrefs.ImageIndex = 2;
            this.btnPrefs.Text = "Prefs";
            // 
            // btnWeb
            // 
            this.btnWeb.DropDownMenu = this.WebContextMenu;
            this.btnWeb.ImageIndex = 3;
            this.btnWeb.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.btnWeb.Text = "Feedback";
            // 
            // WebContextMenu
            // 
            this.WebContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.web_mnuFeedback,
            this.web_mnuTellaFriend});
            // 
            // web_mnuFeedback
            // 
            this.web_mnuFeedback.Index = 0;
            this.web_mnuFeedback.Text = "Send Feedback";
            this.web_mnuFeedback.Click += new System.EventHandler(this.web_mnuFeedback_Click);
            // 
            // web_mnuTellaFriend
            // 
            this.web_mnuTellaFriend.Index = 1;
            this.web_mnuTellaFriend.Text = "Tell a friend about Obvotor";
            this.web_mnuTellaFriend.Click += new System.EventHandler(this.web_mnuTellaFriend_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.ImageIndex = 4;
            this.btnHelp.Text = "Help";
            // 
            // skyImages
            // 
            this.skyImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.skyImages.ImageSize = new System.Drawing.Size(32, 32);
            this.skyImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("skyImages.ImageStream")));
            this.skyImages.TransparentColor = System.Drawing.Color.Empty;
            // 
            // pnlSearch
            // 
            this.pnlSearch.BackColor = System.Drawing.Color.Transparent;
            this.pnlSearch.Controls.Add(this.picBtnMessages);
            this.pnlSearch.Controls.Add(this.picExpand);
            this.pnlSearch.Controls.Add(this.txtSearch);
            this.pnlSearch.Controls.Add(this.picBtnSearch);
            this.pnlSearch.Controls.Add(this.labSearch);
            this.pnlSearch.Location = new System.Drawing.Point(8, 64);
            this.pnlSearch.Name = "pnlSearch";
            this.pnlSearch.Size = new System.Drawing.Size(288, 32);
            this.pnlSearch.TabIndex = 11;
            // 
            // picBtnMessages
            // 
            this.picBtnMessages.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBtnMessages.Image = ((System.Drawing.Image)(resources.GetObject("picBtnMessages.Image")));
            this.picBtnMessages.Location = new System.Drawing.Point(238, 8);
            this.picBtnMessages.Name = "picBtnMessages";
            this.picBtnMessages.Size = new System.Drawing.Size(18, 20);
            this.picBtnMessages.TabIndex = 9;
            this.picBtnMessages.TabStop = false;
            this.toolTip1.SetToolTip(this.picBtnMessages, "You have message alerts!  Click to view");
            this.picBtnMessages.Visible = false;
            this.picBtnMessages.Click += new System.EventHandler(this.picBtnMessages_Click);
            // 
            // picBtnSearch
            // 
            this.picBtnSearch.Image = ((System.Drawing.Image)(resources.GetObject("picBtnSearch.Image")));
            this.picBtnSearch.Location = new System.Drawing.Point(48, 6);
            this.picBtnSearch.Name = "picBtnSearch";
            this.picBtnSearch.Size = new System.Drawing.Size(184, 24);
            this.picBtnSearch.TabIndex = 8;
            this.picBtnSearch.TabStop = false;
            // 
            // picBtnClose
            // 
            this.picBtnClose.BackColor = System.Drawing.Color.Transparent;
            this.picBtnClose.Image = ((System.Drawing.Image)(resources.GetObject("picBtnClose.Image")));
            this.picBtnClose.Location = new System.Drawing.Point(280, 5);
            this.picBtnClose.Name = "picBtnClose";
            this.picBtnClose.Size = new System.Drawing.Size(16, 16);
            this.picBtnClose.TabIndex = 7;
            this.picBtnClose.TabStop = false;
            this.toolTip1.SetToolTip(this.picBtnClose, "Hide Obvotor");
            this.picBtnClose.Click += new System.EventHandler(this.picBtnClose_Click);
            this.picBtnClose.MouseEnter += new System.EventHandler(this.picBtnClose_MouseEnter);
            this.picBtnClose.MouseLeave += new System.EventHandler(this.picBtnClose_MouseLeave);
            // 
            // picLineBottom
            // 
            this.picLineBottom.BackColor = System.Drawing.Color.Transparent;
            this.picLineBottom.Image = ((System.Drawing.Image)(resources.GetObject("picLineBottom.Image")));
            this.picLineBottom.Location = new System.Drawing.Point(16, 62);
            this.picLineBottom.Name = "picLineBottom";
            this.picLineBottom.Size = new System.Drawing.Size(272, 8);
            this.picLineBottom.TabIndex = 14;
            this.picLineBottom.TabStop = false;
            // 
            // SkyContextMenu
            // 
            this.SkyContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuSync,
            this.mnuHelp,
            this.mnuPrefs,
            this.mnuSharing,
            this.menuItem8,
            this.mnuWebsite,
            this.menuItem4,
            this.mnuShow,
            this.mnuHide,
            this.mnuQuit});
            // 
            // mnuSync
            // 
            this.mnuSync.Index = 0;
            this.mnuSync.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFullSync,
            this.mnuCheckURLs,
            this.menuItem3});
            this.mnuSync.Text = "Sync";
            // 
            // mnuFullSync
            // 
            this.mnuFullSync.Index = 0;
            this.mnuFullSync.Text = "Synchronize with server";
            this.mnuFullSync.Click += new System.EventHandler(this.mnuFullSync_Click);
            // 
            // mnuCheckURLs
            // 
            this.mnuCheckURLs.Index = 1;
            this.mnuCheckURLs.Text = "Find Broken Links...";
            this.mnuCheckURLs.Click += new System.EventHandler(this.mnuCheckURLs_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 2;
            this.menuItem3.Text = "More Options...";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Index = 1;
            this.mnuHelp.Text = "Help";
            this.mnuHelp.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // mnuPrefs
            // 
            this.mnuPrefs.Index = 2;
            this.mnuPrefs.Text = "Preferences...";
            this.mnuPrefs.Click += new System.EventHandler(this.mnuPrefs_Click);
            // 
            // mnuSharing
            // 
            this.mnuSharing.Index = 3;
            this.mnuSharing.Text = "Sharing...";
            this.mnuSharing.Click += new System.EventHandler(this.mnuSharing_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 4;
            this.menuItem8.Text = "-";
            // 
            // mnuWebsite
            // 
            this.mnuWebsite.Index = 5;
            this.mnuWebsite.Text = "Go To Website";
            this.mnuWebsite.Click += new System.EventHandler(this.mnuWebsite_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 6;
            this.menuItem4.Text = "-";
            // 
            // mnuShow
            // 
            this.mnuShow.DefaultItem = true;
            this.mnuShow.Index = 7;
            this.mnuShow.Text = "Show";
            this.mnuShow.Click += new System.EventHandler(this.mnuShow_Click);
            // 
            // mnuHide
            // 
            this.mnuHide.Index = 8;
            this.mnuHide.Text = "Hide";
            this.mnuHide.Click += new System.EventHandler(this.mnuHide_Click);
            // 
            // mnuQuit
            // 
            this.mnuQuit.Index = 9;
            this.mnuQuit.Text = "Quit";
            this.mnuQuit.Click += new System.EventHandler(this.mnuQuit_Click);
            // 
            // SkyNotifyIcon
            // 
            this.SkyNotifyIcon.ContextMenu = this.SkyContextMenu;
            this.SkyNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("SkyNotifyIcon.Icon")));
            this.SkyNotifyIcon.Text = "Obvotor";
            this.SkyNotifyIcon.Visible = true;
            this.SkyNotifyIcon.DoubleClick += new System.EventHandler(this.SkyNotifyIcon_DoubleClick);
            // 
            // picBtnControl
            // 
            this.picBtnControl.BackColor = System.Drawing.Color.Transparent;
            this.picBtnControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picBtnControl.Image = ((System.Drawing.Image)(resources.GetObject("picBtnControl.Image")));
            this.picBtnControl.Location = new System.Drawing.Point(0, 0);
            this.picBtnControl.Name = "picBtnControl";
            this.picBtnControl.Size = new System.Drawing.Size(18, 20);
            this.picBtnControl.TabIndex = 10;
            this.picBtnControl.TabStop = false;
            this.picBtnControl.Click += new System.EventHandler(this.picBtnControl_Click);
            this.picBtnControl.MouseEnter += new System.EventHandler(this.picBtnControl_MouseEnter);
            this.picBtnControl.MouseLeave += new System.EventHandler(this.picBtnControl_MouseLeave);
            // 
            // controlContextMenu
            // 
            this.controlContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnu_ctrlAbout,
            this.menuItem6,
            this.mnu_ctrlWeb,
            this.menuItem2,
            this.menuItem5,
            this.mnu_ctrlHide,
            this.mnu_ctrlQuit});
            // 
            // mnu_ctrlAbout
            // 
            this.mnu_ctrlAbout.Index = 0;
            this.mnu_ctrlAbout.Text = "About Obvotor/Help";
            this.mnu_ctrlAbout.Click += new System.EventHandler(this.mnuHelp_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 1;
            this.menuItem6.Text = "-";
            // 
            // mnu_ctrlWeb
            // 
            this.mnu_ctrlWeb.Index = 2;
            this.mnu_ctrlWeb.Text = "Go to Website";
            this.mnu_ctrlWeb.Click += new System.EventHandler(this.mnu_ctrlWeb_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.Text = "Check for new version";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "-";
            // 
            // mnu_ctrlHide
            // 
            this.mnu_ctrlHide.Index = 5;
            this.mnu_ctrlHide.Text = "Hide";
            this.mnu_ctrlHide.Click += new System.EventHandler(this.mnu_ctrlHide_Click);
            // 
            // mnu_ctrlQuit
            // 
            this.mnu_ctrlQuit.Index = 6;
            this.mnu_ctrlQuit.Text = "Quit";
            this.mnu_ctrlQuit.Click += new System.EventHandler(this.mnu_ctrlQuit_Click);
            // 
            // basicContentMenu
            // 
            this.basicContentMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuBasicHide,
            this.mnuBasicQuit});
            // 
            // mnuBasicHide
            // 
            this.mnuBasicHide.Index = 0;
            this.mnuBasicHide.Text = "Hide";
            this.mnuBasicHide.Click += new System.EventHandler(this.mnuBasicHide_Click);
            // 
            // mnuBasicQuit
            // 
            this.mnuBasicQuit.Index = 1;
            this.mnuBasicQuit.Text = "Quit";
            this.mnuBasicQuit.Click += new System.EventHandler(this.mnuBasicQuit_Click);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.SteelBlue;
            this.label8.Location = new System.Drawing.Point(96, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(168, 23);
            this.label8.TabIndex = 23;
            this.label8.Text = "Launching Obvotor";
            // 
            // pnlStartup
            // 
            this.pnlStartup.BackColor = System.Drawing.Color.Transparent;
            this.pnlStartup.Controls.Add(this.label8);
            this.pnlStartup.Controls.Add(this.picStartup);
            this.pnlStartup.Controls.Add(this.labStartup);
            this.pnlStartup.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.pnlStartup.Location = new System.Drawing.Point(632, 704);
            this.pnlStartup.Name = "pnlStartup";
            this.pnlStartup.Size = new System.Drawing.Size(296, 96);
            this.pnlStartup.TabIndex = 25;
            // 
            // picStartup
            // 
            this.picStartup.Image = ((System.Drawing.Image)(resources.GetObject("picStartup.Image")));
            this.picStartup.Location = new System.Drawing.Point(8, 6);
            this.picStartup.Name = "picStartup";
            this.picStartup.Size = new System.Drawing.Size(88, 80);
            this.picStartup.TabIndex = 24;
            this.picStartup.TabStop = false;
            // 
            // labStartup
            // 
            this.labStartup.BackColor = System.Drawing.Color.Transparent;
            this.labStartup.ForeColor = System.Drawing.Color.Black;
            this.labStartup.Location = new System.Drawing.Point(96, 48);
            this.labStartup.Name = "labStartup";
            this.labStartup.Size = new System.Drawing.Size(192, 16);
            this.labStartup.TabIndex = 18;
            // 
            // pnlPleaseWait
            // 
            this.pnlPleaseWait.BackColor = System.Drawing.Color.Transparent;
            this.pnlPleaseWait.Controls.Add(this.linkCancelWait);
            this.pnlPleaseWait.Controls.Add(this.labPleaseWait);
            this.pnlPleaseWait.Controls.Add(this.label6);
            this.pnlPleaseWait.Controls.Add(this.pictureBox1);
            this.pnlPleaseWait.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.pnlPleaseWait.Location = new System.Drawing.Point(632, 808);
            this.pnlPleaseWait.Name = "pnlPleaseWait";
            this.pnlPleaseWait.Size = new System.Drawing.Size(296, 96);
            this.pnlPleaseWait.TabIndex = 25;
            // 
            // linkCancelWait
            // 
            this.linkCancelWait.LinkColor = System.Drawing.Color.DarkRed;
            this.linkCancelWait.Location = new System.Drawing.Point(240, 72);
            this.linkCancelWait.Name = "linkCancelWait";
            this.linkCancelWait.Size = new System.Drawing.Size(40, 18);
            this.linkCancelWait.TabIndex = 26;
            this.linkCancelWait.TabStop = true;
            this.linkCancelWait.Text = "Cancel";
            this.linkCancelWait.Visible = false;
            this.linkCancelWait.VisitedLinkColor = System.Drawing.Color.DarkRed;
            // 
            // labPleaseWait
            // 
            this.labPleaseWait.BackColor = System.Drawing.Color.Transparent;
            this.labPleaseWait.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labPleaseWait.ForeColor = System.Drawing.Color.Peru;
            this.labPleaseWait.Location = new System.Drawing.Point(104, 32);
            this.labPleaseWait.Name = "labPleaseWait";
            this.labPleaseWait.Size = new System.Drawing.Size(176, 40);
            this.labPleaseWait.TabIndex = 27;
            this.labPleaseWait.Text = "Contacting server, Please wait...";
            this.labPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.SteelBlue;
            this.label6.Location = new System.Drawing.Point(104, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 23);
            this.label6.TabIndex = 23;
            this.label6.Text = "Please Wait...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(88, 80);
            this.pictureBox1.TabIndex = 24;
            this.pictureBox1.TabStop = false;
            // 
            // miniGUI
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(992, 984);
            this.ContextMenu = this.basicContentMenu;
            this.Controls.Add(this.picLineBottom);
            this.Controls.Add(this.picBtnClose);
            this.Controls.Add(this.pnlStartup);
            this.Controls.Add(this.picBtnControl);
            this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.pnlWebDetails);
            this.Controls.Add(this.pnlShareDetails);
            this.Controls.Add(this.pnlHelpDetails);
            this.Controls.Add(this.pnlSyncDetails);
            this.Controls.Add(this.pnlPrefDetails);
            this.Controls.Add(this.pnlSearch);
            this.Controls.Add(this.pnlSearchResults);
            this.Controls.Add(this.pnlPleaseWait);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "miniGUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obvotor";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.miniGUI_MouseDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.miniGUI_KeyPress);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.miniGUI_MouseUp);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.miniGUI_MouseMove);
            this.pnlSearchResults.ResumeLayout(false);
            this.pnlWebDetails.ResumeLayout(false);
            this.pnlShareDetails.ResumeLayout(false);
            this.pnlHelpDetails.ResumeLayout(false);
            this.pnlSyncDetails.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnlPrefDetails.ResumeLayout(false);
            this.pnlSearch.ResumeLayout(false);
            this.pnlStartup.ResumeLayout(false);
            this.pnlPleaseWait.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Events-Being Handled
        private void linkGetLatestVersion_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            CheckForNewVersion();
        }

        private void abtnSend_Click(object sender, System.EventArgs e)
        {
            int IDtype = 0;
            if(rbComment.Visible)
            {
                if(rbComment.Checked)
                {
                    IDtype = 100;
                }
                else if(rbFeature.Checked)
                {
                    IDtype = 200;
                }
                else if(rbBug.Checked)
                {
                    IDtype = 300;
                }
                if(this.rtbDetails.Text.Trim().Length > 0 && this.rtbDetails.Text.Trim() != "Enter message here")
                {
                    abtnSend.Enabled = false;
                    PleaseWait(true, "Contacting server, sending feedback...");
                    MeldeRixCore.Debugger.Write("Starting send feedback");
                    sky.BeginSendFeedback(IDtype, rtbDetails.Text.Trim(), "", new AsyncCallback(EndSendFeedback), null);
                }
                else
                {
                    MessageBox.Show(this, "Please type your feedback before trying to send.", "Obvotor: Invite Friend", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                if(this.rtbRecipients.Text.Trim().Length > 0 && this.rtbDetails.Text.Trim().Length > 0 )
                {
                    abtnSend.Enabled = false;
                    PleaseWait(true, "Contacting server, sending invite...");
                    sky.BeginSendObvotorInvite(rtbRecipients.Text.Trim(), rtbDetails.Text.Trim(), new AsyncCallback(EndSendObvotorInvite), null);
                }
                else
                {
                    MessageBox.Show(this, "Please enter an email address and a short note.", "Obvotor: Invite Friend", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            
        }
        private void abtnInviteSubscriber_Click(object sender, System.EventArgs e)
        {
            if(! sharePaths.Contains(cmbFolder.Text))
            {
                MessageBox.Show(this, "Please save the folder before inviting subscribers", "Obvotor: Save Folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            frmShare uSelView = new frmShare(sky, ((MeldeRixCore.SkyShare)shares[share_idx]).GetID());
            //only Send clears the flag: Cancel and Escape leave it set
            PopupCancel = true;
            uSelView.ShowDialog();
            if(PopupCancel)
            {
                return;
            }
            
            sky.BeginSendShareInvite(((MeldeRixCore.SkyShare)shares[share_idx]).GetID(),PopupCustom1, PopupCustom2, new AsyncCallback(EndSendShareInvite), null);
            this.Cursor = Cursors.WaitCursor;
            InitializeLocalShareData();
            PrepShareScreen();
            this.Cursor = Cursors.Default;
        }
        private void abtnDel_Click(object sender, System.EventArgs e)
        {
            if(listSubscribers.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select the subscriber(s) you want to delete","Obvotor: Select Subscriber", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PleaseWait(true, "Contacting server, removing subscriber...");
            MeldeRixCore.Debugger.Write("start removing share subscriber");
            sky.BeginRemoveShareSubscriber(((MeldeRixCore.SkyShare)shares[share_idx]).GetID(),listSubscribers.SelectedItem.ToString(), new AsyncCallback(EndRemoveSubscriber),null);
            
        }
        private void abtnShare_Click(object sender, System.EventArgs e)
        {
        }
        private void abtnRemove_Click(object sender, System.EventArgs e)
        {
            if(((MeldeRixCore.SkyShare)shares[share_idx]).GetID() != -1)
            {
                PleaseWait(true, "Contacting server, deleting share...");
                MeldeRixCore.Debugger.Write("begin delete share");
                sky.BeginDeleteShare(((MeldeRixCore.SkyShare)shares[share_idx]).GetID(), new AsyncCallback(EndRemoveShare), null);
            }
        }

        private void abtnSync_Click(object sender, System.EventArgs e)
        {
            SyncFull();
        }

        private void abtnCheck404_Click(object sender, System.EventArgs e)
        {
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();
        }

        private void abtnApply_Click(object sender, System.EventArgs e)
        {
            abtnApply.Enabled = false;
            Cursor = Cursors.WaitCursor;
            if(chkNewVersion.Checked)
            {
                usr.SetCheckNewVersion(true);
            }
            else
            {
                usr.SetCheckNewVersion(false);
            }
            if(chkStartup.Checked)
            {
                usr.SetLaunchWithWindows(true);
                usr.SetRunOnStartup(true);
            }
            else
            {
                usr.SetLaunchWithWindows(false);
                usr.SetRunOnStartup(false);
            }

            usr.SetSyncInterval(updnPoll.Text);

            if(rbBroadband.Checked)
            {
                usr.SetIsBroadBand(true);
            }
            else
            {
                usr.SetIsBroadBand(false);
            }

            usr.Save();
            MessageBox.Show(this, "Preferences Saved","Obvotor: Preferences Saved", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            abtnApply.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void abtnChangePwd_Click(object sender, System.EventArgs e)
        {
            ChangePassword pwdView = new ChangePassword(this.sky, usr);
            pwdView.ShowDialog();
            if(!PopupCancel)
            {
                string pwd = sky.User.GetUser() + PopupCustom1;
                pwd = sky.User.GetMd5Sum(pwd);

                PleaseWait(true, "Please wait. Changing password.");
                sky.BeginChangePassword(pwd, PopupCustom2, new AsyncCallback(EndChangePassword), null);
            }
        }
        private void miniGUI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == 'p')
            {
                MessageBox.Show(this, "Help!");
            }
        }
        private void listSubscribers_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(listSubscribers.SelectedIndex > -1)
                {
                    this.abtnDel.Visible = true;
                }
            }
            catch(System.ArgumentOutOfRangeException ae)
            {
                ae.ToString();
            }
            catch(System.NullReferenceException ne)
            {
                ne.ToString();
            }
            catch(Exception ee)
            {
                ee.ToString();
            }
        }

        private void linkClearResults_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            txtSearch.Text = "";
            listSearchResults.Items.Clear();
            this.Refresh();
        }

        private void listSearchResults_Click(object sender, System.EventArgs e)
        {
            if(listSearchResults.SelectedIndex < 0)
            {
                return;
            }

            string tipString = ((MeldeRixCore.ClientSearchResult)results[this.listSearchResults.SelectedIndex]).Name;
            tipString = tipString.Replace(".url", "");
            try
            {
                toolTip1.SetToolTip(this.listSearchResults, tipString);
            }
            catch(System.ArgumentOutOfRangeException ae)
            {
                ae.ToString();
            }
        }
        #endregion


        #region Events-Tray
        private void SkyNotifyIcon_DoubleClick(object sender, System.EventArgs e)
        {
            this.Show();
            this.Activate();
        }
        private void picBtnClose_Click(object sender, System.EventArgs e)
        {			
            this.Hide();	
        }
        private void picBtnControl_Click(object sender, System.EventArgs e)
        {
            controlContextMenu.Show(this.picBtnControl, new Point(1, 19));	
        }
        private void mnu_ctrlQuit_Click(object sender, System.EventArgs e)
        {			
            Exit();
        }
        private void mnu_ctrlHide_Click(object sender, System.EventArgs e)
        {			
            this.Hide();
        }
        private void mnu_ctrlWeb_Click(object sender, System.EventArgs e)
        {			
            sky.LaunchWebsite(usr.GetSkyURL());
        }
        private void mnuBasicHide_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }
        private void mnuBasicShow_Click(object sender, System.EventArgs e)
        {
            this.Show();
        }
        private void mnuBasicQuit_Click(object sender, System.EventArgs e)
        {
            Exit();
        }
        #endregion

        


        #region Events-Interface
        private void rtbDetails_Entered(object sender, System.EventArgs e)
        {
            if(rtbDetails.Text == "Enter message here")
            {
                rtbDetails.Text = "";
            }
        }
        private void skyPicBox_Click(object sender, System.EventArgs e)
        {
            minimize();
        }

        private void picShrinkWeb_Click(object sender, System.EventArgs e)
        {
            minimize();
        }
        private void picShrinkShare_Click(object sender, System.EventArgs e)
        {
            minimize();
        }
        private void picShrinkHelp_Click(object sender, System.EventArgs e)
        {
            minimize();
        }
        private void picShrinkPrefs_Click(object sender, System.EventArgs e)
        {
            minimize();
        }
        private void picShrinkSync_Click(object sender, System.EventArgs e)
        {
            minimize();
        }
        private void picExpand_Click(object sender, System.EventArgs e)
        {
            maximize("sync");
        }

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            switch(toolBar1.Buttons.IndexOf(e.Button))
            {
                case 0:
                    if(isMaximized)
                    {
                        maximize("sync");
                    }
                    else
                    {
                        SyncFull(); 
                    }
                    break;
                case 1:				
                    maximize("share");
                    doShareTab();
                    break;
                case 2:				
                    maximize("prefs");
                    break;
                case 3:
                    WebContextMenu.Show(toolBar1, new Point(138,52));
                    break;
                case 4:				
                    maximize("help");
                    break;
            }
        }
        private void txtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if(e.KeyChar == (char)Keys.Return && this.txtSearch.Text.Trim().Length > 0)
            {
                this.listSearchResults.Items.Clear();
                this.Cursor = Cursors.WaitCursor;
                e.Handled= true;
                results = sky.SearchBookmarks(this.txtSearch.Text.Trim(), true, true);

                // remove path
                foreach(MeldeRixCore.ClientSearchResult r in results)
                {	
                    string thisName = r.Name.Substring(r.Name.LastIndexOf("\\") + 1).Replace(".url", "");
                    if(thisName.Length >= 45)
                    {
                        thisName = thisName.Substring(0, 45) + "...";
                    }
                    listSearchResults.Items.Add(thisName);
                }
                listSearchResults.Visible = true;
                maximize("results");
                this.Cursor = Cursors.Default;
            }
        }
        private void picBtnPoll_Click(object sender, System.EventArgs e)
        {
        }
        private void picBtnClearLog_Click(object sender, System.EventArgs e)
        {
        }
        private void picBtnCleanup_Click(object sender, System.EventArgs e)
        {
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();
        }

        private void listSearchResults_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                sky.LaunchWebsite(((MeldeRixCore.ClientSearchResult)results[listSearchResults.SelectedIndex]).URL);
            }
            catch(System.ArgumentOutOfRangeException ae)
            {
                ae.ToString();
            }
            
        }

        private void picBtnMessages_Click(object sender, System.EventArgs e)
        {
            if(! picBtnMessages.Visible) return;

            MessageWin msgview = new MessageWin(sky);
            msgview.ShowDialog(this);
            MeldeRixCore.MessageBox mb = new MeldeRixCore.MessageBox();
            msgs = mb.GetMessages();
            if(msgs.Count > 0)
            {
                return;
            }
            else
            {
                picBtnMessages.Visible = false;
                this.Refresh();
                FlasherTimer.Stop();
            }
        }

        #region mouse over
        private void miniGUI_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (isMouseDown)
            {
                Point mousePos = MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePos;
            }
        }

        private void miniGUI_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                isMouseDown = false; 
            }
        }
        private void cmbFolder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PrepShareScreen();
            if(cmbFolder.SelectedIndex < 0)
            {
                return;
            }
            if(sharePaths.Contains(cmbFolder.SelectedItem.ToString()))
            {
                rbShared.Checked = true;
                rbShared.Enabled = true;
                rbNotShared.Enabled = true;
                rbNotShared.Checked = false;
                int index = this.sharePaths.IndexOf(this.cmbFolder.Text);
                this.txtShareName.Text = ((MeldeRixCore.SkyShare)shares[index]).GetName();

                this.txtShareName.Enabled = true;
                this.abtnInviteSubscriber.Enabled = true;
                this.abtnDel.Enabled = false;
                this.listSubscribers.Enabled = true;
                SelectedFolderShared = true;
            }
            else
            {
                this.abtnInviteSubscriber.Enabled = false;
                this.abtnDel.Enabled = false;
                rbShared.Checked = false;
                rbShared.Enabled = true;
                rbNotShared.Checked = true;
                rbNotShared.Enabled = true;
                this.txtShareName.Enabled = false;
                this.listSubscribers.Enabled = false;
                SelectedFolderShared = false;
            }
            this.aBtnApplyShare.Enabled = false;
        }
        private void picBtnClose_MouseEnter(object sender, System.EventArgs e)
        {
            picBtnClose.Image = (Image)rm.GetObject("btnExit_on.gif");
        }

        private void picBtnClose_MouseLeave(object sender, System.EventArgs e)
        {
            picBtnClose.Image = (Image)rm.GetObject("btnExit_off.gif");
        }

        private void picBtnControl_MouseEnter(object sender, System.EventArgs e)
        {
            picBtnControl.Image = (Image)rm.GetObject("control_icon_on.gif");
        }
        private void picBtnControl_MouseLeave(object sender, System.EventArgs e)
        {
            picBtnControl.Image = (Image)rm.GetObject("control_icon2.gif");
        }
        private void picExpand_MouseEnter(object sender, System.EventArgs e)
        {
            picExpand.Image = (Image)rm.GetObject("toggle_on.gif");
        }
        private void picExpand_MouseLeave(object sender, System.EventArgs e)
        {
            picExpand.Image = (Image)rm.GetObject("toggle.gif");
        }
        private void picShrinkShare_MouseEnter(object sender, System.EventArgs e)
        {
            picShrinkShare.Image = (Image)rm.GetObject("toggle_on.gif");
        }

        private void picShrinkShare_MouseLeave(object sender, System.EventArgs e)
        {
            picShrinkShare.Image = (Image)rm.GetObject("toggle.gif");
        }
        private void picShrinkHelp_MouseEnter(object sender, System.EventArgs e)
        {
            picShrinkHelp.Image = (Image)rm.GetObject("toggle_on.gif");
        }

        private void picShrinkHelp_MouseLeave(object sender, System.EventArgs e)
        {
            picShrinkHelp.Image = (Image)rm.GetObject("toggle.gif");
        }
        private void picShrinkSync_MouseEnter(object sender, System.EventArgs e)
        {
            picShrinkSync.Image = (Image)rm.GetObject("toggle_on.gif");
        }

        private void picShrinkSync_MouseLeave(object sender, System.EventArgs e)
        {
            picShrinkSync.Image = (Image)rm.GetObject("toggle.gif");
        }
        private void picShrinkWeb_MouseEnter(object sender, System.EventArgs e)
        {
            picShrinkWeb.Image = (Image)rm.GetObject("toggle_on.gif");
        }

        private void picShrinkWeb_MouseLeave(object sender, System.EventArgs e)
        {
            picShrinkWeb.Image = (Image)rm.GetObject("toggle.gif");
        }
        private void picShrinkPrefs_MouseEnter(object sender, System.EventArgs e)
        {
            picShrinkPrefs.Image = (Image)rm.GetObject("toggle_on.gif");
        }

        private void picShrinkPrefs_MouseLeave(object sender, System.EventArgs e)
        {
            picShrinkPrefs.Image = (Image)rm.GetObject("toggle.gif");
        }
        #endregion
        private void mnuQuit_Click(object sender, System.EventArgs e)
        {
            Exit();
        }

        private void mnuHide_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        private void mnuShow_Click(object sender, System.EventArgs e)
        {
            this.Show();
        }

        private void mnuWebsite_Click(object sender, System.EventArgs e)
        {
            sky.LaunchWebsite(usr.GetSkyURL());
        }

        private void mnuPoll_Click(object sender, System.EventArgs e)
        {
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();        
        }

        private void mnuBadURL_Click(object sender, System.EventArgs e)
        {
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();         
        }

        private void mnuFullSync_Click(object sender, System.EventArgs e)
        {
            SyncFull();
        }

        private void mnuSyncLocal_Click(object sender, System.EventArgs e)
        {
            SyncClient();
        }

        private void mnuCheckURLs_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();
            this.Cursor = Cursors.Default;
            
        }

        private void mnuHelp_Click(object sender, System.EventArgs e)
        {
            this.Show();
            maximize("help");
        }

        private void mnuPrefs_Click(object sender, System.EventArgs e)
        {
            this.Show();
            maximize("prefs");
        }

        private void mnuSharing_Click(object sender, System.EventArgs e)
        {
            this.Show();
            maximize("share");
        }

        #endregion

        #region Events-Floating context menu
        private void sync_mnuFullSync_Click(object sender, System.EventArgs e)
        {
            SyncFull();
        }

        private void sync_mnuCheckURLs_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            CheckURL urlcheck = new CheckURL(sky);
            urlcheck.ShowDialog();
            this.Cursor = Cursors.Default;
        }

        private void sync_mnuMoreOptions_Click(object sender, System.EventArgs e)
        {
            maximize("sync");
        }

        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            CheckForNewVersion();
        }

        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            sky.LaunchWebsite(usr.GetSkyURL());
        }

        private void web_mnuFeedback_Click(object sender, System.EventArgs e)
        {
            maximize("web");
            rtbRecipients.Visible = false;
            picBoxRecipient.Visible = false;
            rbBug.Visible = true;
            rbComment.Visible = true;
            rbFeature.Visible = true;
            labIWantTo.Visible = true;
            labTellAFriend.Visible = false;
            labEnterEmails.Visible = false;
        }

        private void web_mnuTellaFriend_Click(object sender, System.EventArgs e)
        {
            maximize("web");
            rtbRecipients.Focus();
            rtbRecipients.Visible = true;
            picBoxRecipient.Visible = true;
            rbBug.Visible = false;
            rbComment.Visible = false;
            rbFeature.Visible = false;
            labIWantTo.Visible = false;
            labTellAFriend.Visible = true;
            labEnterEmails.Visible = true;
        }
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            maximize("sync");
        }
        #endregion

        #region Other

        #region simpletray
        private void  CloseClick(object obj, EventArgs ea)
        {
            tbNotify.Hide();
        }

        private void  ContentClick(object obj, EventArgs ea)
        {
            this.Cursor = Cursors.WaitCursor;
            MessageWin msgview = new MessageWin(sky);
            msgview.ShowDialog(this);
            this.Cursor = Cursors.Default;
        }
        #endregion

        private void MakeTransparent(string img)
        {
            this.Cursor = Cursors.WaitCursor;
            Color c = Color.FromArgb(255,0,255);
            Bitmap bmp = (Bitmap)rm.GetObject(img);//returns the bitmap
            Region r= System.Drawing.Drawing2D.RegionConvert.ConvertFromTransparentBitmap(bmp, c);
            this.Region = r;
            this.BackgroundImage = bmp;
            this.TransparencyKey = Color.FromArgb(255,0,255);
            this.Cursor = Cursors.Default;
        }
        
        private void minimize()
        {
            this.BringToFront();
            MakeTransparent("sky_bg2_sm.bmp");
            this.Height = 101;
            this.Width = 302;
            this.pnlHelpDetails.Visible = false;
            this.pnlPrefDetails.Visible = false;
            this.pnlSearchResults.Visible = false;
            this.pnlShareDetails.Visible = false;
            this.pnlSyncDetails.Visible = false;
            this.pnlWebDetails.Visible = false;
            this.pnlSearch.Visible = true;
            this.picExpand.Visible = true;
            isMaximized = false;
        }
        
        
        private void maximize(string panel)
        {
            if(! isMaximized)
            {
                MakeTransparent("sky_bg2_lrg.bmp");
            }
            this.pnlHelpDetails.Visible = false;
            this.pnlPrefDetails.Visible = false;
            this.pnlSearchResults.Visible = false;
            this.pnlShareDetails.Visible = false;
            this.pnlSyncDetails.Visible = false;
            this.pnlWebDetails.Visible = false;
            this.pnlSearch.Visible = false;
            isMaximized = true;
            switch (panel)
            {
                case "results":
                    this.pnlSearchResults.Visible = true;
                    pnlSearch.Visible = true;
                    picExpand.Visible = false;
                    this.pnlSearchResults.Location = new Point(0,85);
                    break;
                case "sync":
                    this.pnlSyncDetails.Visible = true;
                    this.pnlSyncDetails.Location = new Point(0,75);
                    break;
                case "prefs":
                    this.pnlPrefDetails.Visible = true;
                    this.pnlPrefDetails.Location = new Point(0,75);
                    break;
                case "web":
                    this.pnlWebDetails.Visible = true;
                    this.pnlWebDetails.Location = new Point(0,75);
                    break;
                case "share":
                    this.pnlShareDetails.Visible = true;
                    this.pnlShareDetails.Location = new Point(0,75);
                    break;
                case "help":
                    this.pnlHelpDetails.Visible = true;
                    this.pnlHelpDetails.Location = new Point(0,75);
                    break;
            }
            
            Application.DoEvents();
			this.Refresh();
            this.Height = 436;
            this.Width = 302;
        }

        private void ListAllFolders()
        {
            System.Collections.ArrayList folders = sky.GetCategories();
            
            cmbFolder.Items.Clear();
            foreach(string f in folders)
            {
                if(f.Trim().Length > 0)
                {
                    cmbFolder.Items.Add(f.Substring(1));
                }
            }
            rbNotShared.Enabled = false;
            rbShared.Enabled = false;
        }
        private void Exit()
        {
            MeldeRixCore.Debugger.Write("exiting---------------------------------------------------------------");
            SkyNotifyIcon.Visible = false;
            this.Dispose();
            Application.Exit();
        }

        private void ManualFullSyncStep1()
        {
            ManualSyncing= true;
            PleaseWait(true, "Contacting server, checking messages.");
            MeldeRixCore.Debugger.Write("begin manual poll");
            labSyncMsgStatus.Visible = true;
            labSyncStatus.Visible = false;
            picCheckMessages.Visible = false;
            picCheckSync.Visible = false;
            sky.BeginPoll(new AsyncCallback(EndPoll), null);
        }
        private void ManualFullSyncStep2()
        {
            ManualSyncing= true;
            picCheckMessages.Visible = true;
            labSyncStatus.Visible = true;
            PleaseWait(true, "Contacting server, performing sync...");
            MeldeRixCore.Debugger.Write("begin full sync");
            sky.BeginSyncFull(new AsyncCallback(EndFullSync), null);
        }
        private void ManualFullSyncStep3()
        {

            picCheckSync.Visible = true;
            this.Refresh();
            if(this.isMaximized)
            {
                System.Threading.Thread.Sleep(800);//just to look nice on larger window
            }
            picCheckSync.Visible = false;
            labSyncMsgStatus.Visible = false;
            labSyncStatus.Visible = false;
            picCheckMessages.Visible = false;
            ManualSyncing = false;
        }
            
        private void SyncClient()
        {
            PleaseWait(true, "Contacting server, performing sync...");
            MeldeRixCore.Debugger.Write("begin client sync");
            sky.BeginSyncReplaceLocal(new AsyncCallback(EndClientSync), null);
        }

        private void SyncFull()
        {
            ManualFullSyncStep1();
        }
        private void SyncServer()
        {
            PleaseWait(true, "Contacting server, performing sync...");
            MeldeRixCore.Debugger.Write("begin server sync");
            sky.BeginSyncReplaceServer(new AsyncCallback(EndServerSync), null);
        }

        public bool isClean(string input)
        {
            char[] remove = {'/', ':', '*', '?', '<', '>', '|', '\\'};
            bool retVal = true;
            if(input.IndexOfAny(remove) > -1)
            {
                retVal = false;
            }
            return retVal;
        }

    
        private void doPassivePoll(Object source, System.Timers.ElapsedEventArgs e)
        {
            IsPassivePoll = true;
            doPoll(source, e);
        }

        private void doPoll(Object source, System.Timers.ElapsedEventArgs e)
        {
            if(! FirstSyncOK)
            {
                MeldeRixCore.Debugger.Write("Delaying poll till a successful Sync ");
                return;
            }
            if(! MeldeRixCore.Win32ClientUtil.IsConnected())
            {
                MeldeRixCore.Debugger.Write("no internet connection detected");
                return;
            }
            MeldeRixCore.Debugger.Write("begin poll");
            sky.BeginPoll(new AsyncCallback(EndPoll), null);
        }

        private void CheckShowMessages(Object source, System.Timers.ElapsedEventArgs e)
        {
            MeldeRixCore.MessageBox mb = new MeldeRixCore.MessageBox();
            msgs = mb.GetMessages();
            for(int i= 0; i < msgs.Count; i++)
            {
                if(((MeldeRixCore.SkyMessage)msgs[i]).Type.Trim().Equals("401"))
                {
                    mb.DeleteMessage(((MeldeRixCore.SkyMessage)msgs[i]).ID);
                    msgs = mb.GetMessages();
                    i--;
                    CheckForNewVersion();
                }
            }
            int msgCount = msgs.Count;
            MeldeRixCore.Debugger.Write("retreived " + msgCount + " message(s) from registry");
            if(msgCount > 0)
            {
                tbNotify.Show("Obvotor", "You have " + msgCount + " new messages.  Click here to view", 500, 4000, 300);
            }
        }

        private void doShareTab()
        {
            ListAllFolders();
            this.Refresh();
            InitializeLocalShareData();
        }
        
        private void InitializeLocalShareData()
        {
            shares = new System.Collections.ArrayList();
            sharePaths = new System.Collections.ArrayList();
            PleaseWait(true, "Contacting server, retrieving share data...");
            MeldeRixCore.Debugger.Write("begin get share data");
            sky.BeginGetSharingInfo(new AsyncCallback(EndGetSharingInfo), null);
        }

        #endregion

        private void cmbFolder_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Brush myBrush = Brushes.Black;
            if (e.Index == -1)
            {
                return;
            }
            myBrush = Brushes.Black;
            if(sharePaths.Contains(((ComboBox)sender).Items[e.Index].ToString()))
            {
                myBrush = Brushes.Blue;
            }
            e.Graphics.DrawString(((ComboBox)sender).Items[e.Index].ToString(),
                e.Font,myBrush, e.Bounds, StringFormat.GenericDefault);
            e.DrawFocusRectangle();
        }

        private void PrepShareScreen()
        {
            this.txtShareName.Text = "";
            this.listSubscribers.Items.Clear();
            this.listSubscribers.Items.Clear();
            SelectedFolderShared = false;
            if(this.sharePaths.Contains(this.cmbFolder.Text))
            {
                int index = this.sharePaths.IndexOf(this.cmbFolder.Text);
                share_idx = index;
                SelectedFolderShared = true;
                this.txtShareName.Text = ((MeldeRixCore.SkyShare)shares[index]).GetName();
                this.listSubscribers.Items.Clear();
                ArrayList share_subs = ((MeldeRixCore.SkyShare)shares[index]).GetSubscribers();
                foreach(string sub in share_subs)
                {
                    if(sub != sky.User.GetShareFolder() )
                    {
                        this.listSubscribers.Items.Add(sub);
                    }
                }
                this.abtnInviteSubscriber.Enabled = true;
                this.abtnDel.Enabled = true;
                this.listSubscribers.Enabled = true;
            }
        }

        private void doShareGUI(bool isShared)
        {
        }

        private void PleaseWait(bool On, string Message)
        {
            if(StartingUp)
            {
                return;
            }
            if(On)
            {
                this.pnlPleaseWait.Visible = true;
                this.labPleaseWait.Text = Message;
                this.pnlPleaseWait.Location = new Point(2,2);
                this.pnlPleaseWait.BringToFront();
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this.pnlPleaseWait.Visible = false;
                this.Cursor = Cursors.Default;
            }
            this.Refresh();
        }

        public void CheckForNewVersion()
        {
            PleaseWait(true, "Checking for new version...");
            MeldeRixCore.Debugger.Write("begin version check");
            sky.BeginVersionCheck(new AsyncCallback(EndCheckNewVersion), null);
        }
        
        private void StartupStep0()
        {
            StartingUp = true;
            StartupLoginFail = false;
            VersionCheckOK = false;
            labStartup.Text = "Checking for required updates..";
            CheckForNewVersion();
        }
        
        private void StartupStep1()
        {
            StartingUp = true;
            StartupLoginFail = false;
            labStartup.Text = "Checking for changes..";
            if(init_sync_type == "full")
            {
                MeldeRixCore.Debugger.Write("begin startup full sync");
                sky.BeginPoll(new AsyncCallback(EndPoll), null);
            }
            else
            {
                StartupStep2();
            }
        }

        private void StartupStep2()
        {
            if(StartupLoginFail)
            {
                StartupStep3();
                return;
            }
            labStartup.Text = "Performing " + init_sync_type + " sync...";
            if(init_sync_type == "full")
            {
                MeldeRixCore.Debugger.Write("begin startup full sync");
                sky.BeginSyncFull(new AsyncCallback(EndFullSync), null);
            }
            else if(init_sync_type == "server")
            {
                MeldeRixCore.Debugger.Write("begin startup server sync");
                sky.BeginSyncReplaceServer(new AsyncCallback(EndServerSync),null);
            }
            else if(init_sync_type == "client")
            {
                MeldeRixCore.Debugger.Write("begin startup client sync");
                sky.BeginSyncReplaceLocal(new AsyncCallback(EndClientSync),null);
            }
            labStartup.Text = "Performing " + init_sync_type + " sync...";
        }

        private void StartupStep3()
        {
            StartingUp = true;
            labStartup.Text = "Checking for subscriptions...";
            this.labUsername.ForeColor = Color.Navy;
            this.labUsername.Text = usr.GetUser();
            this.updnPoll.Text = usr.GetSyncInterval();
            if(usr.GetIsBroadBand())
            {
                rbBroadband.Checked = true;
                
            }
            else
            {
                rbDialup.Checked = true;
                
            }
            if(usr.GetLaunchWithWindows())
            {
                chkStartup.Checked = true;
            }
            else
            {
                chkStartup.Checked = false;
            }
            if(usr.GetCheckNewVersion())
            {
                chkNewVersion.Checked = true;
            }
            else
            {
                chkNewVersion.Checked = false;
            }
            this.rtbAbout.Text = util.AboutText(sky.CoreVersion());
            int interval = System.Convert.ToInt32(usr.GetSyncInterval() )*60*1000;
            t = new System.Timers.Timer(interval);
		    t.Elapsed += new System.Timers.ElapsedEventHandler(doPassivePoll);
			t.AutoReset = true;
			t.Start();
            
            FlasherTimer = new System.Timers.Timer(800);
            FlasherTimer.Elapsed += new System.Timers.ElapsedEventHandler(FlasherHandler);
            FlasherTimer.Enabled = false;
            this.FlasherTimer.AutoReset = true;
            //could happen that the test window shows up before the sync is complete - so just delay it some
            popup = new System.Timers.Timer(500);
            popup.Elapsed += new System.Timers.ElapsedEventHandler(CheckShowMessages);
            popup.AutoReset = false;
            if(StartupLoginFail)
            {
                StartupStep4();
                return;
            }
            
            MeldeRixCore.Debugger.Write("begin get subscription info - structure");
            sky.BeginGetSubscriptionInfo(new AsyncCallback(EndGetSubscriptionInfo), null);
        }

        private void FlasherHandler(Object source, System.Timers.ElapsedEventArgs e)
        {
                FlasherDelegate d = new FlasherDelegate(FlasherInvoker);
              	this.Invoke(d, new object[]{});
        }
        public delegate void FlasherDelegate();
        public delegate void ServerResponseClientDelegate(MeldeRixCore.ServerResponse Response);
        public void FlasherInvoker()
        {
        if(FlashShorter)
        {
            this.FlasherTimer.Interval = 100;
            this.picBtnMessages.Visible = false;

        }
        else
        {
            this.FlasherTimer.Interval = 700;
            this.picBtnMessages.Visible = true;
        }
        FlashShorter = ! FlashShorter;
        }


        private void StartupStep4()
        {
            StartingUp = true;
             DoStartUpSequence = false;
            if(this.pnlStartup.Visible)
            {
                this.pnlStartup.Visible = false;
                this.Refresh();
            }
            StartingUp = false;
            PleaseWait(false, "");
            MeldeRixCore.MessageBox mb = new MeldeRixCore.MessageBox();
            msgs = mb.GetMessages();
            if(msgs.Count > 0)
            {
                FlasherTimer.Start();
            }
            popup.Start();
        }

 #region press link
        private void linkHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            sky.LaunchWebsite("http://www.vendor.example/help/");
        }

        private void linkWeb_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            sky.LaunchWebsite("http://www.vendor.example/");
        }

#endregion

        #region static stuff
        [STAThread]
	    static void Main()
        {
            bool passedLogin = true;
            using( SpecialServices.SingleProgramInstance spi = new SpecialServices.SingleProgramInstance("skynet2005") )
            {
                if( spi.IsSingleInstance == false )
                {
						// raise the original window
						spi.RaiseOtherProcess();
						return;
				}


            try
            {
                usr = new MeldeRixCore.UserInfo();
                passedLogin = usr.Populate();
                if(! passedLogin)
                {
                    MeldeRixCore.Debugger.Write("Executing first run....");
                    Login loginView = new Login(usr);
                    loginView.ShowDialog();
                    if(! ContinueLoading)
                    {
                        return;
                    }
                    FirstSync firstSyncView = new FirstSync();
                    firstSyncView.ShowDialog();
                    if(! ContinueLoading)
                    {
                        return;
                    }
                    FirstPrefs firstPrefsView = new FirstPrefs(usr);
                    firstPrefsView.ShowDialog();
                    if(! ContinueLoading)
                    {
                        return;
                    }
                    MeldeRixCore.Debugger.Write("First run successful");
                }
            }
            catch(Exception unexpected_error)
            {
                System.Windows.Forms.MessageBox.Show("Unexpected Obvotor Error. Exiting Application.\n\r\n\r" + unexpected_error.Message.ToString() + unexpected_error.StackTrace.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
                return;
            }

            miniGUI a=new miniGUI(InitialSyncType);
            a.Init();

            // add the event handler for handling UI thread exceptions to the event
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(GlobalExceptionHandler);
            
            Application.Run(a);
            }
        }
        public static void GlobalExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            System.Exception es = e.Exception;
            System.Windows.Forms.MessageBox.Show("Unexpected Obvotor Error. Exiting Application.\n\r\n\r" + es.Message.ToString() + es.StackTrace.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Exit();
        }



        private static void RunUpdater()
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
		
            try
            {
                proc.StartInfo.FileName = Application.StartupPath + "\\ObvotorUpdater.exe";
                System.Diagnostics.Process currenProc = System.Diagnostics.Process.GetCurrentProcess();
                proc.StartInfo.Arguments = currenProc.Id.ToString();
                proc.Start();
                Application.Exit();
            }
            catch(System.Exception e)
            {
                e.ToString();
                System.Windows.Forms.MessageBox.Show("Error loading update program");
            }
        }
        private static void PostInstall()
        {
            string pathtofile = Application.StartupPath;
            try
            {
                if(System.IO.File.Exists(pathtofile + "\\ObvotorUpdater.ex_"))
                {
                    if(System.IO.File.Exists(pathtofile + "\\ObvotorUpdater.exe"))
                    {
                        System.IO.File.Delete(pathtofile + "\\ObvotorUpdater.exe");
                    }

                    System.IO.File.Move(pathtofile + "\\ObvotorUpdater.ex_", pathtofile + "\\ObvotorUpdater.exe");

                }
            }
            catch(Exception ie)
            {
               ie.ToString();
            }
        }
        #endregion


        #region delegates and events

        private void EndFullSync(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSyncFull(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteFullSyncSequence), new object[] { Response } );
        }
        public void CompleteFullSyncSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end full sync complete");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                FirstSyncOK = true;
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.FULLSYNC);
            }

            if(StartingUp)
            {
                StartupStep3();
            }
            if(ManualSyncing)
            {
                ManualFullSyncStep3();
            }
        }

        private void EndServerSync(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSyncReplaceServer(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteServerSyncSequence), new object[] { Response } );
        }
        public void CompleteServerSyncSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end server sync");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                FirstSyncOK = true;
                PleaseWait(true, "Contacting server, getting server data...");
                MeldeRixCore.Debugger.Write("begin poll");
                if(! StartingUp)
                {
                    sky.BeginPoll(new AsyncCallback(EndPoll), null);
                }
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.SERVERSYNC);
            }
            if(StartingUp)
            {
                StartupStep3();
            }
            
        }

        private void EndClientSync(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSyncReplaceLocal(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteClientSyncSequence), new object[] { Response } );
        }
        public void CompleteClientSyncSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end server sync");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                FirstSyncOK = true;
                PleaseWait(true, "Contacting server, getting server data...");
                MeldeRixCore.Debugger.Write("begin poll");
                if(! StartingUp)
                {
                    sky.BeginPoll(new AsyncCallback(EndPoll), null);
                }
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.CLIENTSYNC);
            }
            if(StartingUp)
            {
                StartupStep3();
            }
            
        }

        private void EndPoll(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndPoll(ar);
            this.Invoke(new ServerResponseClientDelegate(CompletePollSequence), new object[] { Response } );
        }
        public void CompletePollSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end poll");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                int msgCount = int.Parse(sr.GetCustom1());
                if(msgCount > 0 && ! StartingUp)
                {
                    //check for update messages
                    MeldeRixCore.MessageBox mb = new MeldeRixCore.MessageBox();
                    msgs = mb.GetMessages();
                    for(int i= 0; i < msgs.Count; i++)
                    {
                        if(((MeldeRixCore.SkyMessage)msgs[i]).Type.Trim().Equals("401"))
                        {
                            mb.DeleteMessage(((MeldeRixCore.SkyMessage)msgs[i]).ID);
                            msgs = mb.GetMessages();
                            i--;
                            IgnoreNoUpdates = true;
                            CheckForNewVersion();
                        }
                    }
                    msgCount--;
                    //just in case there's one extra
                    if(msgCount > 0)
                    {
                        FlasherTimer.Start();
                        tbNotify.Show("Obvotor", "You have " + msgCount + " new messages.  Click here to view", 500, 4000, 300);
                    }
                }
                IsPassivePoll = false;
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.POLL);
                IsPassivePoll = false;
            }
            if(StartingUp)
            {
                StartupStep2();
            }
            if(ManualSyncing)
            {
                ManualFullSyncStep2();
            }
        }

        #region ChangePassword - End Async
        private void EndChangePassword(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndChangePassword(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteChangePasswordSequence), new object[] { Response } );
        }
        private void CompleteChangePasswordSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end change password");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                string newPwd = sky.User.GetUser() + PopupCustom2.Trim();
                newPwd = sky.User.GetMd5Sum(newPwd);
                sky.User.SetPassword(newPwd);
                sky.User.Save();
                System.Windows.Forms.MessageBox.Show("Password Successfully Changed", "Obvotor: Password  Changed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.CHANGEPASSWORD);
            }
        }
        #endregion
        private enum ErrorSender
        {
            FULLSYNC,
            SERVERSYNC,
            CLIENTSYNC,
            POLL,
            SHARINGINFO,
            CREATESHARE,
            REMOVESHARE,
            RENAMESHARE,
            REMOVESUBSCRIBER,
            SUBSCRIPTIONINFO,
            FEEDBACK,
            NEWVERSION,
            INVITE,
            SHAREINVITE,
            CHANGEPASSWORD,
            ERRORLOGIN
        }
        #region GetSharingInfo - End Async
        private void EndGetSharingInfo(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndGetSharingInfo(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteGetSharingInfoSequence), new object[] { Response } );
        }
        public void CompleteGetSharingInfoSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end get sharing info");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                string shareResult = sr.GetMessage();
                shares = sky.ProcessShareInfo(shareResult);

                //build the list of paths too - it will make lookups faster
                foreach(MeldeRixCore.SkyShare s in shares)
                {
                    sharePaths.Add(s.GetPath());
                }
                PrepShareScreen();
                cmbFolder_SelectedIndexChanged(null,null);
                this.Refresh();
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.SHARINGINFO);
            }
        }
        #endregion
        #region CrateShare - End Async
        private void EndCreateShare(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndCreateShare(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteCreateShareSequence), new object[] { Response } );
        }
        public void CompleteCreateShareSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end create share");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                InitializeLocalShareData();
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.CREATESHARE);
            }
        }
        #endregion

        #region removeShare - End Async
        private void EndRemoveShare(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndDeleteShare(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteRemoveShareSequence), new object[] { Response } );
        }
        public void CompleteRemoveShareSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end delete share");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                InitializeLocalShareData();
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.REMOVESHARE);
            }
        }
        #endregion

        #region renameShare - End Async
        private void EndRenameShare(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndRenameShare(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteRenameShareSequence), new object[] { Response } );
        }
        public void CompleteRenameShareSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end rename share");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                InitializeLocalShareData();
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.RENAMESHARE);
            }
        }
        #endregion

        #region SendShareInvite - End Async
        private void EndSendShareInvite(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSendShareInvite(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteSendShareInviteSequence), new object[] { Response } );
        }
        public void CompleteSendShareInviteSequence(MeldeRixCore.ServerResponse sr)
        {
            if(! sr.GetIsError())
            {
                if(sr.GetMessage().StartsWith("NOTFOUND:"))
                {
                    string missingUsers = sr.GetMessage().Substring(10);
                    MessageBox.Show("The invitee(s) [" + missingUsers + "] are not Obvotor users. Please check and try again");
                }
                else
                {
                    MessageBox.Show("The invitee(s) have been notified.\nYou will receive a message when they respond");
                }
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.SHAREINVITE);
            }
        }
        #endregion

        #region removeshareSubscriber - end Async
        private void EndRemoveSubscriber(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndRemoveShareSubscriber(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteRemoveSubscriberSequence), new object[] { Response } );
        }
        public void CompleteRemoveSubscriberSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end remove subscriber");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                InitializeLocalShareData();
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.REMOVESUBSCRIBER);
            }
        }
        #endregion
        #region GetSubscriptionInfo - End Async
        private void EndGetSubscriptionInfo(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndGetSubscriptionInfo(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteGetSubscriptionInfoSequence), new object[] { Response } );
        }
        public void CompleteGetSubscriptionInfoSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end get subscription info");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                sky.ApplySubscriptons(sr.GetMessage());
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.SUBSCRIPTIONINFO);
            }
            if(StartingUp)
            {
                StartupStep4();
            }
                                  
        }
        #endregion

        #region SendFeedback - End Async
        private void EndSendFeedback(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSendFeedback(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteSendFeedbackSequence), new object[] { Response } );
        }
        public void CompleteSendFeedbackSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end send feedback");
            this.abtnSend.Enabled = true;
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                MessageBox.Show(this, "Feedback Sent.  Thank you for participating");
                this.rtbDetails.Text = "Enter message here";
                this.rtbRecipients.Text = "";
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.FEEDBACK);
            }
        }
        #endregion

        #region SendObvotorInvite - End Async
        private void EndSendObvotorInvite(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndSendObvotorInvite(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteSendObvotorInviteSequence), new object[] { Response } );
        }
        public void CompleteSendObvotorInviteSequence(MeldeRixCore.ServerResponse sr)
        {
            MeldeRixCore.Debugger.Write("end send invite");
            this.abtnSend.Enabled = true;
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                MessageBox.Show(this, "Invite Sent.  Thank you for sharing Obvotor");
                this.rtbDetails.Text = "Enter message here";
                this.rtbRecipients.Text = "";
            }
            else
            {
                AsyncErrorHandler(sr, ErrorSender.INVITE);
            }
        }
        #endregion

        #region ErrorLogin - End Async
        private void EndErrorLogin(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.User.EndAuthenticate(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteErrorLoginSequence), new object[] { Response } );
        }
        private void CompleteErrorLoginSequence(MeldeRixCore.ServerResponse sr)
        {
            if(! sr.GetIsError())
            {
                AltLoginSuccess = true;
                sky.User.SetUser(PopupCustom1);
                sky.User.SetPassword(PopupCustom2);
                sky.User.Save();
            }
            else
            {
                if(StartingUp)
                {
                    StartupLoginFail = true;
                }
                AsyncErrorHandler(sr, ErrorSender.ERRORLOGIN);
            }
        }
        #endregion


        #region VersionCheck - End Async
        private void EndCheckNewVersion(IAsyncResult ar)
        {
            MeldeRixCore.ServerResponse Response = sky.EndVersionCheck(ar);
            this.Invoke(new ServerResponseClientDelegate(CompleteCheckNewVersionSequence), new object[] { Response } );
        }
        public void CompleteCheckNewVersionSequence(MeldeRixCore.ServerResponse sr)
        {
            
            MeldeRixCore.Debugger.Write("end check new version");
            PleaseWait(false,"");
            if(! sr.GetIsError())
            {
                VersionCheckOK = true;
                MeldeRixCore.Debugger.Write("No error on version check");
                MeldeRixCore.Debugger.Write("Message= " + sr.Message);
                switch (sr.Message.ToLower())
                {
                    case "mandatory":
                        DialogResult DialogResult = MessageBox.Show(this, "Your copy of Obvotor must be updated to continue.  Click OK to update or Cancel to exit.", "New client needed!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if(DialogResult == DialogResult.Cancel)
                        {
                            Application.Exit();
                            return;
                        }
                        RunUpdater();
                        break;
                    case "optional":
                        //don't prompt if on the insatllation  sequence
                        if(! sky.User.GetCheckNewVersion() && StartingUp)
                        {
                            break;
                        }
                        DialogResult = MessageBox.Show(this, "A new version of Obvotor is available.  Would you like to update now?", "New Version Available!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if(DialogResult == DialogResult.Yes)
                        {
                            RunUpdater();
                            Application.Exit();
                        }
                        break;
                    case "ok":
                        if (StartingUp || IgnoreNoUpdates)
                        {
                            IgnoreNoUpdates = false;
                        }
                        else
                        {
                            MessageBox.Show(this, "No updates available.");
                        }
                        break;
                }
                                       
                if(DoStartUpSequence)
                {
                    StartupStep1();
                }
            }
            else
            {
                VersionCheckOK = false;
                AsyncErrorHandler(sr, ErrorSender.NEWVERSION);
            }
        }
        #endregion

        #endregion

        #region helper functions
        private void AsyncErrorHandler(MeldeRixCore.ServerResponse Response, ErrorSender Sender)
        {
            switch(Response.ErrorCode)
            {
                case 101:
                case 102:
                    if(Sender == ErrorSender.CHANGEPASSWORD)
                    {
                        MessageBox.Show(this, "Incorrect current password entered. Please try again.", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ErrLogin newLogin = new ErrLogin(sky.User);
                        AltLoginSuccess = false;
                        newLogin.ShowDialog(this);
                        newLogin.Dispose();
                        if(PopupCancel && StartingUp)
                        {
                            //this isone of those corner cases - the user
                            //chnaged her pwd from another machine, is using
                            //the correct pwd to check version, but the old
                            //pwd to login.  This got missed early on.
                            //as soon as the user cancels, startup should
                            //fail.  the rest is treated like a normal login fail
                            StartupLoginFail = true;
                            MessageBox.Show(this, "Startup login fail. This client will load but will not be able to sync with the server till this is corrected..", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        //after a succesful login - check for shares again
                        if(Sender == ErrorSender.SHARINGINFO && isMaximized && pnlShareDetails.Visible)
                        {
                            doShareTab();

                        }
                    }
                    break;
                case 103:
                    sky.User.ClearRegistry();
                    MessageBox.Show(this, "Unregistered Client. \n\rPlease restart the Obvotor Client..", "Unexpected  Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    break;
                case 201:
                    MessageBox.Show(this, "Obvotor out of sync. \n\rPlease perform a full sync or restart the Obvotor Client.", "Unexpected Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 301:
                    MessageBox.Show(this, "No such Obvotor Share found. \n\rThe share owner may have deleted the share.", "Unexpected Sharing Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 401:
                    MessageBox.Show(this, "Password length too short. Must be at least 5 characters.", "Too Short", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 700:
                    //if not a successful sync, a poll is premature and will cause a deadlock
                    //or other errors
                    if((! FirstSyncOK && Sender == ErrorSender.SUBSCRIPTIONINFO || ! VersionCheckOK && Sender == ErrorSender.POLL))
                    {
                        break;
                    }
                    if(IsPassivePoll)
                    {
                        IsPassivePoll = false;
                        break;
                    }
                    MessageBox.Show(this, "The Obvotor server is not responding. Please try again later.", "Server Timeout", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 701:
                    MessageBox.Show(this, "The Obvotor server is experiencing high traffice. Please try again later.", "Server Busy", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 666:
                    MessageBox.Show(this, "An unknown error has occurred.\n\r" + Response.Message, "Server ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
            if(this.pnlStartup.Visible)
            {
                this.pnlStartup.Visible = false;
                this.Refresh();
            }
        }
        #endregion

        private void rbShared_CheckedChanged(object sender, System.EventArgs e)
        {
            if(rbShared.Checked )
            {
                if(sharePaths.Contains(cmbFolder.SelectedItem.ToString()))
                {
                    this.aBtnApplyShare.Enabled = false;
                    this.abtnInviteSubscriber.Enabled = true;
                    this.abtnDel.Enabled = true;
                    this.listSubscribers.Enabled = true;
                    int index = this.sharePaths.IndexOf(this.cmbFolder.Text);
                    this.txtShareName.Text = ((MeldeRixCore.SkyShare)shares[index]).GetName();
                }
                else
                {
                    string loc = cmbFolder.SelectedItem.ToString();
                    if(loc.LastIndexOf("\\") >= 0)
                    {
                        loc= loc.Substring(loc.LastIndexOf("\\") + 1);
                    }
                    this.txtShareName.Text = sky.User.GetUser() + "'s " + loc;
                }
                this.txtShareName.Enabled = true;
            }
            else
            {
                if(sharePaths.Contains(this.cmbFolder.SelectedItem.ToString()))
                {
                    this.txtShareName.Text = "Click Save to confirm";
                    this.aBtnApplyShare.Enabled = true;
                    this.abtnInviteSubscriber.Enabled = false;
                    this.abtnDel.Enabled = false;
                    this.listSubscribers.Enabled = false;
                }
                else
                {
                    this.txtShareName.Text = "";
                }
                this.txtShareName.Enabled = false;
            }
        }

        private void rbNotShared_CheckedChanged(object sender, System.EventArgs e)
        {
            if(rbNotShared.Checked )
            {
                doShareGUI(false);
            }
            else
            {
                doShareGUI(true);
            }
        }

        private void listSubscribers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(this.listSubscribers.SelectedIndex >= 0)
            {
                this.abtnDel.Enabled = true;
            }
            else
            {
                this.abtnDel.Enabled = false;
            }
        }

        private void txtShareName_TextChanged(object sender, System.EventArgs e)
        {
            if(this.txtShareName.Text.Length > 0 & rbShared.Checked)
            {
                if( ! aBtnApplyShare.Enabled)
                {
                    aBtnApplyShare.Enabled = true;
                }
            }
            else
            {
                this.aBtnApplyShare.Enabled = false;
            }
        }

        private void aBtnApplyShare_Click(object sender, System.EventArgs e)
        {
            string tmp_Path = cmbFolder.Text.Replace("\\", "|");
            
            if(this.cmbFolder.Text == "")
            {
                MessageBox.Show(this, "Please choose a folder", "Obvotor: Choose Folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
            if(this.txtShareName.Text.Trim().Equals(""))
            {
                MessageBox.Show(this, "Please enter a share name", "Obvotor: Share Name Missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if(! isClean(this.txtShareName.Text.Trim()))
            {
                MessageBox.Show(this, "You have entered an illegal character.  Please try again", "Obvotor: Illegal Character", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            //create the share
            if(! SelectedFolderShared)
            {
                PleaseWait(true, "Contacting server, creating share...");
                MeldeRixCore.Debugger.Write("begin create share");
                sky.BeginCreateShare(tmp_Path,this.txtShareName.Text.Trim(),false, true , new AsyncCallback(this.EndCreateShare), null);
            }
            //update the share name
            else
            {
                if(rbNotShared.Checked)
                {
                    DialogResult DialogResult = MessageBox.Show(this, "Are you sure you no longer what to share this folder??", "Confirm Share Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if(DialogResult == DialogResult.Yes)
                    {
                        PleaseWait(true, "Contacting server, deleting share...");
                        MeldeRixCore.Debugger.Write("begin delete share");
                        sky.BeginDeleteShare(((MeldeRixCore.SkyShare)shares[share_idx]).GetID(), new AsyncCallback(EndRemoveShare), null);
                    }
                }
                else
                {
                    if(txtShareName.Text.Trim() != ((MeldeRixCore.SkyShare)shares[share_idx]).GetName())
                    {
                        DialogResult DialogResult = MessageBox.Show(this, "Are you sure you want to rename this share?", "Confirm Advanced Sync Type", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if(DialogResult == DialogResult.Yes)
                        {
                            PleaseWait(true, "Contacting server, renaming share...");
                            MeldeRixCore.Debugger.Write("begin rename share");
                            sky.BeginRenameShare(((MeldeRixCore.SkyShare)shares[share_idx]).GetID(), txtShareName.Text.Trim(), new AsyncCallback(EndRenameShare), null);
                        }
                    }
                    else
                    {
                        this.aBtnApplyShare.Enabled = false;
                    }
                }
            }
        }
        private void SaveShare()
        {
        }
        private void RenameShare()
        {
        }
        private void btnSyncServer_Click(object sender, System.EventArgs e)
        {

            DialogResult DialogResult = MessageBox.Show(this, "Are you sure you want to replace the bookmarks on the server?", "Confirm Advanced Sync Type", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(DialogResult == DialogResult.Yes)
            {
                SyncServer();
            }
        }

        private void btnSyncClient_Click(object sender, System.EventArgs e)
        {
            DialogResult DialogResult = MessageBox.Show(this, "Are you sure you want to replace your local bookmarks?", "Confirm Advanced Sync Type", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(DialogResult == DialogResult.Yes)
            {
                SyncClient();
            }
        }
    }
}
