// STAND-IN: the outside "RegionConvert" helper the client uses cannot be had here; this is a
// small one of its own, with only the member the client calls.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace System.Drawing.Drawing2D
{
	public class RegionConvert
	{
		/// <summary>The region of the bitmap's pixels that are not of the transparent colour.</summary>
		public static Region ConvertFromTransparentBitmap(Bitmap bitmap, Color transparent)
		{
			Region region = new Region();
			region.MakeEmpty();
			int key = transparent.ToArgb();
			for (int y = 0; y < bitmap.Height; y++)
			{
				int x = 0;
				while (x < bitmap.Width)
				{
					while (x < bitmap.Width && bitmap.GetPixel(x, y).ToArgb() == key)
						x++;
					int start = x;
					while (x < bitmap.Width && bitmap.GetPixel(x, y).ToArgb() != key)
						x++;
					if (x > start)
						region.Union(new Rectangle(start, y, x - start, 1));
				}
			}
			return region;
		}
	}
}
