/*
 * Backs the display-settings page: it picks the media shown on the device screen, saves the choice
 * and play options to SysInfo.xml and PlayFiles.xml through XmlHelper, and sends the screen, loop
 * and random switches to the device through ADBFileHelper. The S1–S4, custom and crop handlers set
 * App.shareData.CurrentPlayFiles.CurrentFile, and a change handler copies that file's PlayMode and
 * the list's PlayType back into pageXSModel, which the view binds. The preview control arrives
 * through GridMainVideoLoad and is kept in the static XSIV, so handlers that refresh or read the
 * preview depend on that load having run first. Every handler that picks a file first stops any
 * running loop and resets the device loop modes. Picking with S1–S4, the custom dialog or cropping
 * only previews the file, and SubmitClick saves it and pushes it to a connected device.
 */
using Panuon.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WFanManager.Base;
using WFanManager.Model;
using WFanManager.UserControls;
using WFanManager.View;

namespace WFanManager.ViewModel
{
    /// <summary>
    /// Holds no play state of its own besides pageXSModel and the two XML paths; the shared play
    /// state lives in App.shareData.
    /// </summary>
    public class PageXSViewModel
    {

        /// <summary>
        /// Bound by the view; its PlayMode and PlayType follow the shared CurrentPlayFiles through
        /// CurrentPlayFiles_PropertyChanged, while the other values are filled by the constructor,
        /// LoadConfig and the handlers.
        /// </summary>
        public PageXSModel pageXSModel { get; set; }
        /// <summary>
        /// Static, so it holds the preview control from the most recent GridMainVideoLoad across
        /// all instances; it is null until then, and SetClick uses it without a check while
        /// ShareData_PropertyChanged checks it first.
        /// </summary>
        public static ImageVideo XSIV;

        /// <summary>
        /// Each command is created once in the constructor as a RelayCommand around the handler of
        /// matching purpose; the generic ones receive the clicked control as their parameter.
        /// </summary>
        public ICommand ZiDingYiCommand { get; set; }
        public ICommand S1ClickCommand { get; set; }
        public ICommand S2ClickCommand { get; set; }
        public ICommand S3ClickCommand { get; set; }
        public ICommand S4ClickCommand { get; set; }
        public ICommand BtSetClickCommand { get; set; }
        public ICommand IsCloseOrShowCommand { get; set; }
        public ICommand GridMainVideoLoadCommand { get; set; }
        public ICommand XunHuanClickCommand { get; set; }
        public ICommand RandomClickCommand { get; set; }
        public ICommand SubmitClickCommand { get; set; }
        public ICommand MainLoadCommand { get; set; }
        public ICommand MainUnLoadCommand { get; set; }
        public ICommand DefaultSettingClickCommand { get; set; }
        public ICommand AutomaticLoopPlaySwitchCommand { get; set; }
        public RoutedEventHandler ImageVideoListViewLoadCommand { get; set; }
        public ICommand PlayModeSelectCommand { get; set; }

        /// <summary>
        /// Settings file holding the play mode, play file, play type and screen switch;
        /// BaseDirectory is turned into forward slashes before the relative part is appended.
        /// </summary>
        string strUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/SysInfo.xml";
        /// <summary>
        /// Playlist file that SubmitClick appends custom files to.
        /// </summary>
        string strPlayFileUrl = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "Xml/PlayFiles.xml";

        public PageXSViewModel()
        {
            // Through these two subscriptions, sensor readings reach the preview control and play
            // mode and type reach pageXSModel.
            App.shareData.PropertyChanged += ShareData_PropertyChanged;
            App.shareData.CurrentPlayFiles.PropertyChanged += CurrentPlayFiles_PropertyChanged;

            ZiDingYiCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ZiDingYiClick);
            S1ClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(S1Click);
            S2ClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(S2Click);
            S3ClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(S3Click);
            S4ClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(S4Click);
            BtSetClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SetClick);
            IsCloseOrShowCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Panuon.UI.Silver.Switch>(IsCloseOrShowClick);
            GridMainVideoLoadCommand = new GalaSoft.MvvmLight.Command.RelayCommand<ImageVideo>(GridMainVideoLoad);
            XunHuanClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Panuon.UI.Silver.Switch>(XunHuanClick);
            RandomClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Panuon.UI.Silver.Switch>(RandomClick);
            SubmitClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<MediaElement>(SubmitClick);
            DefaultSettingClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DefaultSettingClick);
            MainLoadCommand = new GalaSoft.MvvmLight.Command.RelayCommand(MainLoad);
            MainUnLoadCommand = new GalaSoft.MvvmLight.Command.RelayCommand(MainUnLoad);
            AutomaticLoopPlaySwitchCommand = new GalaSoft.MvvmLight.Command.RelayCommand<Panuon.UI.Silver.Switch>(AutomaticLoopPlayClick);
            PlayModeSelectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PURadioButton>(PlayModeSelectClick);

            pageXSModel = new PageXSModel();

            // The configured paths are appended to the startup path with no separator added, so
            // each one has to carry its own leading slash, like the /LocalVideo/ URLs built in
            // ZiDingYiClick.
            pageXSModel.MoRen1 = LoadImage(System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + App.config_Info.Jpg_MoRen1_File);

            pageXSModel.MoRen2 = LoadImage(System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + App.config_Info.Jpg_MoRen2_File);

            pageXSModel.MoRen3 = LoadImage(System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + App.config_Info.Jpg_MoRen3_File);

            pageXSModel.MoRen4 = LoadImage(System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + App.config_Info.Jpg_MoRen4_File);

            // The model points at the same shared object rather than a copy, so the view sees the
            // list that App updates.
            pageXSModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;
        }

        /// <summary>
        /// Mirrors two properties of the shared play list into pageXSModel: the current file's
        /// PlayMode when CurrentFile is replaced, and the list's PlayType. If CurrentFile is set to
        /// null, the dereference throws and only a log entry results.
        /// </summary>
        private void CurrentPlayFiles_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "CurrentFile")
                {
                    pageXSModel.PlayMode = App.shareData.CurrentPlayFiles.CurrentFile.PlayMode;
                }
                else if(e.PropertyName == "PlayType")
                {
                    pageXSModel.PlayType = App.shareData.CurrentPlayFiles.PlayType;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 共享数据变化时处理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShareData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Only these four sensor readings refresh the preview value; every other shared
                // property change is ignored.
                if (e.PropertyName == "CpuWenDu" || e.PropertyName == "Voltage" || e.PropertyName == "CpuFuZai" || e.PropertyName == "CpuPower")
                {
                    if (XSIV != null)
                    {
                        // The value pushed is CurrentShowData.DataValue, not the property that
                        // changed, so the control shows whichever reading CurrentShowData holds at
                        // that moment.
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                        {
                            if (App.shareData.CurrentShowData != null)
                            {
                                XSIV.DataVaule = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                            }
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }         

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void LoadConfig()
        {
            // All loads share one try, so a failure in any step skips every step after it; for
            // example, a null IsCloseOrShow throws at Trim and leaves the play type, mode, list
            // and file unloaded.
            try
            {
                //加载设置
                string IsCloseOrShow = XmlHelper.IsCloseOrShow();
                // Only "1", after trimming, turns the screen switch on, and any other text reads
                // as off; IsCloseOrShowClick writes the same "1"/"0" values.
                if (IsCloseOrShow.Trim() == "1")
                {
                    pageXSModel.IsCloseOrShow = true;
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;
                }

                //轮播类型
                pageXSModel.PlayType = XmlHelper.PlayType();
                
                //加载播放模式
                pageXSModel.PlayMode = XmlHelper.PlayMode();                

                //加载列表中待播放文件
                // The list is assigned before PlayModeFile, so the file list exists when the
                // selected file is set.
                pageXSModel.ImageList = XmlHelper.GetPlayFiles();

                //加载播放文件
                pageXSModel.PlayModeFile = XmlHelper.PlayModeFile();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 自定义
        /// </summary>
        public void ZiDingYiClick()
        {
            try
            {
                // The loop and the device loop modes are stopped before the dialog opens, so they
                // stay off even if the user cancels.
                App.StopLoop();

                SetVideoStop();

                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                // Videos, GIFs and pictures are offered; the extension check below decides which
                // path each one takes.
                dialog.Filter = "Files|*.jpg;*.png;*.bmp;*.gif;*.avi;*.mp4;";
                dialog.InitialDirectory = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + "/LocalVideo/";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FileInfo fInfo = new FileInfo(dialog.FileName);
                    // The limit is 1 GB (1024 * 1024 * 1024 bytes). Anything larger is rejected
                    // before it is copied.
                    if (fInfo.Length > 1024 * 1024 * 1024)//文件大于1GB
                    {
                        Message.Show(App.Current.FindResource("Txt_媒体文件最大支持1GB").ToString());
                        return;
                    }

                    PlayFile playfile = new PlayFile();

                    // The name is lowercased first, so .MP4 or .Gif also match; GIFs take the copy
                    // path with the videos rather than the PageTZ dialog used for pictures.
                    if (dialog.FileName.ToLower().EndsWith(".mp4") || dialog.FileName.ToLower().EndsWith(".avi")|| dialog.FileName.ToLower().EndsWith(".gif"))
                    {
                        VideoHelper.GetMovWidthAndHeight(dialog.FileName, out int? width, out int? height);
                        // A file is rejected when it fits neither 1920x1080 nor 1080x1920. For
                        // example, 2560x1080 fails. If both dimensions come back null, the lifted
                        // comparisons are false and the file passes.
                        if((width > 1920 || height > 1080) && (width > 1080 || height > 1920))
                        {
                            Message.Show(App.Current.FindResource("Txt_仅支持1920*1080P及以下分辨率显示").ToString());
                            return;
                        }

                        //视频文件复制到LocalVideo文件夹下
                        string extName = System.IO.Path.GetExtension(dialog.FileName).ToLower();
                        // The name is a timestamp down to the millisecond, for example
                        // 240105143000123.mp4, so copies made within the same second do not
                        // collide.
                        string newFileName = System.DateTime.Now.ToString("yyMMddHHmmssfff") + extName;
                        string newFileFullPath = AppDomain.CurrentDomain.BaseDirectory.Replace("\\", "/") + "LocalVideo/" + newFileName;

                        // File.Copy does not overwrite, so a name clash throws and the whole
                        // selection ends in the log.
                        System.IO.File.Copy(dialog.FileName, newFileFullPath);
                        // The stored URL is relative to the application folder with a leading
                        // slash, the same form the configured default paths use.
                        string directoryUrl = "/LocalVideo/" + newFileName;

                        pageXSModel.OpenFileUrl = directoryUrl;

                        playfile.FileUrl = directoryUrl;
                    }
                    else
                    {
                        // Pictures go through the PageTZ dialog instead of being copied; a dialog
                        // that does not return true leaves the current file unchanged.
                        PageTZ pageTZ = new PageTZ(dialog.FileName);
                        if(pageTZ.ShowDialog() != true)
                        {
                            return;
                        }

                        // OpenFileUrl keeps the original path, while the play file takes the URL
                        // the dialog returns.
                        pageXSModel.OpenFileUrl = dialog.FileName;

                        playfile.FileUrl = pageTZ.ImageVideoUrl;
                    }

                    // PlayOrder 5 sets custom choices apart from 0 for the default video and 1 to
                    // 4 for the S1–S4 pictures.
                    playfile.PlayOrder = 5;
                    playfile.PlayMode = App.PlayModeWay.自定义模式.ToString();

                    // Replacing CurrentFile is what CurrentPlayFiles_PropertyChanged reacts to,
                    // copying the custom mode into pageXSModel.PlayMode; nothing is written to the
                    // XML until SubmitClick.
                    App.shareData.CurrentPlayFiles.CurrentFile = playfile;

                    App.CheckImageVideoType(XSIV);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="met"></param>
        public void SubmitClick(MediaElement met)
        {
            try
            {
                // Nothing is saved when no device is connected; the user only gets a message.
                if (App.IsConnection)//已经连接设备
                {
                    // pf is read once, so the same object reaches ChangeTerminal_CurrentPlayFile
                    // at the end even if the calls in between replace CurrentFile.
                    PlayFile pf = App.shareData.CurrentPlayFiles.CurrentFile;
                    if (pf != null)
                    {
                        // The mode stored on the file decides the branch: a default file only
                        // updates SysInfo.xml, and any other mode is treated as custom and is also
                        // added to PlayFiles.xml.
                        if (pf.PlayMode == App.PlayModeWay.默认设置.ToString())
                        {
                            XmlHelper.WriteInfo(strUrl, "PlayMode", App.PlayModeWay.默认设置.ToString());                          

                            pageXSModel.PlayModeFile = pf.FileUrl;
                            XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);

                            App.InitPlayFile();
                        }
                        else//自定义模式
                        {
                            XmlHelper.WriteInfo(strUrl, "PlayMode", App.PlayModeWay.自定义模式.ToString());

                            //更新播放文件
                            pageXSModel.PlayModeFile = pf.FileUrl;
                            XmlHelper.WriteInfo(strUrl, "PlayModeFile", pageXSModel.PlayModeFile);

                            //添加设置文件到List列表中
                            XmlHelper.WritePlayFileInfo(strPlayFileUrl, "sys", pageXSModel.PlayModeFile);

                            App.InitPlayFile();

                            // Copied after InitPlayFile, so the model gets the list as it stands
                            // after that call.
                            pageXSModel.CurrentPlayFiles.PlayFileList = App.shareData.CurrentPlayFiles.PlayFileList;

                            pageXSModel.ImageList = XmlHelper.GetPlayFiles();
                        }

                        App.ChangeTerminal_CurrentPlayFile(pf);

                        Message.Show(App.Current.FindResource("Txt_设置成功").ToString());
                    }
                    else
                    {
                        Message.Show(App.Current.FindResource("Txt_您未操作任何设置文件，或您的操作已超时，请重新设置").ToString());
                    }
                }
                else
                {
                    Message.Show(App.Current.FindResource("Txt_设备未连接，请检查设备连接状态").ToString());
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 默认设置
        /// </summary>
        private void DefaultSettingClick()
        {
            try
            {
                App.StopLoop();

                SetVideoStop();

                // Unlike S1Click to S4Click, this writes the default mode and file to SysInfo.xml
                // at once and then calls App.InitPlayFile, instead of only setting CurrentFile and
                // waiting for SubmitClick.
                PlayFile pf = new PlayFile();
                pf.FileUrl = App.config_Info.Video_MoRen_File;
                // Order 0 marks the default video; the four picture handlers use 1 to 4.
                pf.PlayOrder = 0;
                pf.PlayMode = App.PlayModeWay.默认设置.ToString();


                XmlHelper.WriteInfo(strUrl, "PlayMode", App.PlayModeWay.默认设置.ToString());

                pageXSModel.PlayModeFile = pf.FileUrl;
                XmlHelper.WriteInfo(strUrl, "PlayModeFile", pf.FileUrl);

                App.InitPlayFile();

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// Previews the first default picture, the same file the constructor loaded into MoRen1,
        /// with PlayOrder 1 and the default mode; nothing is saved until SubmitClick. S2Click to
        /// S4Click repeat these steps with pictures 2 to 4.
        /// </summary>
        public void S1Click()
        {
            try
            {
                App.StopLoop();

                SetVideoStop();

                PlayFile pf = new PlayFile();
                pf.FileUrl = App.config_Info.Jpg_MoRen1_File;
                pf.PlayOrder = 1;
                pf.PlayMode = App.PlayModeWay.默认设置.ToString();

                App.shareData.CurrentPlayFiles.CurrentFile = pf;

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public void S2Click()
        {
            try
            {
                App.StopLoop();

                SetVideoStop();

                PlayFile pf = new PlayFile();
                pf.FileUrl = App.config_Info.Jpg_MoRen2_File;
                pf.PlayOrder = 2;
                pf.PlayMode = App.PlayModeWay.默认设置.ToString();

                App.shareData.CurrentPlayFiles.CurrentFile = pf;

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public void S3Click()
        {
            try
            {
                App.StopLoop();

                SetVideoStop();

                PlayFile pf = new PlayFile();
                pf.FileUrl = App.config_Info.Jpg_MoRen3_File;
                pf.PlayOrder = 3;
                pf.PlayMode = App.PlayModeWay.默认设置.ToString();

                App.shareData.CurrentPlayFiles.CurrentFile = pf;

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public void S4Click()
        {
            try
            {
                App.StopLoop();

                SetVideoStop();

                PlayFile pf = new PlayFile();
                pf.FileUrl = App.config_Info.Jpg_MoRen4_File;
                pf.PlayOrder = 4;
                pf.PlayMode = App.PlayModeWay.默认设置.ToString();

                App.shareData.CurrentPlayFiles.CurrentFile = pf;

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 把视频的循环和随机设置关闭
        /// </summary>
        public void SetVideoStop()
        {
            // Has no try of its own, and every caller wraps it, so a failure here skips the
            // caller's remaining steps. Setting the shared type to off triggers the change
            // handler, which copies it into pageXSModel.PlayType, the value saved next.
            App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.关闭.ToString();

            XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);

            // Both device modes are sent as 0, so the device side matches the off state saved
            // above.
            ADBFileHelper.Set_VideoLoopMode(0);

            ADBFileHelper.Set_VideoRandomMode(0);
        }

        public void SetClick()
        {
            try
            {
                // Cropping is refused for .mp4 and .avi previews. The check reads XSIV.SourceUrl,
                // so if no preview has loaded, the exception ends in the message box below.
                if (XSIV.SourceUrl.EndsWith(".mp4") || XSIV.SourceUrl.EndsWith(".avi"))
                {
                    Message.Show(App.Current.FindResource("Txt_视频文件不支持裁剪").ToString());
                    return;
                }

                App.StopLoop();

                SetVideoStop();

                // SourceUrl is appended to StartupPath with no separator, matching the
                // slash-prefixed relative URLs used elsewhere.
                PageTZ pageTZ = new PageTZ(System.Windows.Forms.Application.StartupPath + XSIV.SourceUrl);
                if (pageTZ.ShowDialog() != true)
                {
                    return;
                }

                PlayFile pf = new PlayFile();
                pf.FileUrl = pageTZ.ImageVideoUrl;
                // A cropped result counts as a custom file with PlayOrder 5, just like a file
                // picked in ZiDingYiClick.
                pf.PlayOrder = 5;
                pf.PlayMode = App.PlayModeWay.自定义模式.ToString();

                App.shareData.CurrentPlayFiles.CurrentFile = pf;

                App.CheckImageVideoType(XSIV);
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs the stack trace and also shows the
                // message to the user.
                LogHelper.Error(ex.StackTrace);
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 显示或关闭设备屏幕
        /// </summary>
        /// <param name="switchButton"></param>
        public void IsCloseOrShowClick(Panuon.UI.Silver.Switch switchButton)
        {
            try
            {
                string isshow = "0";

                // The switch state drives three things together: the model flag, the device screen
                // through ADBFileHelper (1 on, 0 off), and the saved "1"/"0" that LoadConfig reads
                // back.
                if (switchButton.IsChecked == true)
                {
                    pageXSModel.IsCloseOrShow = true;
                    isshow = "1";

                    ADBFileHelper.Set_OpenOrCloseScreen(1);
                }
                else
                {
                    pageXSModel.IsCloseOrShow = false;
                    isshow = "0";

                    ADBFileHelper.Set_OpenOrCloseScreen(0);
                }

                XmlHelper.WriteInfo(strUrl, "IsCloseOrShow", isshow);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 主播放内容加载时
        /// </summary>
        /// <param name="imageVideo"></param>
        public void GridMainVideoLoad(ImageVideo imageVideo)
        {
            try
            {
                // Stores the control for every later handler that refreshes the preview or reads
                // its source.
                XSIV = imageVideo;

                // Half of the 250 size: 250 / 2 = 125 in integer arithmetic.
                imageVideo.CornerRadius = 250 / 2;
                imageVideo.MyWidth = 250;
                imageVideo.MyHeight = 250;
                imageVideo.CPUWarnValue = 80;

                // A null CurrentFile throws here, so the page name and the type check below are
                // skipped and only logged.
                if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.EndsWith("mp4") || App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.EndsWith("avi"))
                {
                    // Resumes a video from the position kept in App.CurrentTimSpan, then clears
                    // that value so the saved position is applied once.
                    imageVideo.MyVideo.Position = App.CurrentTimSpan;
                    App.CurrentTimSpan = new TimeSpan(0, 0, 0);

                }
                App.CurrentPage = "PageXS";

                App.CheckImageVideoType(imageVideo);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 循环播放
        /// </summary>
        /// <param name="switchButton"></param>
        public void XunHuanClick(Panuon.UI.Silver.Switch switchButton)
        {
            try
            {
                if (switchButton.IsChecked == true)
                {
                    App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.循环播放.ToString();
                }

                else
                {
                    // Turning loop off falls back to whichever other mode is still on: random
                    // before automatic, otherwise off.
                    if (pageXSModel.RandomPlay)
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.随机播放.ToString();
                    }
                    else if (pageXSModel.AutomaticLoopPlaySwitch)
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.自动循环播放.ToString();
                    }
                    else
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.关闭.ToString();
                    }
                }


                // Saves pageXSModel.PlayType, which the change handler has just set from the
                // shared value.
                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);

                App.InitPlayFile();

                // Only a switched-on loop starts ordered playback; switching off calls StopLoop
                // whatever fallback type was chosen above.
                if (switchButton.IsChecked == true)
                    App.OrderStartLoop();
                else
                    App.StopLoop();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 随机播放
        /// </summary>
        /// <param name="switchButton"></param>
        public void RandomClick(Panuon.UI.Silver.Switch switchButton)
        {
            try
            {
                if (switchButton.IsChecked == true)
                {
                    App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.随机播放.ToString();
                }

                else
                {
                    // Mirrors XunHuanClick: with random off, loop takes precedence over automatic.
                    if (pageXSModel.LoopPlay)
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.循环播放.ToString();
                    }
                    else if (pageXSModel.AutomaticLoopPlaySwitch)
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.自动循环播放.ToString();
                    }
                    else
                    {
                        App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.关闭.ToString();
                    }
                }

                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);

                App.InitPlayFile();

                // Switching on starts App.RandomStartLoop rather than OrderStartLoop.
                if (switchButton.IsChecked == true)
                    App.RandomStartLoop();
                else
                    App.StopLoop();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 主页加载时执行
        /// </summary>
        public void MainLoad()
        {
            try
            {
                // LoadConfig catches its own errors, so this catch only sees what escapes it.
                LoadConfig();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public void MainUnLoad()
        {

        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static BitmapSource LoadImage(string path)
        {
            // ImageHelper reads the whole picture and closes the file again at once.
            return ImageHelper.LoadImage(path);
        }

        /// <summary>
        /// 自动切换播放
        /// </summary>
        /// <param name="switchButton"></param>
        private void AutomaticLoopPlayClick(Panuon.UI.Silver.Switch switchButton)
        {
            // This handler has no try, so an exception from the timer or the XML write reaches the
            // command's caller. Switching on stops ordered or random loops first, so only the
            // timer drives the switching.
            if (switchButton.IsChecked == true)
            {
                //停止循环或随机播放
                App.StopLoop();

                //开始自动切换播放
                App.automaticLoopPlay.timer.Start();

                App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.自动循环播放.ToString();
                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
            }
            else
            {
                //停止自动切换播放
                App.automaticLoopPlay.timer.Stop();
                // Stopping also sets PlayFile_Index back to 0, while starting leaves the index as
                // it is.
                App.automaticLoopPlay.PlayFile_Index = 0;

                App.shareData.CurrentPlayFiles.PlayType = App.PlayTypeWay.关闭.ToString();
                XmlHelper.WriteInfo(strUrl, "PlayType", pageXSModel.PlayType);
            }
        }

        /// <summary>
        /// 视频设置模式单选按钮切换
        /// </summary>
        /// <param name="radioButton"></param>
        public void PlayModeSelectClick(PURadioButton radioButton)
        {
            try
            {
                // The button is recognised by its displayed text against the localized resource,
                // so any other content counts as custom mode.
                if (radioButton.Content.ToString() == App.Current.FindResource("Txt_默认设置").ToString())
                {
                    pageXSModel.PlayMode = App.PlayModeWay.默认设置.ToString();
                    XmlHelper.WriteInfo(strUrl, "PlayMode", App.PlayModeWay.默认设置.ToString());

                    // DefaultSettingClick writes PlayMode again and also resets the file and the
                    // loops; choosing custom only records the mode and leaves the current file as
                    // it is.
                    DefaultSettingClick();
                }
                else
                {
                    pageXSModel.PlayMode = App.PlayModeWay.自定义模式.ToString();
                    XmlHelper.WriteInfo(strUrl, "PlayMode", App.PlayModeWay.自定义模式.ToString());
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-178:" + ex.Message);
            }
        }
    }
}
