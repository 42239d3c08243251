/*
 * Backs an image comparison view. Picking a group in DatumSelect fills PicSelect with file labels
 * taken from datumList, and picking a file shows its name, format, pixel size, file size and DPI.
 * A preview event carrying a CutImgInfo shows the cut bitmap and its X, Y, width and height in
 * text boxes. Pressing Enter in those boxes moves focus to LockButton. datumList is the state
 * shared by the two selection handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;
using System.Drawing;
using System.Windows.Input;
using System.IO;
using WFanManager.Base;
using Button = System.Windows.Controls.Button;
using ColorConverter = System.Windows.Media.ColorConverter;
using Image = System.Windows.Controls.Image;
using System.Collections.Generic;

namespace WFanManager.UserControls
{
    /// <summary>
    /// ImgCpmpareView.xaml 的交互逻辑
    /// </summary>
    public partial class ImgCpmpareView
    {
        #region 成员变量
        /// <summary>
        /// Keys are the Tag strings of DatumSelect's labels, and values are the file paths listed
        /// in PicSelect for that key.
        /// </summary>
        private Dictionary<string, string[]> datumList = new Dictionary<string, string[]>();
        #endregion

        #region 初始化
        public ImgCpmpareView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void initData()
        { }

        /// <summary>
        /// 初始化界面
        /// </summary>
        void initView()
        {
        }
        #endregion

        #region 事件，监听区
        public void OnStepLayoutClick(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled stops the routed mouse event from travelling further.
            e.Handled = true;
        } 

        private void OnPreviewChanged(object sender, RoutedEventArgs e)
        {
            // OriginalSource must be a CutImgInfo; any other source throws InvalidCastException
            // here.
            CutImgInfo info = (CutImgInfo)e.OriginalSource;
            cutImgPreview.Source = info.Bitmap;

            HTextBox.Text = info.Height.ToString() ?? "";
            WTextBox.Text = info.Width.ToString() ?? "";
            XTextBox.Text = info.X.ToString() ?? "";
            YTextBox.Text = info.Y.ToString() ?? "";
        }

        private void DatumSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Expects the selected item to be a Label whose Tag is a key in datumList; an unknown
            // key throws KeyNotFoundException.
            string tag = (string)((Label)DatumSelect.SelectedItem).Tag;
            string[] pics = datumList[tag];
            // Clearing first keeps the list to a single group. It also empties the selection,
            // which fires PicSelectionChanged with nothing selected.
            PicSelect.Items.Clear();
            addPicSelectItem(pics);
        }

        private void addPicSelectItem(string[] files)
        {
            for (int i = 0; i < files.Length; i++)
            {
                string path = files[i];

                Label lab = new Label();
                lab.Content = Path.GetFileName(path);
                // Tag keeps the full path, while Content shows only the file name.
                lab.Tag = path;
                lab.Padding = new Thickness(10, 5, 0, 5);
                lab.SetValue(FrameworkElement.StyleProperty, this.Resources["MouseOnStyle"]);

                PicSelect.Items.Add(lab);
            }
        }

        private void PicSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Label selectItem = (Label)PicSelect.SelectedItem;
            // Guards the empty selection that follows PicSelect.Items.Clear().
            if (selectItem != null)
            {
                string path = System.IO.Path.GetFullPath((string)selectItem.Tag);
                BitmapImage bitmap = new BitmapImage(new System.Uri(path, UriKind.Absolute));

                string fileName = (string)selectItem.Content;
                PicName.Content = System.IO.Path.GetFileNameWithoutExtension(fileName);
                // For example, photo.png shows name photo and format png.
                PicFormat.Content = System.IO.Path.GetExtension(fileName).Replace(".", "");
                PicWidth.Content = bitmap.PixelWidth;
                PicHeight.Content = bitmap.PixelHeight;

                FileInfo fileInfo = new FileInfo(path);
                // Integer division rounds down: a 1,500-byte file shows 1KB, and anything under
                // 1,024 bytes shows 0KB.
                PicSize.Content = (fileInfo.Length / 1024).ToString() + "KB";
                PicDip.Content = bitmap.DpiX;
            }
        }

        private void saveNameChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void similarityChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void onViewLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void OnXYWHChanged(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter moves focus to LockButton, taking it off the text box that was being
                // edited.
                LockButton.Focus();
            }
        }
        #endregion
    }
}
