/*
 * Lets the user pan, zoom and rotate an image inside the control, and turns the result into a
 * bitmap after each change. A left press captures the mouse and records where the drag starts.
 * Mouse moves shift the translation while the capture is held, the wheel changes the scale around
 * the cursor, and a right press adds 90 degrees of rotation. The load handler and the drag, zoom
 * and left-button handlers end by calling CutImage. CutImage renders the image element, copies the
 * bitmap to the clipboard and passes it to OnCutImage when that is set.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using WFanManager.Base;

namespace WFanManager.UserControls
{
    /// <summary>
    /// ImageCut.xaml 的交互逻辑
    /// </summary>
    public partial class ImageCut : UserControl
    {
        /// <summary>
        /// Optional receiver of each rendered result; while it is null, CutImage still copies the
        /// bitmap to the clipboard but reports nothing.
        /// </summary>
        public CutImageDelegate OnCutImage = null;

        /// <summary>
        /// origin holds the translation and start holds the pointer position in ImageArea at the
        /// moment the left button went down; each drag is measured between the two.
        /// </summary>
        Point origin;
        Point start;

        private BitmapImage _BitSource = null;
        /// <summary>
        /// Assigning also shows the bitmap in SoureceImage; CutImage returns at once while this is
        /// null.
        /// </summary>
        public BitmapImage BitSource
        {
            set
            {
                this._BitSource = value;
                this.SoureceImage.Source = value;
            }
            get { return this._BitSource; }
        }
        public ImageCut()
        {
            InitializeComponent();
        }

        private void ImageCut_Loaded(object sender, RoutedEventArgs e)
        {
            CutImage();
        }

        private void SoureceImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!SoureceImage.IsMouseCaptured) return;

            var tt = (TranslateTransform)((TransformGroup)SoureceImage.RenderTransform)
                .Children.First(tr => tr is TranslateTransform);
            // The new translation is origin plus the distance the pointer has moved: from start
            // (100,50) to (130,40), v is (-30,10), so X grows by 30 and Y drops by 10.
            Vector v = start - e.GetPosition(ImageArea);
            tt.X = origin.X - v.X;
            tt.Y = origin.Y - v.Y;

            CutImage();
        }

        private void SoureceImage_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // One standard wheel notch reports a Delta of 120, which gives a step of 0.12;
            // scrolling the other way gives a negative step.
            double scaleStep = e.Delta * 0.001;
            var st = ((TransformGroup)SoureceImage.RenderTransform).Children[0] as ScaleTransform;
            var pixelPoint = e.GetPosition(SoureceImage);
            // Zooming out stops below a scale of 0.1; only ScaleX is checked because this handler
            // changes both axes by the same step.
            if (st.ScaleX + scaleStep < 0.1) return;

            st.ScaleX += scaleStep;
            st.ScaleY += scaleStep;

            var tt = ((TransformGroup)SoureceImage.RenderTransform).Children[1] as TranslateTransform;
            // The group must hold the scale at index 0 and the translation at index 1. Moving the
            // translation by the cursor point times the step keeps that point fixed under
            // scale-then-translate: at (200,100) with a step of 0.12 the image shifts by
            // (-24,-12).
            tt.X += -1 * pixelPoint.X * scaleStep;
            tt.Y += -1 * pixelPoint.Y * scaleStep;

            CutImage();
        }

        private void SoureceImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SoureceImage.CaptureMouse();
            var tt = (TranslateTransform)((TransformGroup)SoureceImage.RenderTransform)
                .Children.First(tr => tr is TranslateTransform);
            // The position is taken relative to ImageArea rather than the image, so the image's
            // own moving transform does not distort the drag.
            start = e.GetPosition(ImageArea);
            origin = new Point(tt.X, tt.Y);

            CutImage();
        }

        private void SoureceImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SoureceImage.ReleaseMouseCapture();

            CutImage();
        }

        private void SoureceImage_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        Point rotateStart;


        private void SoureceImage_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.SoureceImage.CaptureMouse();
            this.rotateStart = e.GetPosition(SoureceImage);

            // Translating a point to its own element returns it unchanged, so origPoint is the
            // click in the image's untransformed coordinates; group.Transform gives where the
            // whole group currently places it.
            Point origPoint = this.SoureceImage.TranslatePoint(this.rotateStart, this.SoureceImage);
            Point transPoint = this.group.Transform(origPoint);
            // transer is reset so that scaling origPoint and adding the translation lands on
            // transPoint, and the rotation is then centred on that point. Unlike the other
            // handlers, this one does not call CutImage, so the output refreshes on the next drag,
            // zoom or click.
            this.transer.X = transPoint.X - (origPoint.X * this.scaler.ScaleX);
            this.transer.Y = transPoint.Y - (origPoint.Y * this.scaler.ScaleY);

            this.rotater.CenterX = transPoint.X;
            this.rotater.CenterY = transPoint.Y;
            this.rotater.Angle += 90;
            // Released again, so only a left press drags the image.
            this.SoureceImage.ReleaseMouseCapture();
        }


        /// <summary>
        /// Renders SoureceImage at its Width and Height, cast to whole pixels at 96 dpi, and crops
        /// the full area from 0,0, so CutImgInfo reports X and Y as 0. Any failure is logged and
        /// not rethrown.
        /// </summary>
        public void CutImage()
        {
            if (BitSource == null) return;

            try
            {
                RenderTargetBitmap bmp = new RenderTargetBitmap((int)SoureceImage.Width, (int)SoureceImage.Height, 96, 96, PixelFormats.Default);
                bmp.Render(SoureceImage);

                CroppedBitmap cb = new CroppedBitmap(bmp, new Int32Rect(0, 0, (int)SoureceImage.Width, (int)SoureceImage.Height));
                Clipboard.SetImage(cb);
                if (OnCutImage != null)
                {
                    CutImgInfo cutImgInfo = new CutImgInfo();
                    cutImgInfo.Bitmap = cb;
                    cutImgInfo.Width = SoureceImage.Width;
                    cutImgInfo.Height = SoureceImage.Height;
                    cutImgInfo.X = 0;
                    cutImgInfo.Y = 0;
                    OnCutImage(cutImgInfo);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// Renders a visual at the given pixel size and 96 dpi, the same settings CutImage uses
        /// inline.
        /// </summary>
        private RenderTargetBitmap RenderVisaulToBitmap(System.Windows.Media.Visual vsual, int width, int height)
        {
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(width, height, 96d, 96d, PixelFormats.Default);
            renderBitmap.Render(vsual);
            return renderBitmap;
        }

        /// <summary>
        /// Signature of OnCutImage, which receives the bitmap with its size and offset.
        /// </summary>
        public delegate void CutImageDelegate(CutImgInfo cutImgInfo);
    }
}
