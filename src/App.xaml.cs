/*
 * Runs the desktop side of a sensor display device. At startup it sets the config paths, allows
 * one instance through a named mutex, may check for updates and starts the hardware reader;
 * InitData then builds the shared reading state, the language, the playlist and the timers before
 * the main window opens. A 1 s dispatcher timer polls the device over ADB. Once per connection it
 * wakes the screen, sends the current file, pushes newer APK or OTA packages and copies the
 * playlist files. One of three rotation timers sets shareData.CurrentPlayFiles.CurrentFile; its
 * PropertyChanged maps the file to a reading, and CheckImageVideoType updates the page control and
 * the device. A 5 s thread-pool timer refreshes the readings and sends them on, and all of this
 * shares static state such as shareData, config_Info, the timers, CurrentPage, IsConnection and
 * StopCheckConnection.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;
using WFanManager.UserControls;
using WFanManager.Base;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;
using System.Threading;
using WFanManager.ViewModel;
using System.Timers;
using AutoUpdater.Base;
using Panuon.UI.Silver;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Threading;
using System.Reflection;

namespace WFanManager
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds the unit label exactly as it was last assigned through Temperature; only the
        /// setter writes it.
        /// </summary>
        private static string _Temperature;//温度单位
        /// <summary>
        /// Kept in a field so the named single-instance mutex, created with initial ownership in
        /// CheckSingle, stays referenced for as long as the App object lives.
        /// </summary>
        private Mutex mutex;
        /// <summary>
        /// True once the device poll has done its one-time work (screen on, current file, update
        /// checks) for the current connection. Timer_CheckSheBei_Tick clears it whenever the device
        /// is not found, so a reconnect repeats that work.
        /// </summary>
        public bool isPushData;
        /// <summary>
        /// Next position in PlayFileList for the ordered rotation. It starts at 0 and
        /// TimerOrderPlay_Tick advances and wraps it; nothing else resets it, so a restarted
        /// rotation resumes where it stopped.
        /// </summary>
        private int orderPlayIndex;
        /// <summary>
        /// A static struct field, so Init_Config_Info writes straight into it. The paths start with
        /// a slash and are later prefixed with the base directory or startup path.
        /// </summary>
        public static Config_Info config_Info;
        /// <summary>
        /// 当前暂停页面
        /// </summary>
        public static string CurrentPage = "";
        /// <summary>
        /// 当前暂停运行时间
        /// </summary>
        public static TimeSpan CurrentTimSpan = new TimeSpan(0, 0, 0);
        /// <summary>
        /// 设备是否已经连接
        /// </summary>
        public static bool IsConnection = false;
        /// <summary>
        /// Device poll timer, set to 1 s and started in ConnectSheBei; it ticks on the UI
        /// dispatcher.
        /// </summary>
        DispatcherTimer Timer_CheckSheBei = new DispatcherTimer();
        /// <summary>
        /// A System.Timers.Timer, so its Elapsed handler runs on a thread-pool thread rather than
        /// the UI dispatcher. GetShareData sets it to 5 s.
        /// </summary>
        private static System.Timers.Timer Timer_GetShareData = new System.Timers.Timer();
        /// <summary>
        /// InitData starts at most one of the rotation timers by play type, and OrderStartLoop and
        /// RandomStartLoop stop all three before starting theirs.
        /// </summary>
        public static DispatcherTimer Timer_OrderPlay = new DispatcherTimer();//顺序播放Timer
        public static DispatcherTimer Timer_RandomPlay = new DispatcherTimer();//随机播放Timer

        /// <summary>
        /// Set on suspend and cleared on resume. While it is true, every rotation tick and the
        /// device poll return at once, and Timer_GetShareData_Elapsed sends nothing to the device.
        /// </summary>
        public static bool StopCheckConnection = false;//是否检测设备

        /// <summary>
        /// 配置文件信息
        /// </summary>
        public struct Config_Info
        {
            public string SysInfo_File;
            public string PlayFiles_File;
            /// <summary>
            /// The video and the four images below make up the built-in rotation list. The four
            /// image file names also decide, by suffix match, which reading is overlaid on a shown
            /// file.
            /// </summary>
            public string Video_MoRen_File;
            public string Jpg_MoRen1_File;
            public string Jpg_MoRen2_File;
            public string Jpg_MoRen3_File;
            public string Jpg_MoRen4_File;
        }

        /// <summary>
        /// 自动循环播放属性
        /// </summary>
        public class AutomaticLoopPlay
        {
            /// <summary>
            /// Incremented before each use and reset to 1 at the end of the list, so with the five
            /// built-in entries the ticks show entries 1, 2, 3, 4, 1 and the timer never selects
            /// entry 0.
            /// </summary>
            public int PlayFile_Index = 0;
            public DispatcherTimer timer = new DispatcherTimer();
            public List<string> PlayFile_List = new List<string>();
        }
        /// <summary>
        /// One shared instance. InitData fills its list and attaches its tick handler.
        /// </summary>
        public static AutomaticLoopPlay automaticLoopPlay = new AutomaticLoopPlay();

        /// <summary>
        /// Stays null until InitData creates it. The Temperature setter, ZhongWen, YingWen and
        /// every tick dereference it, so none of them may run before that point.
        /// </summary>
        public static ShareData shareData { get; set; }
        /// <summary>
        /// 温度单位
        /// </summary>
        public static string Temperature
        {
            get { return _Temperature; }
            set
            {
                // Either Celsius label picks ℃. Any other value, including null, picks ℉. Only the
                // unit strings change here; no value is converted.
                if (value == "摄氏度/℃" || value =="Centigrade/℃")
                {
                    shareData.CpuWenDu.DataUnit = "℃";
                    shareData.CpuHxWenDu.DataUnit = "℃";
                }
                else
                {
                    shareData.CpuWenDu.DataUnit = "℉";
                    shareData.CpuHxWenDu.DataUnit = "℉";
                }
                // Only the CpuWenDu change is announced to bindings, after both units are set.
                shareData.RaisePropertyChanged("CpuWenDu");
                _Temperature = value;
            }
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Suspend and Resume are handled; every other power mode leaves the flag as it
            // is.
            switch (e.Mode)
            {
                case PowerModes.Suspend:
                    //系统准备进入睡眠模式

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The flag is set through the dispatcher, and then the UI thread is held
                        // for about one second in two 500 ms sleeps. Ticks queued behind this
                        // action see the flag and return.
                        StopCheckConnection = true;
                        Thread.Sleep(500);
                        Thread.Sleep(500);
                    }));
                    break;
                case PowerModes.Resume:
                    // Resume clears the flag directly on the thread that raised the event, so the
                    // next tick of each timer runs again.
                    StopCheckConnection = false;
                    break;
            }
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr FindWindow(string classname, string captionName);

        [DllImport("User32.dll")]
        static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Startup order matters: the config paths come before anything that reads the XML
                // or the video paths, and InitData creates shareData before the main window opens.
                SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;

                // The logged version comes from the file version info of the entry assembly's file
                // on disk.
                string fileName = System.Reflection.Assembly.GetEntryAssembly().Location;
                FileVersionInfo info = FileVersionInfo.GetVersionInfo(fileName);

                LogHelper.Debug("Version="+info.ProductVersion);

                //删除log日志
                Del_LogDirectory();
                //初始化配置文件
                Init_Config_Info();
                //检测单例运行
                CheckSingle();
                //自动更新
                if (XmlHelper.SoftwareUpdate() == "自动更新" || XmlHelper.SoftwareUpdate() == "Automatic Update")
                    Updater.CheckUpdateStatus();
                //启动计算机参数对象
                OpenHardwareMonitor();
                //获取系统参数
                InitData();
                //设置本地数据
                GetShareData();

                // Reached only when every step above returned. If CheckSingle found another
                // instance, the process has already exited by this point.
                MainWindow mainWindow = new MainWindow();
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                LogHelper.Error("应用初始化发送错误App.xaml.cs63:" + ex.Message);
                // No window was shown, so the program ends instead of running on unseen and
                // holding the single-instance mutex.
                Shutdown();
            }
        }

        /// <summary>
        /// 修改语言配置信息
        /// </summary>
        private void Chang_SystemLanguageConfig()
        {
            // A relative path, so it is resolved against the current working directory rather than
            // the application's base directory.
            string ini_file = "install_setting.ini";
            if (File.Exists(ini_file))
            {
                StreamReader streamReader = new StreamReader(ini_file);
                string LineText;
                while ((LineText = streamReader.ReadLine()) != null)
                {
                    // Only the line right after the [ChangeLanguage] header is read. For example,
                    // "Language = CN" splits to " CN", loses its spaces and becomes "CN"; any
                    // other value writes English.
                    if (LineText == "[ChangeLanguage]")
                    {
                        LineText = streamReader.ReadLine();
                        // A line after the header with no '=' or no following line throws here.
                        // InitData's catch then logs the error and skips the remaining InitData
                        // steps.
                        if (LineText.Split('=')[1].Replace(" ", "") == "CN")
                            XmlHelper.WriteInfo(AppDomain.CurrentDomain.BaseDirectory + config_Info.SysInfo_File, "Language", "简体中文");
                        else
                            XmlHelper.WriteInfo(AppDomain.CurrentDomain.BaseDirectory + config_Info.SysInfo_File, "Language", "English");
                    }
                }
                streamReader.Close();
                // Deleting the file after reading means the language switch it carries is applied
                // on one start only.
                File.Delete(ini_file);
            }
        }

        /// <summary>
        /// 初始化系统语言
        /// </summary>
        public static void Set_SystemLanguage()
        {
            // Any stored language other than 简体中文 falls through to the English branch.
            if (XmlHelper.Language() == "简体中文")
            {
                var existingResourceDict = Current.Resources.MergedDictionaries.ToList()
                                   .FirstOrDefault(d => d.Source?.OriginalString == "Assets/Language/zh-cn.xaml");
                // Removing and re-adding moves the dictionary to the end of MergedDictionaries.
                // WPF resolves a key from the last merged dictionary that has it, so this
                // language's strings take precedence over the other one's.
                Current.Resources.MergedDictionaries.Remove(existingResourceDict);
                Current.Resources.MergedDictionaries.Add(existingResourceDict);
                // ZhongWen replaces every reading object and resets the temperature units to ℃.
                // That is why Temperature is reapplied from the XML afterwards.
                ZhongWen();
            }
            else
            {
                var existingResourceDict = Current.Resources.MergedDictionaries.ToList()
                                    .FirstOrDefault(d => d.Source?.OriginalString == "Assets/Language/en-us.xaml");
                Current.Resources.MergedDictionaries.Remove(existingResourceDict);
                Current.Resources.MergedDictionaries.Add(existingResourceDict);
                YingWen();
            }
            // Must run after ZhongWen or YingWen, because the setter writes units into the reading
            // objects those methods just created.
            Temperature = XmlHelper.TemperatureUnit();
        }

        /// <summary>
        /// 检测是否是单例运行
        /// </summary>
        public void CheckSingle()
        {
            try
            {
                // The mutex is named by SysName. With initiallyOwned true, ret comes back false
                // when another process already created a mutex of that name.
                mutex = new Mutex(true, XmlHelper.SysName(), out bool ret);

                if (ret == false)
                {
                    ActivateOtherWindow();
                    // Environment.Exit ends the process at once with code 0, so none of the
                    // remaining startup steps run in the second instance.
                    System.Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and startup continues as if this were the only instance.
                LogHelper.Error("单例运行检测发生错误App.xaml.cs80:" + ex.Message);
            }
        }

        /// <summary>
        /// 其他窗口置顶
        /// </summary>
        private static void ActivateOtherWindow()
        {
            //找到此软件窗体
            // Looks the window up by its caption. This assumes the main window title equals
            // SysName().
            IntPtr ParenthWnd = FindWindow(null, XmlHelper.SysName());

            // FindWindow returns IntPtr.Zero when no top-level window has that caption, and then
            // nothing is activated.
            if (ParenthWnd != IntPtr.Zero)
            {
                //处理最小化
                ShowWindowAsync(ParenthWnd, 1);//1表示SW_SHOWNORMAL，正常状态显示
                                               //显示。
                SetForegroundWindow(ParenthWnd);//显示到最前

            }
        }

        /// <summary>
        /// 初始化配置文件信息
        /// </summary>
        public void Init_Config_Info()
        {
            // Base directory paths are joined to these strings by plain concatenation, so each one
            // keeps its leading slash.
            config_Info.SysInfo_File = "/Xml/SysInfo.xml";
            config_Info.PlayFiles_File = "/Xml/PlayFiles.xml";
            config_Info.Video_MoRen_File = "/LocalVideo/logo230313.mp4";
            config_Info.Jpg_MoRen1_File = "/LocalVideo/media1.jpg";
            config_Info.Jpg_MoRen2_File = "/LocalVideo/media2.jpg";
            config_Info.Jpg_MoRen3_File = "/LocalVideo/media3.jpg";
            config_Info.Jpg_MoRen4_File = "/LocalVideo/media4.jpg";
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            try
            {
                // Runs powercfg on a pool thread so startup does not wait for that process to
                // finish.
                Task.Run(() =>
                {
                    RunCMD("WFanManager.exe");
                });
                //1、关闭ADB
                CloseADB();

                //1-1、是否需要修改语言
                Chang_SystemLanguageConfig();
               
                //4、检测设备连接
                ConnectSheBei();

                //5、清空共享内存变量
                shareData = new ShareData();
                // shareData is created only here, after ConnectSheBei has already started the poll
                // timer. Set_SystemLanguage below fills its reading objects.
                shareData.CurrentPlayFiles = new PlayFiles();
                // Attached before InitPlayFile, so the first CurrentFile assignment there already
                // updates CurrentShowData.
                shareData.CurrentPlayFiles.PropertyChanged += CurrentPlayFiles_PropertyChanged;
                // A language change replaces the readings, so the shown one is picked again.
                MessageBus.Instance.Subscribe("LanguageChange", data => Change_CurrentPlayFile(shareData.CurrentPlayFiles.CurrentFile));

                //6、设置软件语言
                Set_SystemLanguage();

                //7、初始化播放列表
                InitPlayFile();

                //8、初始化自动播放定时器
                Timer_OrderPlay.Tick += new EventHandler(TimerOrderPlay_Tick);
                // Both rotations start at 30 s. Their ticks then set the interval per file: 0 for
                // a video, 30 s (ordered) or 60 s (random) for an image.
                Timer_OrderPlay.Interval = TimeSpan.FromSeconds(30);
                Timer_RandomPlay.Tick += new EventHandler(TimerRandomPlay_Tick);
                Timer_RandomPlay.Interval = TimeSpan.FromSeconds(30);
                //自动循环播放
                automaticLoopPlay.PlayFile_List.Clear();
                // Index 0 is the built-in video and indexes 1 to 4 are the four images, in the
                // same order as config_Info.
                automaticLoopPlay.PlayFile_List.Add(config_Info.Video_MoRen_File);
                automaticLoopPlay.PlayFile_List.Add(config_Info.Jpg_MoRen1_File);
                automaticLoopPlay.PlayFile_List.Add(config_Info.Jpg_MoRen2_File);
                automaticLoopPlay.PlayFile_List.Add(config_Info.Jpg_MoRen3_File);
                automaticLoopPlay.PlayFile_List.Add(config_Info.Jpg_MoRen4_File);
                automaticLoopPlay.PlayFile_Index = 0;
                automaticLoopPlay.timer.Tick += TimerAutomaticLoopPlay_Tick;
                // The automatic loop changes files every 5 s and never adjusts its interval.
                automaticLoopPlay.timer.Interval = TimeSpan.FromSeconds(5);

                // PlayType is a string compared with the enum member names, so the XML must hold
                // those exact names. 关闭 or any unknown value stops all three timers.
                if (shareData.CurrentPlayFiles.PlayType == PlayTypeWay.循环播放.ToString())
                    Timer_OrderPlay.Start();
                else if (shareData.CurrentPlayFiles.PlayType == PlayTypeWay.随机播放.ToString())
                    Timer_RandomPlay.Start();
                else if(shareData.CurrentPlayFiles.PlayType == PlayTypeWay.自动循环播放.ToString())
                    automaticLoopPlay.timer.Start();
                else
                {
                    if(Timer_OrderPlay.IsEnabled)
                        Timer_OrderPlay.Stop();
                    if(Timer_RandomPlay.IsEnabled)
                        Timer_RandomPlay.Stop();
                    if (automaticLoopPlay.timer.IsEnabled)
                        automaticLoopPlay.timer.Stop();
                }

                //9、判断开机自启
                if (XmlHelper.IsOpenStart() == "1")
                {
                    // Only the string "1" enables start with Windows; every other value, including
                    // an empty setting, disables it.
                    SystemOperate.SetAutoRun(true);
                }
                else
                {
                    SystemOperate.SetAutoRun(false);
                }
            }
            catch(Exception ex)
            {
                // Only the message is logged, and every step after the one that threw is skipped,
                // for example the timer set-up.
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// 关闭时间轮播
        /// </summary>
        public static void StopLoop()
        {
            // Stops all three rotations. Start on a DispatcherTimer restarts its countdown, so the
            // callers below get a fresh interval.
            Timer_OrderPlay.Stop();
            Timer_RandomPlay.Stop();
            automaticLoopPlay.timer.Stop();
        }

        /// <summary>
        /// 从新开启顺序播放
        /// </summary>
        public static void OrderStartLoop()
        {
            // Interval may still be 0 from a video shown earlier, and then the first tick comes at
            // once. orderPlayIndex is not reset here.
            StopLoop();
            Timer_OrderPlay.Start();
        }

        /// <summary>
        /// 重新开启随机循环
        /// </summary>
        public static void RandomStartLoop()
        {
            StopLoop();
            Timer_RandomPlay.Start();
        }

        /// <summary>
        /// 初始化播放设置列表
        /// </summary>
        public static void InitPlayFile()
        {
            try
            {
                // 1、设置当前播放类型|PC播放 为 默认播放模式
                PlayFile currentFiles = new PlayFile();
                // The current file comes from the stored play-mode settings and gets PlayOrder 0,
                // apart from the numbered list entries.
                currentFiles.FileUrl = XmlHelper.PlayModeFile();
                currentFiles.PlayOrder = 0;
                currentFiles.PlayMode = XmlHelper.PlayMode();
                // 2、获取本地文件播放列表 | PC播放 为用户选择播放文件
                List<string> list = XmlHelper.GetPlayFiles();
                List<PlayFile> playFiles = new List<PlayFile>();
                // For example, ["/LocalVideo/a.jpg", "/LocalVideo/b.mp4"] gives PlayOrder 1 and 2.
                // The thumbnail of b comes from the video, and a is loaded as an image.
                for (int i = 0; i < list.Count; i++)
                {
                    PlayFile playFile = new PlayFile();
                    playFile.FileUrl = list[i];
                    playFile.PlayOrder = i + 1;
                    playFile.PlayMode = PlayModeWay.自定义模式.ToString();
                    // EndsWith here is case-sensitive, so a name ending in "MP4" takes the image
                    // branch.
                    if(playFile.FileUrl.EndsWith("mp4")|| playFile.FileUrl.EndsWith("avi"))
                        playFile.ImageUrl =ImageHelper.GetVideoImageByPath(AppDomain.CurrentDomain.BaseDirectory+ playFile.FileUrl);
                    else
                        playFile.ImageUrl =ImageHelper.LoadImage(AppDomain.CurrentDomain.BaseDirectory+ playFile.FileUrl);
                    playFile.ImageText = "";
                    playFiles.Add(playFile);
                }

                // This assignment raises PropertyChanged, and CurrentPlayFiles_PropertyChanged
                // maps the file to its reading before the list is set.
                shareData.CurrentPlayFiles.CurrentFile = currentFiles;
                shareData.CurrentPlayFiles.PlayType= XmlHelper.PlayType();
                // The list is replaced as a whole, not merged. orderPlayIndex is not touched, so a
                // shorter list is handled by the wrap-around check in TimerOrderPlay_Tick.
                shareData.CurrentPlayFiles.PlayFileList = playFiles;
            }
            catch (Exception ex)
            {
                LogHelper.Error("初始化播放列表App.xaml.cs247：" + ex.Message);
            }
        }

        /// <summary>
        /// 检测设备连接
        /// </summary>
        public void ConnectSheBei()
        {
            // One-second poll. Setting IsEnabled and calling Start both start a DispatcherTimer,
            // so the Start call has no further effect.
            Timer_CheckSheBei.Interval = TimeSpan.FromSeconds(1);
            Timer_CheckSheBei.Tick += Timer_CheckSheBei_Tick;
            Timer_CheckSheBei.IsEnabled = true;
            Timer_CheckSheBei.Start();
        }
        /// <summary>
        /// 轮循检测设备
        /// </summary>
        private void Timer_CheckSheBei_Tick(object sender, EventArgs e)
        {
            // While the system is suspending, no ADB call is made at all, not even the connection
            // check.
            if (StopCheckConnection)
                return;
            // A device that is gone gets screen-on, the current file, updates and the files
            // again when it is back.
            if (!CheckSheBei())
            {
                // Clearing the flag makes the next successful poll repeat the whole one-time
                // sequence below.
                isPushData = false;
                return;
            }
            try
            {
                // Once the one-time work has run for this connection, later ticks only do the
                // connection check above.
                if (isPushData)
                    return;


                //刷新可视化图像
                ADBFileHelper.Set_OpenOrCloseScreen(1);//亮屏
                // Sends the current file on each new connection; ChangeTerminal_CurrentPlayFile
                // also pushes the file first.
                ChangeTerminal_CurrentPlayFile(shareData.CurrentPlayFiles.CurrentFile);


                byte[] byteversion = ADBFileHelper.Get_TerminalVersion();
                // The terminal's reply is decoded with the system default encoding and its
                // trailing NUL bytes are trimmed, so the string can be parsed as an integer.
                string terminalApkVersion = System.Text.Encoding.Default.GetString(byteversion).TrimEnd('\0');
                string apkVersion = XmlHelper.ReadFanVersion();
                LogHelper.Debug("OtaApkVersion=" + apkVersion + ",TerminalApkVersion=" + terminalApkVersion);
                // The APK is pushed only when both strings parse as integers and the local one is
                // higher. For example, local "12" and terminal "11" push, while a non-numeric
                // reply skips the step.
                if (int.TryParse(apkVersion, out int apk) && int.TryParse(terminalApkVersion, out int tApk))
                    if (apk > tApk)
                    {
                        // StartupPath with its backslashes turned into forward slashes, plus the
                        // fixed package path under DownLoadFiles.
                        string UPdateAPKfile = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + @"/DownLoadFiles/FanManager.apk";
                        if (System.IO.File.Exists(UPdateAPKfile))
                        {
                            // After a successful push the device is rebooted, which begins its own
                            // update. A missing package file skips the step without a message.
                            if (ADBHelper.PushUpdate(UPdateAPKfile))
                            {
                                //下发完成安装文件 重启设备 开启更新流程
                                ADBHelper.ReBootDevice();
                                Message.Show((string)Application.Current.FindResource("Txt_设备驱动自动升级成功"));
                            }
                            else
                            {
                                Message.Show((string)Application.Current.FindResource("Txt_设备驱动自动升级失败"));
                            }
                        }
                    }




                byte[] byteOTAVersion = ADBFileHelper.Get_OTAVersion();
                string terminalOTAVersion = System.Text.Encoding.Default.GetString(byteOTAVersion).TrimEnd('\0');
                // Dots are removed from the stored version before the compare. For example,
                // "1.2.3" becomes 123 and beats a terminal reply of "122".
                string OTAVersion = XmlHelper.ReadOTAVersion().Replace(".", "");
                LogHelper.Debug("OtaFirmwareVersion=" + OTAVersion + ",TerminalFirmwareVersion=" + terminalOTAVersion);
                if (int.TryParse(OTAVersion, out int OTA) && int.TryParse(terminalOTAVersion, out int tOTA))
                {
                    if (OTA > tOTA)
                    {
                        string update = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + @"/DownLoadFiles/update.zip";
                        if (File.Exists(update))
                        {
                            //把文件下载到设备sdcard上
                            if (ADBHelper.PushOTA(update))
                            {
                                //发送控制信息 将sdcard的文件放到指定的位置 并且开启OTA升级 
                                byte[] result = ADBFileHelper.Set_OTA();
                                // A reply of "0" from the device counts as success; any other
                                // reply shows the failure message.
                                if (System.Text.Encoding.Default.GetString(result).TrimEnd('\0') == "0")
                                {
                                    Message.Show((string)Application.Current.FindResource("Txt_设备OTA自动升级成功"));
                                }
                                else
                                {
                                    Message.Show((string)Application.Current.FindResource("Txt_设备OTA自动升级失败"));
                                }
                            }
                            else
                            {
                                Message.Show((string)Application.Current.FindResource("Txt_下发OTA文件失败"));
                            }

                        }
                    }
                }

                // Set after the update steps and before the file copy. An exception above leaves
                // it false, so the next tick retries everything; an exception during the copy
                // leaves it true until the next disconnect.
                isPushData = true;
                //如果需要下发文件，将文件全部下发的硬件当中
                foreach (PlayFile playFile in shareData.CurrentPlayFiles.PlayFileList)
                {
                    // For example, a StartupPath of C:\App and "/LocalVideo/media1.jpg" give
                    // "C:/App/LocalVideo/media1.jpg" locally and "media1.jpg" on the device.
                    string filePath = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + playFile.FileUrl;
                    string fileName = playFile.FileUrl.Replace("/LocalVideo/", "");
                    ADBHelper.PushFile(filePath, fileName);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("应用升级发生错误App.xaml.cs342：" + ex.Message);
            }
        }

        /// <summary>
        /// 检测设备
        /// </summary>
        public static bool CheckSheBei()
        {
            try
            {
                // A successful connect sets the localized status text and IsConnection, which
                // Timer_GetShareData_Elapsed checks before sending readings.
                if (ADBHelper.ConnectDevice())
                {
                    shareData.SheBei= (string)Application.Current.FindResource("Txt_设备已连接");
                    IsConnection = true;
                    return true;
                }
                else
                {
                    shareData.SheBei = (string)Application.Current.FindResource("Txt_设备未连接");
                    IsConnection = false;
                    return false;
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("检测设备连接发生错误App.xaml.cs369：" + ex.Message);
                // On an exception, IsConnection and the status text keep their previous values,
                // while the caller still treats the device as gone.
                return false;
            }
        }

        /// <summary>
        /// Advances the ordered rotation by its index and shows the file on the page and the
        /// device. Images get a 30 s interval. A video pauses the rotation until it has played, and
        /// its zero interval lets the next tick follow at once.
        /// </summary>
        private void TimerOrderPlay_Tick(object sender, EventArgs e)
        {
            if (StopCheckConnection)
                return;
            try
            {
                // Acts only at i == orderPlayIndex, so an index past the end of a shrunken list
                // shows nothing instead of throwing.
                for (int i = 0; i < shareData.CurrentPlayFiles.PlayFileList.Count; i++)
                {
                    if (i == orderPlayIndex)
                    {
                        if (shareData.CurrentPlayFiles.PlayFileList[i].FileUrl.EndsWith("mp4") ||
                            shareData.CurrentPlayFiles.PlayFileList[i].FileUrl.EndsWith("avi"))
                        {
                            shareData.CurrentPlayFiles.CurrentFile = shareData.CurrentPlayFiles.PlayFileList[i];
                            // The timer is stopped in CheckImageVideoType and restarted by
                            // OrderPlayComplete when the video ends. The zero interval then makes
                            // the next tick follow at once.
                            Timer_OrderPlay.Interval = TimeSpan.FromSeconds(0);
                        }
                        else
                        {
                            Timer_OrderPlay.Interval = TimeSpan.FromSeconds(30);
                            shareData.CurrentPlayFiles.CurrentFile = shareData.CurrentPlayFiles.PlayFileList[i];
                        }
                        // CurrentFile must be set before this call, because CheckImageVideoType
                        // reads the file from there and not from the list.
                        if (CurrentPage == "PageXS")
                            CheckImageVideoType(PageXSViewModel.XSIV, true);
                        else
                            CheckImageVideoType(PageYJViewModel.YJIV, true);
                    }
                }

                // For example, with three files an index of 2 shows the third file, becomes 3 and
                // wraps to 0.
                orderPlayIndex++;
                // Wraps around at the end of the list. With an empty list nothing is shown and the
                // index goes back to 0.
                if (orderPlayIndex >= shareData.CurrentPlayFiles.PlayFileList.Count)
                {
                    orderPlayIndex = 0;
                }
            }
            catch(Exception ex)
            {
                LogHelper.Error("顺序播放赋值发生错误App.xaml.cs435："+ ex.Message);
            }
        }

        /// <summary>
        /// Keeps CurrentShowData on the reading that the current file shows. Every path that picks a
        /// file sets CurrentFile before it shows the file or sends it to the device.
        /// </summary>
        private static void CurrentPlayFiles_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentFile")
                Change_CurrentPlayFile(shareData.CurrentPlayFiles.CurrentFile);
        }

        /// <summary>
        /// 改变当前播放源
        /// </summary>
        /// <param name="PlayFile"></param>
        public static void Change_CurrentPlayFile(PlayFile playFile)
        {
            // Matches by file-name suffix, so any URL ending in the media1 image name shows the
            // CPU load reading.
            if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen1_File)))
            {
                shareData.CurrentShowData = shareData.CpuFuZai;
                // TNumber is written into the shared reading object itself and is later sent to
                // the device as its data type. Load is 5, temperature 0, voltage 3 and power 4.
                shareData.CurrentShowData.TNumber = 5;
                return;
            }
            if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen2_File)))
            {
                shareData.CurrentShowData = shareData.CpuWenDu;
                shareData.CurrentShowData.TNumber = 0;
                return;
            }
            if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen3_File)))
            {
                shareData.CurrentShowData = shareData.Voltage;
                shareData.CurrentShowData.TNumber = 3;
                return;
            }
            if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen4_File)))
            {
                shareData.CurrentShowData = shareData.CpuPower;
                shareData.CurrentShowData.TNumber = 4;
                return;
            }
            // Any other file, videos included, has no reading overlay, so CheckImageVideoType and
            // ChangeTerminal_CurrentPlayFile send the plain file.
            shareData.CurrentShowData = null;
        }

        private static void OrderPlayComplete(object sender, RoutedEventArgs e)
        {
            // Restarts the rotation only if it is stopped. A repeated completion therefore does
            // not restart a timer that is already running.
            if (!Timer_OrderPlay.IsEnabled)
            {
                Timer_OrderPlay.Start();
            }
        }
        private static void RandomPlayComplete(object sender, RoutedEventArgs e)
        {
            if (!Timer_RandomPlay.IsEnabled)
            {
                Timer_RandomPlay.Start();
            }
        }



        /// <summary>
        /// 检测图像类型
        /// </summary>
        /// <param name="imageVideo"></param>
        public static void CheckImageVideoType(ImageVideo image, Boolean Is_PushFile = false)
        {
            // Always shows the current shared file, so callers must set CurrentFile first.
            PlayFile playFile = shareData.CurrentPlayFiles.CurrentFile;
            image.SourceUrl = playFile.FileUrl;
            if (playFile.FileUrl.EndsWith("mp4") || playFile.FileUrl.EndsWith("avi"))
            {
                image.ImgType = ImageVideo.ImageType.Video;
                image.DataType = ImageVideo.ShowType.NONE;
                image.Stretch = ImageVideo.StretchType.Uniform;
                // Only a rotation timer that is running at this moment is paused for the video.
                // The automatic loop timer keeps running.
                if (Timer_OrderPlay.IsEnabled)
                {
                    Timer_OrderPlay.Stop();
                    // Removing before adding keeps exactly one subscription of each handler, even
                    // when the same control shows many videos.
                    image.PlayComplete -=OrderPlayComplete;
                    image.PlayComplete += OrderPlayComplete;
                }
                if (Timer_RandomPlay.IsEnabled)
                {
                    Timer_RandomPlay.Stop();
                    image.PlayComplete -= RandomPlayComplete;
                    image.PlayComplete += RandomPlayComplete;
                }
            }
            else
            {
                image.ImgType = ImageVideo.ImageType.Image;
                // The GIF check lowercases the name; GIFs keep their aspect ratio, and other
                // images fill the control.
                if (playFile.FileUrl.ToLower().EndsWith(".gif"))
                    image.Stretch = ImageVideo.StretchType.Uniform;
                else
                    image.Stretch = ImageVideo.StretchType.Fill;
                // Uses the same suffix rules as Change_CurrentPlayFile, so the overlay type and
                // CurrentShowData agree for the four built-in images.
                if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen1_File)))
                {
                    image.DataType = ImageVideo.ShowType.CPU使用率;
                }
                else if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen2_File)))
                {
                    image.DataType = ImageVideo.ShowType.CPU温度;
                }
                else if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen3_File)))
                {
                    image.DataType = ImageVideo.ShowType.CPU电压;
                }
                else if (playFile.FileUrl.EndsWith(Path.GetFileName(config_Info.Jpg_MoRen4_File)))
                {
                    image.DataType = ImageVideo.ShowType.CPU功耗;
                }
                else
                {
                    image.DataType = ImageVideo.ShowType.NONE;
                }
            }
            // When no reading is mapped, the control keeps its previous unit and value; only
            // DataType NONE hides them.
            if (shareData.CurrentShowData != null)
            {
                image.DataUnit = shareData.CurrentShowData.DataUnit;
                image.DataVaule = Convert.ToDouble(shareData.CurrentShowData.DataValue);
            }

            // Only callers that pass true also update the device; otherwise only the on-screen
            // control changes.
            if (Is_PushFile)
                ChangeTerminal_CurrentPlayFile(playFile);
        }
        /// <summary>
        /// 切换设备图片视频
        /// </summary>
        /// <param name="playFile"></param>
        public static void ChangeTerminal_CurrentPlayFile(PlayFile playFile)
        {
            try
            {
                //1、获取当前使用状态
                string fileName = "";
                // For example, "/LocalVideo/media2.jpg" gives "media2.jpg". A URL with no slash of
                // either kind leaves the name empty.
                if (playFile.FileUrl.Contains("/"))
                {

                    fileName = playFile.FileUrl.Split('/')[playFile.FileUrl.Split('/').Length - 1];
                }
                else if (playFile.FileUrl.Contains(@"\"))
                {
                    fileName = playFile.FileUrl.Split('\\')[playFile.FileUrl.Split('\\').Length - 1];
                }
                //2、检测是否存在
                CheckTerminal_HaveFile(playFile);

                // Default-mode files with a mapped reading use the background-image command. For
                // example, a temperature of "45.67" is sent as (int)456.7, which is 456, with
                // TNumber 0 and the unit.
                if (playFile.PlayMode == PlayModeWay.默认设置.ToString()) //数据播放模式
                {
                    if (shareData.CurrentShowData != null)
                        ADBFileHelper.Set_BackgroundImage(playFile.PlayOrder, shareData.CurrentShowData.TNumber, (int)(Convert.ToDouble(shareData.CurrentShowData.DataValue) * 10), shareData.CurrentShowData.DataUnit, fileName);
                    else
                        ADBFileHelper.Set_ImageVideoOrDelete(playFile.PlayOrder, fileName);
                }
                else//文件传输 和 自动轮播模式
                {
                    ADBFileHelper.Set_ImageVideoOrDelete(playFile.PlayOrder, fileName);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }
        /// <summary>
        /// 检测设备是否存在本地文件
        /// </summary>
        /// <param name="playFile"></param>
        public static void CheckTerminal_HaveFile(PlayFile playFile)
        {
            try
            {
                // The local path is StartupPath with forward slashes plus FileUrl. The device name
                // is FileUrl without the "/LocalVideo/" prefix, or the whole URL when there is no
                // such prefix.
                string fileName = System.Windows.Forms.Application.StartupPath.Replace("\\", "/") + playFile.FileUrl;
                string sheBeiName = playFile.FileUrl.Replace("/LocalVideo/", "");
                ADBHelper.PushFile(fileName, sheBeiName);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        /// <summary>
        /// Picks a random list entry and shows it on the page and the device. Next(0, 0) returns 0,
        /// so an empty list shows nothing. Images stay for 60 s; a video pauses the rotation until
        /// it has played, and its zero interval lets the next tick follow at once.
        /// </summary>
        private void TimerRandomPlay_Tick(object sender, EventArgs e)
        {
            if (StopCheckConnection)
                return;
            try
            {
                // The upper bound of Next is exclusive, so every index in the list can be chosen,
                // including the one already shown.
                int randomIndex = new Random().Next(0, shareData.CurrentPlayFiles.PlayFileList.Count);
                for (int i = 0; i < shareData.CurrentPlayFiles.PlayFileList.Count; i++)
                {
                    if (i == randomIndex)
                    {
                        if (shareData.CurrentPlayFiles.PlayFileList[i].FileUrl.EndsWith("mp4") ||
                            shareData.CurrentPlayFiles.PlayFileList[i].FileUrl.EndsWith("avi"))
                        {
                            shareData.CurrentPlayFiles.CurrentFile = shareData.CurrentPlayFiles.PlayFileList[i];
                            Timer_RandomPlay.Interval = TimeSpan.FromSeconds(0);
                        }
                        else
                        {
                            // Images in the random rotation stay for 60 s, twice as long as in the
                            // ordered rotation.
                            Timer_RandomPlay.Interval = TimeSpan.FromSeconds(60);
                            shareData.CurrentPlayFiles.CurrentFile = shareData.CurrentPlayFiles.PlayFileList[i];
                        }
                        if (CurrentPage == "PageXS")
                            CheckImageVideoType(PageXSViewModel.XSIV, true);
                        else
                            CheckImageVideoType(PageYJViewModel.YJIV, true);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("随机播放赋值发生错误App.xaml.cs494：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取设置数据
        /// </summary>
        public void GetShareData()
        {
            // Handler and interval are set before Enabled = true, which starts the timer. It
            // repeats every 5000 ms from then on.
            Timer_GetShareData.Elapsed += Timer_GetShareData_Elapsed;
            Timer_GetShareData.Interval = 5000;
            Timer_GetShareData.Enabled = true;
        }
        private void Timer_GetShareData_Elapsed(object sender, EventArgs e)
        {
            try
            {
                // A fan read failure is only logged and does not stop the CPU readings below.
                GetFanData();
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取风扇转速发生错误App.xaml.cs538：" + ex.Message);
            }

            // Refreshes the shared readings in place. This call is outside any try block.
            GetCPUTemp.GetShareData(shareData);
            try
            {
                // Readings go to the device only while it is connected and the system is not
                // suspending.
                if (IsConnection && StopCheckConnection == false)
                {
                    // Scaled to integers: temperatures, power and load ×10 and truncated, voltage
                    // ×1000 and rounded by Convert.ToInt32 (1.25 V becomes 1250), memory
                    // truncated. 0 and 80 are fixed arguments.
                    ADBFileHelper.Set_FanData(0,
                        (int)(Convert.ToDouble(shareData.CpuWenDu.DataValue) * 10),
                        (int)(Convert.ToDouble(shareData.CpuHxWenDu.DataValue) * 10),
                        80,
                        Convert.ToInt32(Convert.ToDouble(shareData.Voltage.DataValue) * 1000),
                        (int)(Convert.ToDouble(shareData.CpuPower.DataValue) * 10),
                        (int)(Convert.ToDouble(shareData.CpuFuZai.DataValue) * 10),
                        (int)Convert.ToDouble(shareData.Memory.DataValue));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("发送数据到设备发生错误App.xaml.cs554：" + ex.Message);
            }
        }
        public void GetFanData()
        {
            // Both values come first from this helper, with 0x1 for CpuSbzs and 0x2 for CpuJxfs.
            int CpuSbzs = WinRingHelperite8786.GetData(0x1);
            int CpuJxfs = WinRingHelperite8786.GetData(0x2);

            LogHelper.Debug(string.Format("CpuSbzs={0},CpuJxfs={1}", CpuSbzs, CpuJxfs));

            // A result of zero or below falls back to the next helper. The two fallback helpers
            // are queried with the channel arguments swapped relative to the first one.
            if (CpuSbzs <= 0)
            {
                CpuSbzs = WinRingHelperNCT5532D.GetData(0x2);
            }
            if (CpuJxfs <= 0)
            {
                CpuJxfs = WinRingHelperNCT5532D.GetData(0x1);
            }

            LogHelper.Debug(string.Format("CpuSbzs={0},CpuJxfs={1}", CpuSbzs, CpuJxfs));
            if (CpuSbzs <= 0)
            {
                CpuSbzs = WinRingHelperNCT6102D.GetData(0x2);
            }
            if (CpuJxfs <= 0)
            {
                CpuJxfs = WinRingHelperNCT6102D.GetData(0x1);
            }
            LogHelper.Debug(string.Format("CpuSbzs={0},CpuJxfs={1}", CpuSbzs, CpuJxfs));

            // If every helper returns zero or below, that last value is stored as it is.
            shareData.CpuSbzs.DataValue = CpuSbzs.ToString();
            shareData.CpuJxfs.DataValue = CpuJxfs.ToString();
        }

        /// <summary>
        /// 启动计算机参数对象
        /// </summary>
        private async void OpenHardwareMonitor()
        {
            // Startup does not wait for this: the async void method returns at the await, and
            // Application_Startup goes on while GetCpuOpen runs on a pool thread.
            Task GetCpuOpen = new System.Threading.Tasks.Task(GetCPUTemp.GetCpuOpen);
            GetCpuOpen.Start();
            await GetCpuOpen;
        }

        /// <summary>
        /// 初始化中文共享内存
        /// </summary>
        public static void ZhongWen()
        {
            // Replaces all twelve reading objects with fresh ones that carry only a name and a
            // default unit. Values stay unset until the next 5 s refresh, and any earlier
            // CurrentShowData still points at the old object.
            shareData.CpuFszs = new CpuDate()
            {
                DataName = "风扇转速",
                DataUnit = "RPM",
            };
            shareData.CpuFuZai = new CpuDate()
            {
                DataName = "CPU使用率",
                DataUnit = "%",
            };
            shareData.CpuHxWenDu = new CpuDate()
            {
                DataName = "CPU核心温度",
                DataUnit = "℃",
            };
            shareData.CpuPower = new CpuDate()
            {
                DataName = "CPU功耗",
                DataUnit = "W",
            };
            shareData.CpuSpeed = new CpuDate()
            {
                DataName = "CPU频率",
                DataUnit = "MHz",
            };
            shareData.CpuType = new CpuDate()
            {
                DataName = "CPU型号",
                DataUnit = "",
            };
            shareData.CpuWenDu = new CpuDate()
            {
                DataName = "CPU温度",
                DataUnit = "℃",
            };
            shareData.Memory = new CpuDate()
            {
                DataName = "内存使用率",
                DataUnit = "%",
            };
            shareData.Voltage = new CpuDate()
            {
                DataName = "CPU电压",
                DataUnit = "V",
            };
            shareData.CpuSpe = new CpuDate()
            {
                DataName = "环境噪音",
                DataUnit = "dB(A)",
            };
            shareData.CpuSbzs = new CpuDate()
            {
                DataName = "水泵转速",
                DataUnit = "RPM",
            };
            shareData.CpuJxfs = new CpuDate()
            {
                DataName = "机箱风扇",
                DataUnit = "RPM",
            };
            // Tells the device to use Chinese; YingWen sends 1 for English.
            ADBFileHelper.Set_Language(0);
        }
        /// <summary>
        /// 初始化英文共享内存
        /// </summary>
        public static void YingWen()
        {
            // Mirrors ZhongWen with English names and the same units, including the ℃ default that
            // Temperature corrects afterwards.
            shareData.CpuFszs = new CpuDate()
            {
                DataName = "Fan Speed",
                DataUnit = "RPM",
            };
            shareData.CpuFuZai = new CpuDate()
            {
                DataName = "Load Condition",
                DataUnit = "%",
            };
            shareData.CpuHxWenDu = new CpuDate()
            {
                DataName = "CPU Core Temperature",
                DataUnit = "℃",
            };
            shareData.CpuPower = new CpuDate()
            {
                DataName = "Power Consumption",
                DataUnit = "W",
            };
            shareData.CpuSpeed = new CpuDate()
            {
                DataName = "CPU Frequency",
                DataUnit = "MHz",
            };
            shareData.CpuType = new CpuDate()
            {
                DataName = "CPU Model",
                DataUnit = "",
            };
            shareData.CpuWenDu = new CpuDate()
            {
                DataName = "CPU Temperature",
                DataUnit = "℃",
            };
            shareData.Memory = new CpuDate()
            {
                DataName = "Memory Usage",
                DataUnit = "%",
            };
            shareData.Voltage = new CpuDate()
            {
                DataName = "CPU Voltage",
                DataUnit = "V",
            };
            shareData.CpuSpe = new CpuDate()
            {
                DataName = "Ambient Noise",
                DataUnit = "dB(A)",
            };
            shareData.CpuSbzs = new CpuDate()
            {
                DataName = "Pumb Speed",
                DataUnit = "RPM",
            };
            shareData.CpuJxfs = new CpuDate()
            {
                DataName = "Case Fan",
                DataUnit = "RPM",
            };
            ADBFileHelper.Set_Language(1);
        }

        /// <summary>
        /// 应用程序被卸载
        /// </summary>
        public static void Application_Exit()
        {
            // Stops the ordered and random rotations and the sensor timer, disposes the sensor
            // timer, and then kills the helper processes.
            Timer_OrderPlay.Stop();
            Timer_RandomPlay.Stop();
            Timer_GetShareData.Stop();
            Timer_GetShareData.Dispose();
            CloseFFmpeg();
            CloseAutoUpdater();
            CloseADB();
        }

        /// <summary>
        /// 关闭ADB
        /// </summary>
        public static void CloseADB()
        {
            try
            {
                // Only the first process named adb is killed; any others keep running. Errors are
                // logged and ignored.
                var ADBs = Process.GetProcessesByName("adb");
                if (ADBs.Length > 0)
                    ADBs[0].Kill();
            }
            catch (Exception ex)
            {
                LogHelper.Error("关闭ADB发生错误App.xaml.cs：" + ex.Message);
            }
        }

        /// <summary>
        /// 关闭FFmpeg
        /// </summary>
        public static void CloseFFmpeg()
        {
            try
            {
                // Kills at most one ffmpeg process, the first one returned by name.
                var ffmpegs= Process.GetProcessesByName("ffmpeg");
                if (ffmpegs.Length > 0)
                    ffmpegs[0].Kill();
            }
            catch (Exception ex)
            {
                LogHelper.Error("关闭FFmpeg发生错误App.xaml.cs：" + ex.Message);
            }
        }

        /// <summary>
        /// 关闭AutoUpdater
        /// </summary>
        public static void CloseAutoUpdater()
        {
            try
            {
                // Kills at most one AutoUpdater process.
                var autoUpdaters= Process.GetProcessesByName("AutoUpdater");
                if (autoUpdaters.Length > 0)
                    autoUpdaters[0].Kill();
            }
            catch (Exception ex)
            {
                LogHelper.Error("关闭AutoUpdater发生错误App.xaml.cs：" + ex.Message);
            }
        }

        /// <summary>
        /// 自动循环播放
        /// </summary>
        public static void TimerAutomaticLoopPlay_Tick(object sender, EventArgs e)
        {
            if (StopCheckConnection)
                return;
            automaticLoopPlay.PlayFile_Index++;
            // For example, with five entries an index of 4 becomes 5, equals Count and is set back
            // to 1.
            if (automaticLoopPlay.PlayFile_Index == automaticLoopPlay.PlayFile_List.Count)
            {
                automaticLoopPlay.PlayFile_Index = 1;
            }
            PlayFile playFile = new PlayFile();
            playFile.FileUrl = automaticLoopPlay.PlayFile_List[automaticLoopPlay.PlayFile_Index];
            // The fixed PlayOrder 5 and default mode make ChangeTerminal_CurrentPlayFile use the
            // background-image command when a reading is mapped.
            playFile.PlayOrder = 5;
            playFile.PlayMode =PlayModeWay.默认设置.ToString();
            // Setting CurrentFile remaps CurrentShowData before CheckImageVideoType reads it.
            shareData.CurrentPlayFiles.CurrentFile = playFile;
            if (CurrentPage == "PageXS")
                CheckImageVideoType(PageXSViewModel.XSIV, true);
            else
                CheckImageVideoType(PageYJViewModel.YJIV, true);
        }
        

        /// <summary>
        /// 删除文件夹
        /// </summary>
        void Del_LogDirectory()
        {
            // The whole Log folder under the base directory is deleted recursively at each start,
            // after the version line has already been logged.
            var path = AppDomain.CurrentDomain.BaseDirectory + "Log";
            // A log file held open elsewhere keeps the folder; the start goes on all the same.
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("删除日志发生错误App.xaml.cs：" + ex.Message);
            }
        }

        /// <summary>
        /// 播放状态
        /// </summary>
        public enum PlayTypeWay
        {
            /// <summary>
            /// Members are compared with the stored PlayType by name through ToString, so renaming
            /// a member breaks the match with saved settings.
            /// </summary>
            循环播放,

            随机播放,

            自动循环播放,

            /// <summary>
            /// Stops every rotation; InitData also treats any unmatched value this way.
            /// </summary>
            关闭,
        }

        /// <summary>
        /// 播放模式
        /// </summary>
        public enum PlayModeWay
        {
            /// <summary>
            /// The default mode overlays a reading on the device; InitPlayFile gives the custom
            /// mode to every user list entry.
            /// </summary>
            默认设置,
            自定义模式
        }


        /// <summary>
        /// 设置进程的电源请求覆盖
        /// </summary>
        /// <param name="cmd"></param>
        public static void RunCMD(string cmd)
        {
            try
            {
                Process p = new Process();

                // Quotes are stripped from the process name so that it stays inside one quoted
                // argument. A null name becomes an empty one.
                p.StartInfo = new ProcessStartInfo()
                {

                    FileName = "powercfg.exe",
                    Arguments = "/REQUESTSOVERRIDE PROCESS \"" + (cmd ?? "").Replace("\"", "") + "\" DISPLAY SYSTEM",//待执行命令参数
                    UseShellExecute = false,        // 不使用系统外壳程序启动 
                    RedirectStandardInput = true,   // 重定向输入 
                    RedirectStandardOutput = true,  // 重定向标准输出 
                    RedirectStandardError = false,   // 不重定向错误输出 
                    CreateNoWindow = true          // 不创建窗口
                }
                ;
                p.Start();
                // Reading the whole output before WaitForExit keeps the child from blocking on a
                // full output pipe. The output itself is discarded.
                p.StandardOutput.ReadToEnd();   // //从输出流取得命令执行结果
                p.WaitForExit();        // 等待进程结束 
                p.Close();
                // Failures, for example powercfg being missing, are logged and do not reach
                // InitData.
                p.Dispose();
            }
            catch (Exception e)
            {
                LogHelper.Error("执行cmd指令出错:" + e.Message, e);
            }
        }

    }
}
