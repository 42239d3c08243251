/*
 * Code-behind for a page that shows play files as buttons in a horizontally scrolled list, with a
 * shared player control. Each button gets a one-item context menu whose handler deletes the
 * selected file: it removes the XML entry and the file on disk, rebuilds the shared list through
 * App.InitPlayFile and switches playback if that file was playing. Clicking a button stops
 * looping, marks the play type as closed and hands a new PlayFile to App.CheckImageVideoType.
 * State is shared through App.shareData and App.config_Info, and leaving the page saves the video
 * position.
 */
using Panuon.UI;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WFanManager.Base;
using WFanManager.ViewModel;
using static WFanManager.App;
using Path = System.IO.Path;

namespace WFanManager.View
{
    /// <summary>
    /// PageXS.xaml 的交互逻辑
    /// </summary>
    public partial class PageXS : Page
    {
        public PageXS()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        //先加载这个控件获取ContextMenu，然后在正式加载控件才能设置ContextMenu
        private void btList_Loaded(object sender, RoutedEventArgs e)
        {
            // A new menu is built on every Loaded event, so each button owns its own single-item
            // menu, and the item header is looked up as an application resource.
            ContextMenu menu = new ContextMenu();

            System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
            menuItem.Header = System.Windows.Application.Current.FindResource("Txt_删除");
            menuItem.Click += DeleteMenu_Click;
            menu.Items.Add(menuItem);

            ((PUButton)sender).ContextMenu = menu;
        }

        //删除文件
        private void DeleteMenu_Click(object sender, RoutedEventArgs e)
        {
            // The file to delete comes from the ListView's current selection, not from the button
            // that opened the menu.
            PlayFile playFile = (PlayFile)ImageVideoListView.SelectedItem;

            //默认文件不可删除
            if (playFile.FileUrl.EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen1_File)) ||
                playFile.FileUrl.EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen2_File)) ||
                playFile.FileUrl.EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen3_File)) ||
                playFile.FileUrl.EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen4_File)))
            {
                // Only the file name of each configured default image is compared with the end of
                // FileUrl, so any path ending in one of those four names counts as a default and
                // is kept.
                Base.Message.Show(System.Windows.Application.Current.FindResource("Txt_默认文件不可删除").ToString());
                return;
            }

            //删除 xml 里的相关信息
            XmlHelper.DeletePlayFileInfo(AppDomain.CurrentDomain.BaseDirectory.Replace(@"\", "/") + "Xml/PlayFiles.xml", "sys", playFile.FileUrl);

            //删除文件
            if (File.Exists(System.Windows.Forms.Application.StartupPath + playFile.FileUrl))
            {
                // FileUrl is joined to StartupPath by plain string concatenation with no separator
                // added, and the file is removed only after its XML entry.
                File.Delete(System.Windows.Forms.Application.StartupPath + playFile.FileUrl);
            }

            //刷新播放列表
            App.InitPlayFile();

            //刷新显示列表
            ((PageXSViewModel)this.DataContext).pageXSModel.CurrentPlayFiles.PlayFileList = App.shareData.CurrentPlayFiles.PlayFileList;

            //如果删除的是当前播放的文件，则重新播放列表中的第0张
            if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl == playFile.FileUrl)
            {
                // This check reads the list that InitPlayFile has just rebuilt, so a non-empty
                // list restarts at its first entry.
                if (App.shareData.CurrentPlayFiles.PlayFileList.Count > 0)
                {
                    playFile = App.shareData.CurrentPlayFiles.PlayFileList[0];
                }
                else
                {
                    // When the list is empty, the deleted PlayFile object itself is reused and
                    // pointed at the configured default video with order 0.
                    playFile.FileUrl = App.config_Info.Video_MoRen_File;
                    playFile.PlayOrder = 0;
                    playFile.PlayMode = PlayModeWay.默认设置.ToString();
                }

                // The new current file must be assigned before CheckImageVideoType runs on the
                // XSIV control, which plays whatever is current.
                App.shareData.CurrentPlayFiles.CurrentFile = playFile;
                App.CheckImageVideoType(PageXSViewModel.XSIV, false);
            }
        }

        private void BtLeft_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves the strip by 115 units, so an offset of 300 becomes 185 here and
            // 415 in BtRight_Click.
            SvImage.ScrollToHorizontalOffset(SvImage.HorizontalOffset - 115);
        }

        private void BtRight_Click(object sender, RoutedEventArgs e)
        {
            SvImage.ScrollToHorizontalOffset(SvImage.HorizontalOffset + 115);
        }

        /// <summary>
        /// Sets the shared play type to 关闭, writes the page model's PlayType into the sys info XML
        /// and sets the loop and random modes to 0 through ADBFileHelper.
        /// </summary>
        public void SetVideoStop()
        {
            //规定播放类型
            string url = AppDomain.CurrentDomain.BaseDirectory.Replace(@"\", "/") + App.config_Info.SysInfo_File;
            App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.关闭.ToString();
            XmlHelper.WriteInfo(url, "PlayType", ((PageXSViewModel)this.DataContext).pageXSModel.PlayType);
            //停止循环
            ADBFileHelper.Set_VideoLoopMode(0);
            ADBFileHelper.Set_VideoRandomMode(0);
        }

        private void btList_Click(object sender, RoutedEventArgs e)
        {
            // Looping and the video modes are stopped before the new file is chosen.
            App.StopLoop();
            SetVideoStop();

            PlayFile playFile = new PlayFile();
            // The Tag holds the file path, and the four default names are tested in order with the
            // first match winning. A Tag ending in the second default name gets order 2 with 默认设置,
            // and any other file gets order 5 with 自定义模式.
            playFile.FileUrl = ((PUButton)sender).Tag.ToString();
            if (((PUButton)sender).Tag.ToString().EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen1_File)))
            {
                playFile.PlayOrder = 1;
                playFile.PlayMode = App.PlayModeWay.默认设置.ToString();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen2_File)))
            {
                playFile.PlayOrder = 2;
                playFile.PlayMode = App.PlayModeWay.默认设置.ToString();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen3_File)))
            {
                playFile.PlayOrder = 3;
                playFile.PlayMode = App.PlayModeWay.默认设置.ToString();
            }
            else if (((PUButton)sender).Tag.ToString().EndsWith(Path.GetFileName(App.config_Info.Jpg_MoRen4_File)))
            {
                playFile.PlayOrder = 4;
                playFile.PlayMode = App.PlayModeWay.默认设置.ToString();
            }
            else
            {
                playFile.PlayOrder = 5;
                playFile.PlayMode = App.PlayModeWay.自定义模式.ToString();
            }
            App.shareData.CurrentPlayFiles.CurrentFile = playFile;
            App.CheckImageVideoType(ViewModel.PageXSViewModel.XSIV, false);
        }

        /// <summary>
        /// The position is kept only for sources ending exactly in .mp4 or .avi, which is a
        /// case-sensitive test.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            /*保存播放信息*/
            if (myImg.SourceUrl.EndsWith(".mp4") || myImg.SourceUrl.EndsWith(".avi"))
            {
                App.CurrentTimSpan = myImg.MyVideo.Position;
            }
        }
    }
}
