// STAND-IN: the outside "TaskbarNotifier" control the client uses cannot be had here. This is a
// small notice window of its own, with only the members the client calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomUIControls
{
	/// <summary>
	/// A small notice near the lower right of the screen that appears, stays and goes away over
	/// the times given to Show. Show may be called from any thread.
	/// </summary>
	public class TaskbarNotifier : Form
	{
		public event EventHandler CloseClick;
		public event EventHandler ContentClick;

		private Label titleLabel = new Label();
		private Label contentLabel = new Label();
		private Label closeLabel = new Label();
		private Timer timer = new Timer();
		private DateTime shown;
		private int timeToShow, timeToStay, timeToHide;

		private delegate void ShowHandler(string title, string content, int timeToShow, int timeToStay, int timeToHide);

		public TaskbarNotifier()
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			BackColor = Color.AliceBlue;
			ClientSize = new Size(220, 80);
			titleLabel.SetBounds(8, 6, 180, 18);
			titleLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			closeLabel.SetBounds(196, 4, 18, 18);
			closeLabel.Text = "x";
			closeLabel.Cursor = Cursors.Hand;
			closeLabel.Click += delegate(object sender, EventArgs e) { if (CloseClick != null) CloseClick(this, e); };
			contentLabel.SetBounds(8, 28, 204, 46);
			contentLabel.Cursor = Cursors.Hand;
			contentLabel.ForeColor = Color.Navy;
			contentLabel.Click += delegate(object sender, EventArgs e) { if (ContentClick != null) ContentClick(this, e); };
			Controls.Add(titleLabel);
			Controls.Add(closeLabel);
			Controls.Add(contentLabel);
			timer.Interval = 50;
			timer.Tick += new EventHandler(Step);
			CreateHandle();
		}

		public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ShowHandler(Show), new object[] { title, content, timeToShow, timeToStay, timeToHide });
				return;
			}
			titleLabel.Text = title;
			contentLabel.Text = content;
			this.timeToShow = timeToShow;
			this.timeToStay = timeToStay;
			this.timeToHide = timeToHide;
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
			Opacity = 0;
			shown = DateTime.Now;
			base.Show();
			timer.Start();
		}

		public new void Hide()
		{
			timer.Stop();
			base.Hide();
		}

		/// <summary>Fades in over timeToShow, stays timeToStay, fades out over timeToHide.</summary>
		private void Step(object sender, EventArgs e)
		{
			double ms = (DateTime.Now - shown).TotalMilliseconds;
			if (ms < timeToShow)
				Opacity = ms / timeToShow;
			else if (ms < timeToShow + timeToStay)
				Opacity = 1;
			else if (ms < timeToShow + timeToStay + timeToHide)
				Opacity = 1 - (ms - timeToShow - timeToStay) / timeToHide;
			else
				Hide();
		}
	}
}
