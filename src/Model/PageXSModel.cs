/*
 * Holds the display page's media playback state and reports every change through property
 * notifications. Two string properties drive boolean flags. PlayType sets exactly one of
 * RandomPlay, LoopPlay and AutomaticLoopPlaySwitch, and PlayMode sets at most one of MoRen and
 * ZiDingYi. Any other string clears the whole group. The flags keep their own public setters, so
 * setting them directly leaves the strings unchanged. Image slots, file paths and the selected
 * image list are plain notifying properties.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using WFanManager.Base;

namespace WFanManager.Model
{
    public class PageXSModel : ShareData
    {
        private bool _IsCloseOrShow;
        /// <summary>
        /// 界面切换时关闭媒体，显示其中一个媒体
        /// </summary>
        public bool IsCloseOrShow
        {
            get { return _IsCloseOrShow; }
            set { _IsCloseOrShow = value;
                this.RaisePropertyChanged(() => IsCloseOrShow);
            }
        }

        private string _PlayType;
        /// <summary>
        /// 播放方式
        /// </summary>
        public string PlayType
        {
            get { return _PlayType; }
            set
            {
                _PlayType = value;
                // Matched against the enum member's name from ToString, so the string must equal
                // that name exactly. For example, setting App.PlayTypeWay.随机播放.ToString() leaves
                // RandomPlay true and LoopPlay and AutomaticLoopPlaySwitch false.
                if (value == App.PlayTypeWay.循环播放.ToString())
                {
                    RandomPlay = false;
                    LoopPlay = true;
                    AutomaticLoopPlaySwitch = false;
                }
                else if (value == App.PlayTypeWay.随机播放.ToString())
                {
                    RandomPlay = true;
                    LoopPlay = false;
                    AutomaticLoopPlaySwitch = false;
                }
                else if (value == App.PlayTypeWay.自动循环播放.ToString())
                {
                    RandomPlay = false;
                    LoopPlay = false;
                    AutomaticLoopPlaySwitch = true;
                }
                else
                {
                    // Null or an unknown name turns all three flags off, while PlayType still
                    // keeps the given string.
                    RandomPlay = false;
                    LoopPlay = false;
                    AutomaticLoopPlaySwitch = false;
                }
                // Raised after the flag notifications, so listeners of PlayType find the flags
                // already updated.
                this.RaisePropertyChanged(() => PlayType);
            }
        }

        private string _PlayMode;
        /// <summary>
        /// 播放模式
        /// </summary>
        public string PlayMode
        {
            get { return _PlayMode; }
            set
            {
                _PlayMode = value;
                // Uses the same name matching as PlayType. 默认设置 sets MoRen and clears ZiDingYi,
                // and 自定义模式 does the reverse.
                if (value == App.PlayModeWay.默认设置.ToString())
                {
                    MoRen = true;
                    ZiDingYi = false;
                }
                else
                if (value == App.PlayModeWay.自定义模式.ToString())
                {
                    MoRen = false;
                    ZiDingYi = true;
                }
                else
                {
                    // Any other value, null included, clears both flags.
                    MoRen = false;
                    ZiDingYi = false;
                }
                this.RaisePropertyChanged(() => PlayMode);
            }
        }

        private bool _RandomPlay;
        /// <summary>
        /// 随机播放
        /// </summary>
        public bool RandomPlay
        {
            get { return _RandomPlay; }
            set { _RandomPlay = value;
                this.RaisePropertyChanged(() => RandomPlay);
            }
        }
        private bool _LoopPlay;
        /// <summary>
        /// 循环播放
        /// </summary>
        public bool LoopPlay
        {
            get { return _LoopPlay; }
            set { _LoopPlay = value;
                this.RaisePropertyChanged(() => LoopPlay);
            }
        }

        private string _PlayModeFile;
        /// <summary>
        /// 播放设置，"MoRen"默认设置，"ZiDingYi"自定义设置
        /// </summary>
        public string PlayModeFile
        {
            // This property is independent of PlayMode: setting either one changes neither the
            // other nor the MoRen and ZiDingYi flags.
            get { return _PlayModeFile; }
            set
            {
                _PlayModeFile = value;
                this.RaisePropertyChanged(() => PlayModeFile);
            }
        }

        private string _OpenFileUrl;
        /// <summary>
        /// 打开文件
        /// </summary>
        public string OpenFileUrl
        {
            get { return _OpenFileUrl; }
            set { _OpenFileUrl = value;
                this.RaisePropertyChanged(() => OpenFileUrl);
            }
        }

        private bool _MoRen;
        /// <summary>
        ///默认设置
        /// </summary>
        public bool MoRen
        {
            get { return _MoRen; }
            set {
                _MoRen = value;
                this.RaisePropertyChanged(() => MoRen);
            }
        }

        private bool _ZiDingYi;
        /// <summary>
        /// 自定义设置
        /// </summary>
        public bool ZiDingYi
        {
            get { return _ZiDingYi; }
            set {
                _ZiDingYi = value;
                this.RaisePropertyChanged(() => ZiDingYi);
            }
        }

        private List<string> _ImageList;
        /// <summary>
        /// 选中图片列表 
        /// </summary>
        public List<string> ImageList
        {
            // Only replacing the list raises a notification; adding to or removing from the
            // current list raises nothing.
            get { return _ImageList; }
            set
            {
                _ImageList = value;
                this.RaisePropertyChanged(() => ImageList);
            }
        }

        private string _SecondVideoUrl;
        /// <summary>
        /// 第二个视频路径
        /// </summary>
        public string SecondVideoUrl
        {
            get { return _SecondVideoUrl; }
            set
            {
                _SecondVideoUrl = value;
                this.RaisePropertyChanged(() => SecondVideoUrl);
            }
        }

        /// <summary>
        /// MoRen1 to MoRen4 are four image slots with no logic beyond notification, and nothing
        /// here ties them to the MoRen flag.
        /// </summary>
        private BitmapSource _MoRen1;

        public BitmapSource MoRen1
        {
            get { return _MoRen1; }
            set { _MoRen1 = value;
                this.RaisePropertyChanged(() => MoRen1);
            }
        }

        private BitmapSource _MoRen2;

        public BitmapSource MoRen2
        {
            get { return _MoRen2; }
            set { _MoRen2 = value;
                this.RaisePropertyChanged(() => MoRen2);
            }
        }


        private BitmapSource _MoRen3;

        public BitmapSource MoRen3
        {
            get { return _MoRen3; }
            set { _MoRen3 = value;
                this.RaisePropertyChanged(() => MoRen3);
            }
        }

        private BitmapSource _MoRen4;

        public BitmapSource MoRen4
        {
            get { return _MoRen4; }
            set { _MoRen4 = value;
                this.RaisePropertyChanged(() => MoRen4);
            }
        }

        private bool _AutomaticLoopPlaySwitch;
        /// <summary>
        /// 自动播放开关
        /// </summary>
        public bool AutomaticLoopPlaySwitch
        {
            get { return _AutomaticLoopPlaySwitch; }
            // PlayType sets this only for the automatic loop name, and a direct set does not
            // change PlayType.
            set { _AutomaticLoopPlaySwitch = value; this.RaisePropertyChanged(() => AutomaticLoopPlaySwitch); }
        }
    }
}
