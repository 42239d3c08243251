/*
 * Gathers the readings, the device connection state and the current playback settings in one
 * observable object for the views to bind to. Each setter stores its value and then raises the
 * change with no equality check, so assigning the same value again still notifies listeners. Only
 * assignment notifies: changes inside a CpuDate or PlayFiles object already held are not raised by
 * this class.
 */
using GalaSoft.MvvmLight;

namespace WFanManager.Base
{
    /// <summary>
    /// 共享数据：CPU读数、设备状态和当前播放内容。
    /// Every setter raises its change under the property's own name, which the bindings and the
    /// change handlers listen for.
    /// </summary>
    public class ShareData : ObservableObject
    {
        private CpuDate _CpuFszs;
        /// <summary>
        /// 风扇转速
        /// </summary>
        public CpuDate CpuFszs
        {
            get { return _CpuFszs; }
            // The change is raised after the field is set, so a listener that reads CpuFszs in its
            // handler sees the new value.
            set { _CpuFszs = value; this.RaisePropertyChanged(() => CpuFszs); }
        }

        private CpuDate _CpuFuZai;
        /// <summary>
        /// CPU使用率
        /// </summary>
        public CpuDate CpuFuZai
        {
            get { return _CpuFuZai; }
            // The expression form takes the raised name from the property itself, so renaming the
            // property changes the notified name with it.
            set { _CpuFuZai = value; this.RaisePropertyChanged(() => CpuFuZai); }
        }

        private CpuDate _CpuHxWenDu;
        /// <summary>
        /// CPU核心温度
        /// </summary>
        public CpuDate CpuHxWenDu
        {
            get { return _CpuHxWenDu; }
            set { _CpuHxWenDu = value; this.RaisePropertyChanged(() => CpuHxWenDu); }
        }

        private CpuDate _CpuPower;
        /// <summary>
        /// CPU功耗
        /// </summary>
        public CpuDate CpuPower
        {
            get { return _CpuPower; }
            set { _CpuPower = value; this.RaisePropertyChanged(() => CpuPower); }
        }

        private CpuDate _CpuSpeed;
        /// <summary>
        /// CPU频率
        /// </summary>
        public CpuDate CpuSpeed
        {
            get { return _CpuSpeed; }
            set { _CpuSpeed = value; this.RaisePropertyChanged(() => CpuSpeed); }
        }

        private CpuDate _CpuType;
        /// <summary>
        /// CPU型号
        /// </summary>
        public CpuDate CpuType
        {
            get { return _CpuType; }
            // CpuType is held as a CpuDate like the numeric readings, not as a string.
            set { _CpuType = value; this.RaisePropertyChanged(() => CpuType); }
        }

        private CpuDate _CpuWenDu;
        /// <summary>
        /// CPU温度
        /// </summary>
        public CpuDate CpuWenDu
        {
            get { return _CpuWenDu; }
            set { _CpuWenDu = value; this.RaisePropertyChanged(() => CpuWenDu); }
        }

        private CpuDate _Memory;
        /// <summary>
        /// 内存使用率
        /// </summary>
        public CpuDate Memory
        {
            get { return _Memory; }
            // Nothing here checks the value: null or any reading is stored and announced as it is.
            set { _Memory = value; this.RaisePropertyChanged(() => Memory); }
        }

        private CpuDate _Voltage;
        /// <summary>
        /// CPU电压
        /// </summary>
        public CpuDate Voltage
        {
            get { return _Voltage; }
            set { _Voltage = value; this.RaisePropertyChanged(() => Voltage); }
        }

        private CpuDate _CpuSpe;
        /// <summary>
        /// 环境噪音
        /// </summary>
        public CpuDate CpuSpe
        {
            get { return _CpuSpe; }
            set { _CpuSpe = value; this.RaisePropertyChanged(() => CpuSpe); }
        }

        private CpuDate _CpuSbzs;
        /// <summary>
        /// 水泵转速
        /// </summary>
        public CpuDate CpuSbzs
        {
            get { return _CpuSbzs; }
            set { _CpuSbzs = value; this.RaisePropertyChanged(() => CpuSbzs); }
        }

        private CpuDate _CpuJxfs;
        /// <summary>
        /// 机箱风扇
        /// </summary>
        public CpuDate CpuJxfs
        {
            get { return _CpuJxfs; }
            set { _CpuJxfs = value; this.RaisePropertyChanged(() => CpuJxfs); }
        }

        private string _SheBei;
        /// <summary>
        /// 设备连接状态
        /// </summary>
        public string SheBei
        {
            get { return _SheBei; }
            // SheBei is a plain string, unlike the CpuDate readings; assigning null raises a
            // change like any other value.
            set { _SheBei = value; this.RaisePropertyChanged(() => SheBei); }
        }

        private PlayFiles _CurrentPlayFiles;
        /// <summary>
        /// 当前播放设置
        /// </summary>
        public PlayFiles CurrentPlayFiles
        {
            get { return _CurrentPlayFiles; }
            // Listeners here hear only that a settings object was assigned. A change to
            // CurrentFile or PlayFileList inside it is raised by that PlayFiles object, so
            // bindings to those must listen to it.
            set { _CurrentPlayFiles = value; this.RaisePropertyChanged(() => CurrentPlayFiles); }
        }

        private CpuDate _CurrentShowData;
        /// <summary>
        /// 当前数据图片显示的读数，不是数据图片时为null
        /// </summary>
        public CpuDate CurrentShowData
        {
            get { return _CurrentShowData; }
            // Assigning null, when no data picture shows, raises a change as well, so listeners
            // must allow for a null value.
            set { _CurrentShowData = value; this.RaisePropertyChanged(() => CurrentShowData); }
        }
    }
}
