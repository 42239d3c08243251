/*
 * Shows either an image (animated GIFs through XamlAnimatedGif) or a muted, looping video from a
 * path under the application's startup folder, optionally overlaid with a live CPU reading and its
 * unit. Most dependency-property CLR setters push their value straight onto the named XAML parts
 * before storing it, so the visible state follows only assignments made through these setters.
 * SourceUrl must be set before ImgType, because ImgType builds the media Uri at the moment it is
 * assigned. DataVaule recolours the reading against CPUWarnValue, and each time the video ends it
 * restarts and raises the bubbling PlayComplete event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using WFanManager.Base;

namespace WFanManager.UserControls {
    /// <summary>
    /// ImageVideo.xaml 的交互逻辑
    /// </summary>
    public partial class ImageVideo : UserControl {
        #region 依赖属性

        /// <summary>
        /// 设置是图片还是视频类型
        /// </summary>
        public static DependencyProperty imgType = DependencyProperty.Register("ImgType", typeof(ImageType), typeof(ImageVideo), new FrameworkPropertyMetadata(ImageType.Image));
        /// <summary>
        /// Assigning Image shows MyImage with the file, then stops and unloads the video; assigning
        /// Video does the reverse. The switch runs only in this CLR setter, so a value applied
        /// through a binding or SetValue changes the stored property without touching the parts.
        /// </summary>
        public ImageType ImgType {
            get { return (ImageType)GetValue(imgType); }
            set {
                // SourceUrl is appended to StartupPath with no separator added, so it has to carry
                // its own leading one.
                Uri pUri = new Uri(System.Windows.Forms.Application.StartupPath + SourceUrl, UriKind.RelativeOrAbsolute);
                switch (value) {
                    case ImageType.Image:
                        MyImage.Visibility = Visibility.Visible;
                        MyVideo.Visibility = Visibility.Hidden;
                        XamlAnimatedGif.AnimationBehavior.SetSourceUri(MyImage, pUri);
                        // The path is lowered first, so .GIF also matches. A GIF forces Uniform,
                        // overriding an earlier Stretch, and setting Stretch after ImgType changes
                        // it again.
                        if (pUri.ToString().ToLower().EndsWith(".gif")) {
                            MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                        }
                        MyVideo.Stop();
                        MyVideo.MediaEnded -= MyVideo_MediaEnded;
                        MyVideo.Source = null;
                        break;
                    case ImageType.Video:
                        MyVideo.Visibility = Visibility.Visible;
                        MyImage.Visibility = Visibility.Hidden;
                        // The video takes the full panel size, not the value minus 5 that MyWidth
                        // and MyHeight give it, so whichever of these setters runs last decides
                        // the video size.
                        MyVideo.Width = MyDockPanel.Width;
                        MyVideo.Height = MyDockPanel.Height;
                        // Detached first, so setting Video again keeps one handler.
                        MyVideo.MediaEnded -= MyVideo_MediaEnded;
                        MyVideo.MediaEnded += MyVideo_MediaEnded;
                        MyVideo.Source = new Uri(System.Windows.Forms.Application.StartupPath + SourceUrl, UriKind.RelativeOrAbsolute);
                        MyVideo.Stretch = System.Windows.Media.Stretch.Uniform;
                        // Volume is set to zero here and again on every loop in
                        // MyVideo_MediaEnded.
                        MyVideo.Volume = 0;
                        MyVideo.Play();
                        // The image is cleared; the video is no picture to load into it.
                        XamlAnimatedGif.AnimationBehavior.SetSourceUri(MyImage, null);
                        MyImage.Source = null;
                        break;
                    default:
                        MyImage.Visibility = Visibility.Visible;
                        MyVideo.Visibility = Visibility.Hidden;
                        XamlAnimatedGif.AnimationBehavior.SetSourceUri(MyImage, pUri);
                        if (pUri.ToString().ToLower().EndsWith(".gif")) {
                            MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                        }
                        MyVideo.Stop();
                        MyVideo.MediaEnded -= MyVideo_MediaEnded;
                        MyVideo.Source = null;
                        break;
                }
                SetValue(imgType, value);
            }
        }
        /// <summary>
        /// 获取本地路径文件
        /// </summary>
        public static DependencyProperty sourceUrl = DependencyProperty.Register("SourceUrl", typeof(string), typeof(ImageVideo), new FrameworkPropertyMetadata(string.Empty));
        public string SourceUrl {
            get { return (string)GetValue(sourceUrl); }
            set { SetValue(sourceUrl, value); }
        }
        /// <summary>
        /// 设置图片显示类型
        /// </summary>
        public static DependencyProperty stretch = DependencyProperty.Register("Stretch", typeof(StretchType), typeof(ImageVideo), new FrameworkPropertyMetadata(StretchType.None));
        public StretchType Stretch {
            get { return (StretchType)GetValue(stretch); }
            set {
                // Each StretchType maps to the WPF Stretch of the same name for both parts.
                // Default covers values cast from outside the enum.
                switch (value) {
                    case StretchType.None:
                        MyVideo.Stretch = System.Windows.Media.Stretch.None;
                        MyImage.Stretch = System.Windows.Media.Stretch.None;
                        break;
                    case StretchType.Fill:
                        MyVideo.Stretch = System.Windows.Media.Stretch.Fill;
                        MyImage.Stretch = System.Windows.Media.Stretch.Fill;
                        break;
                    case StretchType.Uniform:
                        MyVideo.Stretch = System.Windows.Media.Stretch.Uniform;
                        MyImage.Stretch = System.Windows.Media.Stretch.Uniform;
                        break;
                    case StretchType.UniformToFill:
                        MyVideo.Stretch = System.Windows.Media.Stretch.UniformToFill;
                        MyImage.Stretch = System.Windows.Media.Stretch.UniformToFill;
                        break;
                    default:
                        MyVideo.Stretch = System.Windows.Media.Stretch.None;
                        MyImage.Stretch = System.Windows.Media.Stretch.None;
                        break;
                }
                SetValue(stretch, value);
            }
        }
        /// <summary>
        /// 设置圆角度
        /// </summary>
        public static DependencyProperty cornerRadius = DependencyProperty.Register("CornerRadius", typeof(int), typeof(ImageVideo), new FrameworkPropertyMetadata(0));
        public int CornerRadius {
            get { return (int)GetValue(cornerRadius); }
            set {
                // A single int gives all four corners the same radius.
                MyBorder.CornerRadius = new CornerRadius(value);
                SetValue(cornerRadius, value);
            }
        }
        /// <summary>
        /// 设置宽度
        /// </summary>
        public static DependencyProperty myWidth = DependencyProperty.Register("MyWidth", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));
        public double MyWidth {
            get { return (double)GetValue(myWidth); }
            set {
                // Example: 200 makes the panel 200 wide and the image and video 195 each, leaving
                // a 5-unit margin.
                MyDockPanel.Width = value;
                MyImage.Width = value - 5;
                MyVideo.Width = value - 5;
                SetValue(myWidth, value);
            }
        }
        /// <summary>
        /// 设置高度
        /// </summary>
        public static DependencyProperty myHeight = DependencyProperty.Register("MyHeight", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));
        public double MyHeight {
            get { return (double)GetValue(myHeight); }
            set {
                MyDockPanel.Height = value;
                MyImage.Height = value - 5;
                MyVideo.Height = value - 5;
                SetValue(myHeight, value);
            }
        }
        /// <summary>
        /// 数据类型
        /// CPU温度、CPU使用率
        /// </summary>
        public enum ShowType {
            CPU温度,
            CPU使用率,
            CPU电压,
            分贝,
            CPU功耗,
            NONE
        }
        public static DependencyProperty dataType = DependencyProperty.Register("DataType", typeof(ShowType), typeof(ImageVideo), new FrameworkPropertyMetadata(ShowType.NONE));
        public ShowType DataType {
            get { return (ShowType)GetValue(dataType); }
            set {
                // NONE hides the value, its unit and the caption. Every other type puts a caption
                // from the application resources into SecondData and shows all three.
                if (value == ShowType.NONE) {
                    MainData.Visibility = Visibility.Hidden;
                    MainDataUnit.Visibility = Visibility.Hidden;
                    SecondData.Visibility = Visibility.Hidden;
                } else {
                    switch (value) {
                        case ShowType.CPU温度:
                            // FindResource throws when a key is missing, so every Txt_ key used
                            // here has to exist in the application resources.
                            SecondData.Text = (string)Application.Current.FindResource("Txt_CPU温度");
                            break;
                        case ShowType.CPU使用率:
                            SecondData.Text = (string)Application.Current.FindResource("Txt_CPU使用率");
                            break;
                        case ShowType.CPU电压:
                            SecondData.Text = (string)Application.Current.FindResource("Txt_CPU电压");
                            break;
                        case ShowType.分贝:
                            SecondData.Text = (string)Application.Current.FindResource("Txt_分贝");
                            break;
                        case ShowType.CPU功耗:
                            SecondData.Text = (string)Application.Current.FindResource("Txt_CPU功耗");
                            break;
                    }
                    MainData.Visibility = Visibility.Visible;
                    MainDataUnit.Visibility = Visibility.Visible;
                    SecondData.Visibility = Visibility.Visible;
                }
                SetValue(dataType, value);
            }
        }
        /// <summary>
        /// CPU硬件参数
        /// </summary>
        public static DependencyProperty dataVaule = DependencyProperty.Register("DataVaule", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));
        public double DataVaule {
            get { return (double)GetValue(dataVaule); }
            set {
                //修改值变化
                Dispatcher.Invoke(() => {
                    if (DataType != ShowType.NONE) {
                        // The warning colour applies only to the temperature type with a positive
                        // CPUWarnValue. Zero, the default, disables it, and every other type is
                        // drawn white.
                        if (DataType == ShowType.CPU温度 && CPUWarnValue > 0) {
                            //判断监控数据设置的报警温度和监控的温度的单位是否一至
                            if ((DataUnit == "°C" || DataUnit == "℃")) {
                                if (value >= CPUWarnValue) {
                                    MainData.Foreground = new SolidColorBrush(Colors.Red);
                                } else {
                                    MainData.Foreground = new SolidColorBrush(Colors.White);
                                }
                            } else if ((DataUnit == "°F" || DataUnit == "℉")) {
                                // CPUWarnValue is treated as Celsius and converted: a limit of 80
                                // becomes 32 + 80 × 1.8 = 176, so a reading of 176 °F or more
                                // turns red.
                                if (value >= 32 + CPUWarnValue * 1.8) {
                                    MainData.Foreground = new SolidColorBrush(Colors.Red);
                                } else {
                                    MainData.Foreground = new SolidColorBrush(Colors.White);
                                }
                            }
                        } else {
                            MainData.Foreground = new SolidColorBrush(Colors.White);
                        }
                        // With DataType NONE the labels are not updated, but the value is still
                        // stored below.
                        MainData.Content = value;
                        MainDataUnit.Content = DataUnit;
                    }
                    SetValue(dataVaule, value);
                });
            }
        }
        /// <summary>
        /// 数据类型 摄氏度 华氏度 百分比
        /// </summary>
        public static DependencyProperty dataUnit = DependencyProperty.Register("DataUnit", typeof(string), typeof(ImageVideo), new FrameworkPropertyMetadata(string.Empty));
        /// <summary>
        /// Read only when DataVaule is set, so a new unit appears with the next reading.
        /// </summary>
        public string DataUnit {
            get { return (string)GetValue(dataUnit); }
            set { SetValue(dataUnit, value); }
        }
        /// <summary>
        /// CPU温度告警值
        /// </summary>
        public static DependencyProperty cpuWarnValue = DependencyProperty.Register("CPUWarnValue", typeof(double), typeof(ImageVideo), new FrameworkPropertyMetadata(0.0));
        /// <summary>
        /// Treated as Celsius by DataVaule. It is a plain store with no side effects and takes
        /// effect at the next DataVaule assignment.
        /// </summary>
        public double CPUWarnValue {
            get { return (double)GetValue(cpuWarnValue); }
            set {
                SetValue(cpuWarnValue, value);
            }
        }

        #endregion

        #region 事件类型
        /// <summary>
        /// 调用播放器播完视频和GIF动画的事件
        /// </summary>
        public static readonly RoutedEvent PlayCompleteEvent = EventManager.RegisterRoutedEvent(
            "PlayCompleteEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ImageVideo));
        /// <summary>
        /// Bubbles up the element tree, so a parent can handle it without a reference to this
        /// control. In this class it is raised only from MyVideo_MediaEnded.
        /// </summary>
        public event RoutedEventHandler PlayComplete {
            add { AddHandler(PlayCompleteEvent, value); }
            remove { RemoveHandler(PlayCompleteEvent, value); }
        }
        #endregion

        /// <summary>
        /// 图片类型
        /// </summary>
        public enum ImageType {
            Image,
            Video
        }
        /// <summary>
        /// 图片显示类型
        /// </summary>
        public enum StretchType {
            Fill,
            None,
            Uniform,
            UniformToFill
        }

        #region 声明初始化
        /// <summary>
        /// InitializeComponent creates the named parts that the property setters write to, so none
        /// of those setters can run before it.
        /// </summary>
        public ImageVideo() {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// 视频结束后重新Start播放首帧
        /// </summary>
        private void MyVideo_MediaEnded(object sender, RoutedEventArgs e) {
            ((MediaElement)sender).Position = ((MediaElement)sender).Position.Add(TimeSpan.FromMilliseconds(1));
            (sender as MediaElement).Stop();//当视频结束的时候让视频停在第一楨
            (sender as MediaElement).Play();//播放视频
            (sender as MediaElement).Volume = 0;
            // By this point the handler has nudged the position, stopped (which returns to the
            // start) and played again, so the video loops. The event fires once per completed
            // pass, with this control as source.
            this.RaiseEvent(new RoutedEventArgs(PlayCompleteEvent, this));
        }

    }
}
