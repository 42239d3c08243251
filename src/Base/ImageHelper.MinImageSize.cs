/*
 * Works out a display size that scales an image so its shorter side is 200 while keeping its
 * aspect ratio, and returns 200 by 200 when the image cannot be loaded.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace WFanManager.Base
{
	public partial class ImageHelper
	{
		private const double DEFAULT_WIDTH = 200.0;

		private const double DEFAULT_HEIGHT = 200.0;

		public static Size GetMinImageSize(string imagePath)
		{
			Size result = new Size(DEFAULT_WIDTH, DEFAULT_HEIGHT);
			try
			{
				BitmapImage bitmapImage = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute));
				// Example: a 400×300 image gives height 200 and width 400*200/300 ≈ 266.7; a
				// square image takes the else branch.
				if (bitmapImage.PixelWidth > bitmapImage.PixelHeight)
				{
					result.Height = DEFAULT_HEIGHT;
					result.Width = bitmapImage.PixelWidth * DEFAULT_HEIGHT / bitmapImage.PixelHeight;
				}
				else
				{
					result.Width = DEFAULT_WIDTH;
					result.Height = bitmapImage.PixelHeight * DEFAULT_WIDTH / bitmapImage.PixelWidth;
				}
			}
			catch (Exception)
			{
			}
			return result;
		}
	}
}
