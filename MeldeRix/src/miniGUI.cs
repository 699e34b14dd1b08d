/*
 * Builds the window's core objects in order. The engine is initialised before the utility that
 * takes its User, and the notifier gets its click handlers before the handle is forced and the
 * window minimised.
 */
namespace MeldeRix
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class miniGUI
    {
        public miniGUI(string InitialSyncType)
        {
            InitializeComponent();
            init_sync_type = InitialSyncType;
            rm = new System.Resources.ResourceManager("MeldeRix.SkyResources2", System.Reflection.Assembly.GetExecutingAssembly());
            sky = new MeldeRixCore.MeldeRix();
            sky.Init();
            util = new MeldeRixCore.Win32ClientUtil(sky.User);
            tbNotify = new CustomUIControls.TaskbarNotifier();
            tbNotify.CloseClick += new EventHandler(CloseClick);
            tbNotify.ContentClick += new EventHandler(ContentClick);
            // the start-up sequence answers through Invoke before Application.Run shows the window
            CreateHandle();
            minimize();
        }

        private void miniGUI_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                // The press point is stored negated, so a press at (10, 5) gives (-10, -5).
                // isMouseDown records that the left button went down on the form.
                mouseOffset = new Point(-e.X, -e.Y);
                isMouseDown = true;
            }
        }
    }
}
