using System;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeRix
{
	/// <summary>
	/// The client's push button. When SizeToLabel is true it sizes itself to its text; the forms
	/// set it false and keep the size they give it.
	/// </summary>
	public class AquaButton : System.Windows.Forms.Button
	{
		private bool sizeToLabel = true;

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
			if (sizeToLabel)
				this.Size = TextRenderer.MeasureText(this.Text, this.Font) + new Size(20, 10);
		}
	}
}
