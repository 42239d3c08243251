// Stand-in for the XamlAnimatedGif library, which no registry here serves.
// It shows the picture as a still frame: animating a GIF is rendering work the stand-in leaves out.
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    /// <summary>
    /// Shows a picture file in an Image.
    /// </summary>
    public static class AnimationBehavior
    {
        /// <summary>
        /// Loads the file whole, so it stays free, and shows it in the image. A file that is no
        /// picture, a video for one, clears the image instead.
        /// </summary>
        public static void SetSourceUri(Image image, Uri uri)
        {
            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.UriSource = uri;
                bitmap.EndInit();
                image.Source = bitmap;
            }
            catch (Exception)
            {
                image.Source = null;
            }
        }
    }
}
