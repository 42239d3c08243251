using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace WFanManager.Base
{
	public class ImageHelper1
	{
		private const double DEFAULT_WIDTH = 200.0;

		private const double DEFAULT_HEIGHT = 200.0;

		public static Size GetMinImageSize(string imagePath)
		{
			Size result = new Size(200.0, 200.0);
			try
			{
				BitmapImage bitmapImage = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
				// The shorter side becomes 200, e.g. 400x300 gives about 266.7x200; a square image
				// takes the else branch and gives 200x200.
				if (bitmapImage.PixelWidth > bitmapImage.PixelHeight)
				{
					result.Height = 200.0;
					result.Width = (double)bitmapImage.PixelWidth * 200.0 / (double)bitmapImage.PixelHeight;
				}
				else
				{
					result.Width = 200.0;
					result.Height = (double)bitmapImage.PixelHeight * 200.0 / (double)bitmapImage.PixelWidth;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
