/*
 * Holds the settings page state as observable properties: two flags, index values for temperature
 * unit, language and update mode, texts for unit, version, update, website, quality and hotline, a
 * website Uri and a QR code image. Each setter stores the value and then raises PropertyChanged
 * with the property name taken from the lambda, so bound views refresh on every assignment, even
 * when the value is unchanged. No setter checks or converts its value, and no property updates
 * another.
 */
using GalaSoft.MvvmLight;
using System;
using System.Windows.Media;

namespace WFanManager.Model {
    public class PageSZModel :ObservableObject{
        /// <summary>
        /// 是否最小化或者关闭
        /// </summary>
        private bool _IsMinOrClose = false;
        public bool IsMinOrClose {
            get { return _IsMinOrClose; }
            set { _IsMinOrClose = value; RaisePropertyChanged(()=>IsMinOrClose); }
        }

        /// <summary>
        /// 开机启动
        /// </summary>
        private bool _IsOpenStart = false;
        public bool IsOpenStart {
            get { return _IsOpenStart; }
            set { _IsOpenStart = value ; RaisePropertyChanged(()=>IsOpenStart); }
        }

        /// <summary>
        /// 温度
        /// </summary>
        public enum TemperatureValue {
            摄氏度,
            华氏度
        }
        /// <summary>
        /// 温度值
        /// </summary>
        private int _TemperatureUnitIndex = 0;
        /// <summary>
        /// A plain int with no range check. By position, 0 and 1 line up with the two
        /// TemperatureValue members, but the class never converts between them and never updates
        /// TemperatureUnit when this changes.
        /// </summary>
        public int TemperatureUnitIndex {
            get { return _TemperatureUnitIndex; }
            set { _TemperatureUnitIndex = value ; RaisePropertyChanged(()=>TemperatureUnitIndex); }
        }
        /// <summary>
        /// 温度单位
        /// </summary>
        private string _TemperatureUnit;
        public string TemperatureUnit {
            get { return _TemperatureUnit; }
            set { _TemperatureUnit = value; RaisePropertyChanged(()=>TemperatureUnit); }
        }

        /// <summary>
        /// 语言
        /// </summary>
        public enum LanguageValue {
            简体中文,
            英文
        }
        /// <summary>
        /// 语言类型
        /// </summary>
        private int _LanguageIndex = 0;
        /// <summary>
        /// Same pattern as TemperatureUnitIndex: an unchecked int that matches LanguageValue only
        /// by position, with no conversion in this class.
        /// </summary>
        public int LanguageIndex {
            get { return _LanguageIndex; }
            set { _LanguageIndex = value ; RaisePropertyChanged(()=>LanguageIndex); }
        }

        /// <summary>
        /// 软件版本
        /// </summary>
        private string _SoftwareVersion;
        public string SoftwareVersion {
            get { return _SoftwareVersion; }
            set { _SoftwareVersion = value ; RaisePropertyChanged(()=>SoftwareVersion); }
        }

        /// <summary>
        /// 软件升级
        /// </summary>
        public enum SoftwareUpdateValue {
            手动更新,
            自动更新
        }
        private int _UpdateIndex = 0;
        /// <summary>
        /// Unchecked int that matches SoftwareUpdateValue by position. SoftwareUpdate below is a
        /// separate string that is not kept in step with it.
        /// </summary>
        public int UpdateIndex {
            get { return _UpdateIndex; }
            set { _UpdateIndex = value ; RaisePropertyChanged(()=>UpdateIndex); }
        }

        private string _SoftwareUpdate;
        public string SoftwareUpdate {
            get { return _SoftwareUpdate; }
            set { _SoftwareUpdate = value; RaisePropertyChanged(()=>SoftwareUpdate); }
        }

        /// <summary>
        /// 官方资源
        /// </summary>
        private string _WebSiteUrl;
        /// <summary>
        /// WebSiteUrl and WebSiteUri are stored independently, so setting one leaves the other as
        /// it was.
        /// </summary>
        public string WebSiteUrl {
            get { return _WebSiteUrl; }
            set { _WebSiteUrl = value ; RaisePropertyChanged(()=>WebSiteUrl); }
        }
        /// <summary>
        /// 官网URI
        /// </summary>
        private Uri _WebSiteUri;
        public Uri WebSiteUri {
            get { return _WebSiteUri; }
            set { _WebSiteUri = value ; RaisePropertyChanged(()=>WebSiteUri); }
        }
        /// <summary>
        /// 质量保证
        /// </summary>
        private string _QualityAssurance;
        public string QualityAssurance {
            get { return _QualityAssurance; }
            set { _QualityAssurance = value ; RaisePropertyChanged(()=>QualityAssurance); }
        }
        /// <summary>
        /// 服务热线
        /// </summary>
        private string _Telphone;
        public string Telphone {
            get { return _Telphone; }
            set { _Telphone = value ; RaisePropertyChanged(()=>Telphone); }
        }

        //二维码图片
        private ImageSource _QrCode;
        /// <summary>
        /// Defaults to null until assigned. The raised notification lets a bound image refresh when
        /// a new source is set.
        /// </summary>
        public ImageSource QrCode {
            get { return _QrCode; }
            set { _QrCode = value ; RaisePropertyChanged(()=>QrCode); }
        }
    }
}
