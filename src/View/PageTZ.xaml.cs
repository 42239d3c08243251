/*
 * A WPF dialog takes a picture or video file, copies it into the application's LocalVideo folder
 * under a timestamp name, and shows the copy in myImg with the live value from App.shareData.
 * Still images open in a crop view, where the user drags, wheel-zooms and rotates SoureceImage
 * through the transer, scaler and rotater transforms. Each change re-renders the element through
 * CutImage and keeps that bitmap in cutImgInfo. TbOk_Click writes the kept bitmap to a new PNG,
 * deletes the previous copy and points myImg at the PNG. Save returns the current relative path in
 * ImageVideoUrl with DialogResult true, while cancel deletes the current file and returns false.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WFanManager.Base;
using WFanManager.UserControls;

namespace WFanManager.View
{
    /// <summary>
    /// PageTZ.xaml 的交互逻辑
    /// </summary>
    public partial class PageTZ : Window
    {
        private string strTempUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Temp/";

        /// <summary>
        /// 图片获取的区域
        /// </summary>
        private CutImgInfo cutImgInfo;

        /// <summary>
        /// 调整次数
        /// </summary>
        public long TiaoZhengTimes;
        /// <summary>
        /// 调整的角度
        /// </summary>
        public int JiaoDu = 0;
        /// <summary>
        /// 调整后路径地址
        /// </summary>
        public string ImageVideoUrl = "";
        /// <summary>
        /// Builds only the XAML content; no file is copied and no handler is attached to
        /// App.shareData.
        /// </summary>
        public PageTZ()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 参数传递的构造页面
        /// </summary>
        /// <param name="ShowFileName">资源文件的路径</param>
        public PageTZ(string ShowFileName)
        {
            try
            {
                // The live value is refreshed only while CurrentShowData is not null, and only
                // until the window is closed.
                App.shareData.PropertyChanged += ShareData_PropertyChanged;
                Closed += (s, e) => App.shareData.PropertyChanged -= ShareData_PropertyChanged;
                InitializeComponent();
                // The extension keeps its dot and is lower-cased so the later EndsWith checks also
                // match upper-case names, e.g. "Photo.JPG" gives ".jpg".
                string KZM = Path.GetExtension(ShowFileName).ToLower();
                // The name goes down to the millisecond, so copies made in the same second do not
                // collide; File.Copy does not overwrite.
                string NewName = DateTime.Now.ToString("yyMMddHHmmssfff") + KZM;
                // A base directory of C:\App\ becomes C:/App/LocalVideo/ followed by the new name.
                string TempUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "LocalVideo/" + NewName;
                File.Copy(ShowFileName, TempUrl);//复制一张临时文件夹中
                // SourceUrl stays relative with a leading slash; other methods put
                // Application.StartupPath, which has no trailing separator, in front of it to
                // reach the file on disk.
                myImg.SourceUrl = "/LocalVideo/" + NewName;
                // Only .mp4 and .avi count as video; every other extension is handed to myImg as
                // an image.
                if (KZM.EndsWith(".mp4") || KZM.EndsWith(".avi"))
                {
                    myImg.ImgType = ImageVideo.ImageType.Video;
                    myImg.DataType = ImageVideo.ShowType.NONE;
                    // The rotation buttons are enabled in both branches and are turned off again
                    // only after a crop is written.
                    Tb_顺时针旋转90度.IsEnabled = true;
                    Tb_逆时针旋转90度.IsEnabled = true;
                }
                else
                {
                    Tb_顺时针旋转90度.IsEnabled = true;
                    Tb_逆时针旋转90度.IsEnabled = true;
                    myImg.ImgType = ImageVideo.ImageType.Image;
                }
                myImg.Stretch = ImageVideo.StretchType.Fill;
                if (App.shareData.CurrentShowData != null)
                {
                    // If DataValue cannot be converted, the exception skips the crop-view setup
                    // below and is only logged.
                    myImg.DataVaule = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                    myImg.DataUnit = App.shareData.CurrentShowData.DataUnit;
                }
                // Image files open straight in the crop view with myImg hidden, and the view loads
                // the copied file, not the original.
                if (myImg.SourceUrl.EndsWith(".jpg")
                    || myImg.SourceUrl.EndsWith(".png")
                    || myImg.SourceUrl.EndsWith(".bmp")
                    || myImg.SourceUrl.EndsWith(".gif"))
                {
                    myImg.Visibility = Visibility.Hidden;
                    ImageCut.Visibility = Visibility.Visible;
                    SoureceImage.Source = ImageHelper.LoadImage(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including File.Copy throwing for a missing source, is logged
                // by stack trace and the window still opens.
                LogHelper.Error(ex.StackTrace);
            }
        }

        private void ShareData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Only these four property names refresh the value; DataUnit is read once in the
                // constructor and is not updated.
                if (e.PropertyName == "CpuWenDu"
                    || e.PropertyName == "Voltage"
                    || e.PropertyName == "CpuFuZai"
                    || e.PropertyName == "CpuPower"
                    )
                {
                    if (App.shareData.CurrentShowData != null)
                    {
                        myImg.DataVaule = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }
        /// <summary>
        /// 窗口加载程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 窗口卸载程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_UnLoaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtSaveSZ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // After a crop, this points to the new PNG and not to the first copy. When the copy
                // failed there is no file, and nothing is saved.
                ImageVideoUrl = myImg.SourceUrl;
                // Setting DialogResult closes a window shown with ShowDialog, and the caller then
                // reads ImageVideoUrl; an empty path reports false.
                this.DialogResult = ImageVideoUrl != "";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 放弃设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtCancelSZ_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The file at the current SourceUrl is deleted so an abandoned copy does not stay
                // in LocalVideo; after a crop that file is the PNG, because the first copy was
                // already removed.
                this.DialogResult = false;
                if (File.Exists(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl))
                {
                    File.Delete(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 裁剪
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbCaiJian_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reopening loads whatever SourceUrl now points to, so after a crop the view shows
                // the cropped PNG.
                if (myImg.SourceUrl.EndsWith(".jpg")
                    || myImg.SourceUrl.EndsWith(".png")
                    || myImg.SourceUrl.EndsWith(".bmp")
                    || myImg.SourceUrl.EndsWith(".gif"))
                {
                    myImg.Visibility = Visibility.Hidden;
                    ImageCut.Visibility = Visibility.Visible;
                    SoureceImage.Source = ImageHelper.LoadImage(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                }
                else
                {
                    Message.Show((String)Application.Current.FindResource("Txt_该文件格式不支持裁剪"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }
        /// <summary>
        /// 图片缓存起来
        /// </summary>
        /// <param name="cut"></param>
        private void MyImageDealer_OnCutImaging(CutImgInfo cut)
        {
            // Only the latest render is kept, and TbOk_Click reads it.
            cutImgInfo = cut;
        }
        /// <summary>
        /// 完成裁剪
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //裁剪后的文件
                if (ImageCut.Visibility == Visibility.Visible)
                {
                    // GIF files open the crop view but are not accepted here, so for them the view
                    // closes with the unsupported-format message.
                    if (myImg.SourceUrl.EndsWith(".jpg")
                    || myImg.SourceUrl.EndsWith(".png")
                    || myImg.SourceUrl.EndsWith(".bmp"))
                    {
                        ImageCut.Visibility = Visibility.Hidden;
                        //命名一个名称
                        string sNewName = DateTime.Now.ToString("yyMMddHHmmssfff") + ".png";
                        using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "/LocalVideo/" + sNewName, FileMode.Create))
                        {
                            //图片保存为PNG格式
                            PngBitmapEncoder encoder = new PngBitmapEncoder();
                            // If no render has been stored yet, cutImgInfo is null; the exception
                            // is only logged, and the crop view stays hidden.
                            encoder.Frames.Add(BitmapFrame.Create(cutImgInfo.Bitmap));
                            //保存
                            encoder.Save(fs);
                        }
                        // The old file is deleted only after the new PNG is written, so a failed
                        // encode leaves the previous file in place.
                        if (File.Exists(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl))
                        {
                            File.Delete(System.Windows.Forms.Application.StartupPath + myImg.SourceUrl);
                        }
                        myImg.SourceUrl = "/LocalVideo/" + sNewName;
                        myImg.ImgType = ImageVideo.ImageType.Image;
                        myImg.Visibility = Visibility.Visible;
                        Tb_顺时针旋转90度.IsEnabled = false;
                        Tb_逆时针旋转90度.IsEnabled = false;
                    }
                    else
                    {
                        Message.Show((String)Application.Current.FindResource("Txt_该文件格式不支持裁剪"));
                        ImageCut.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    Message.Show((String)Application.Current.FindResource("Txt_未对文件进行裁剪"));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.StackTrace);
            }
        }
        /// <summary>
        /// 顺时针旋转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbShun_Click(object sender, RoutedEventArgs e)
        {
            // The pivot is the centre of the rendered size, so each step turns about the middle,
            // e.g. 400x300 gives (200,150); the angle accumulates in steps of 90.
            rotater.CenterX = SoureceImage.ActualWidth / 2;
            rotater.CenterY = SoureceImage.ActualHeight / 2;
            rotater.Angle += 90;
            CutImage();
        }
        /// <summary>
        /// 逆时针旋转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbNi_Click(object sender, RoutedEventArgs e)
        {
            rotater.CenterX = SoureceImage.ActualWidth / 2;
            rotater.CenterY = SoureceImage.ActualHeight / 2;
            rotater.Angle -= 90;
            CutImage();
        }
        /// <summary>
        /// 放弃裁剪
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbCancel_Click(object sender, RoutedEventArgs e)
        {
            ImageCut.Visibility = Visibility.Hidden;
            myImg.Visibility = Visibility.Visible;
        }

        #region 图片操作
        /// <summary>
        /// 图片移动
        /// </summary>
        private Point moveStart;
        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        private bool mouseDown = false;
        private void SoureceImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the mouse keeps move events arriving while the pointer is dragged, and
            // MouseMove ignores moves without capture.
            ImageCut.CaptureMouse();
            mouseDown = true;
            // The start point is kept in ImageCut coordinates, the same space as the points in
            // MouseMove.
            moveStart = e.GetPosition(ImageCut);
            Console.WriteLine(string.Format("x={0},y={1}", moveStart.X, moveStart.Y));
        }

        /// <summary>
        /// Leaving the image ends the drag and releases capture.
        /// </summary>
        private void SoureceImage_MouseLeave(object sender, MouseEventArgs e)
        {
            mouseDown = false;
            ImageCut.ReleaseMouseCapture();
            Console.WriteLine("[SoureceImage_MouseLeave]");
        }

        private void SoureceImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (!ImageCut.IsMouseCaptured)
            {
                return;
            }
            Point mouseEnd = e.GetPosition(ImageCut);
            if (mouseDown && e.LeftButton == MouseButtonState.Pressed)
            {
                // Both points are mapped into the transformed image space, so their difference
                // shrinks with zoom; multiplying by ScaleX restores screen distance, e.g. at scale
                // 2 a 10-pixel move maps to 5 and back to 10.
                Point start = ImageCut.TranslatePoint(moveStart, SoureceImage);
                Point end = ImageCut.TranslatePoint(mouseEnd, SoureceImage);
                Console.WriteLine("moveStart=(" + moveStart.X.ToString("F2") + "," + moveStart.Y.ToString("F2") + ")" + ""
                    + ",mouseEnd=(" + mouseEnd.X.ToString("F2") + "," + mouseEnd.Y.ToString("F2") + ")" + ""
                    + ",start=(" + start.X.ToString("F2") + "," + start.Y.ToString("F2") + ")" + ""
                    + ",end=(" + end.X.ToString("F2") + "," + end.Y.ToString("F2") + ")");
                transer.X += (end.X - start.X) * scaler.ScaleX;
                // ScaleX is also used for Y, which is the same value because the wheel handler
                // changes ScaleX and ScaleY together.
                transer.Y += (end.Y - start.Y) * scaler.ScaleX;
                // Moving the start to the current point makes the next event add only the new
                // distance.
                moveStart = mouseEnd;
            }
            // A render happens on every captured move, even when the button is not pressed.
            CutImage();
        }

        private void SoureceImage_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A wheel step usually has a Delta of 120, giving z = 0.12, and negative deltas shrink
            // the image.
            double z = e.Delta * 0.001;
            TransformGroup transforms = SoureceImage.RenderTransform as TransformGroup;
            // Children[0] must be the ScaleTransform and Children[1] the TranslateTransform; with
            // another order these casts return null.
            ScaleTransform scaleTransform = transforms.Children[0] as ScaleTransform;
            Point mousePos = e.GetPosition(SoureceImage);
            // The zoom never drops below 0.1, and a step that would cross that is ignored.
            if (scaleTransform.ScaleX + z < 0.1)
            {
                return;
            }
            scaleTransform.ScaleX += z;
            scaleTransform.ScaleY += z;

            TranslateTransform translateTransform = transforms.Children[1] as TranslateTransform;
            // Shifting by minus the local cursor position times z keeps the point under the cursor
            // in place, e.g. z 0.12 at x 100 moves X by -12.
            translateTransform.X = translateTransform.X + (-1) * mousePos.X * z;
            translateTransform.Y = translateTransform.Y + (-1) * mousePos.Y * z;

            CutImage();
        }

        private void SoureceImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ImageCut.ReleaseMouseCapture();
            mouseDown = false;
            CutImage();
        }

        private void SoureceImage_Loaded(object sender, RoutedEventArgs e)
        {
            // The first render runs on load, so cutImgInfo holds a bitmap before any drag or zoom.
            CutImage();
        }
        #endregion

        /// <summary>
        /// 图片裁剪
        /// </summary>
        public void CutImage()
        {
            // Nothing is rendered before a source has been loaded into the crop view.
            if (SoureceImage.Source == null)
            {
                return;
            }
            try
            {
                // The bitmap uses the element's set Width and Height at 96 DPI, so one unit is one
                // pixel, and the crop rectangle spans the full render.
                var cur = new RenderTargetBitmap((int)SoureceImage.Width, (int)SoureceImage.Height, 96, 96, PixelFormats.Default);
                cur.Render(SoureceImage);
                var cb = new CroppedBitmap(cur, new Int32Rect(0, 0, (int)SoureceImage.Width, (int)SoureceImage.Height));
                // This local hides the field; the field changes only through
                // MyImageDealer_OnCutImaging.
                CutImgInfo cutImgInfo = new CutImgInfo();
                cutImgInfo.Bitmap = cb;
                cutImgInfo.Width = SoureceImage.Width;
                cutImgInfo.Height = SoureceImage.Height;
                cutImgInfo.X = 0;
                cutImgInfo.Y = 0;
                MyImageDealer_OnCutImaging(cutImgInfo);
            }
            catch (Exception ex)
            {
                // On failure only the message is logged, and the previously stored cutImgInfo
                // stays in use.
                LogHelper.Error(ex.Message);
            }
        }
    }
}
