using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MeldeRix
{
	/// <summary>
	/// The client's push button, drawn as a light-blue pill with its text. When SizeToLabel is
	/// true it sizes itself to its text; the forms set it false and keep the size they give it.
	/// </summary>
	public class AquaButton : System.Windows.Forms.Button
	{
		private bool sizeToLabel = true;

		public AquaButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			e.Graphics.Clear(Parent == null || Parent.BackColor == Color.Transparent ? Color.White : Parent.BackColor);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (LinearGradientBrush fill = new LinearGradientBrush(r, Color.White, Enabled ? Color.LightSkyBlue : Color.Gainsboro, LinearGradientMode.Vertical))
			using (Pen border = new Pen(Enabled ? Color.SteelBlue : Color.Silver))
			{
				e.Graphics.FillRectangle(fill, r);
				e.Graphics.DrawRectangle(border, r);
			}
			TextRenderer.DrawText(e.Graphics, Text, Font, r, Enabled ? Color.Black : Color.Gray,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		public bool SizeToLabel
		{
			get { return sizeToLabel; }
			set
			{
				sizeToLabel = value;
				FitToLabel();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			FitToLabel();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			FitToLabel();
		}

		private void FitToLabel()
		{
			if (sizeToLabel && this.Text.Length > 0)
				this.Size = TextRenderer.MeasureText(this.Text, this.Font) + new Size(20, 10);
		}
	}
}
