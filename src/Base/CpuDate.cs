/*
 * Holds one named reading, with its index, value and unit, for display binding. Each setter stores
 * the value and raises PropertyChanged through MvvmLight's ObservableObject.
 */
using GalaSoft.MvvmLight;

namespace WFanManager.Base
{
    public class CpuDate : ObservableObject
    {
        private int _TNumber;
        /// <summary>
        /// 温度序号
        /// </summary>
        public int TNumber
        {
            get { return _TNumber; }
            set { _TNumber = value;
                // The notification fires on every set, even when the new value equals the old one.
                this.RaisePropertyChanged(() => TNumber);
            }
        }

        private string _DataName;
        /// <summary>
        /// 温度名称
        /// </summary>
        public string DataName
        {
            get { return _DataName; }
            set
            {
                _DataName = value;
                this.RaisePropertyChanged(() => DataName);
            }
        }
        private string _DataValue;
        /// <summary>
        /// 温度
        /// </summary>
        public string DataValue
        {
            get { return _DataValue; }
            set
            {
                // The value is kept as text, so any rounding or unit conversion has to happen
                // before it is assigned.
                _DataValue = value;
                this.RaisePropertyChanged(() => DataValue);
            }
        }
        private string _DataUnit;
        /// <summary>
        /// 单位
        /// </summary>
        public string DataUnit
        {
            get { return _DataUnit; }
            set
            {
                _DataUnit = value;
                this.RaisePropertyChanged(() => DataUnit);
            }
        }
    }
}
