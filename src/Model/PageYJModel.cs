/*
 * Holds the temperature unit selected on this page as a string. The setter stores it unchecked and
 * raises a change notification.
 */
using WFanManager.Base;

namespace WFanManager.Model
{
    public class PageYJModel : ShareData
    {
        private string _TemperatureUnit;
        /// <summary>
        /// 温度单位
        /// </summary>
        public string TemperatureUnit
        {
            get { return _TemperatureUnit; }
            set { _TemperatureUnit = value;
                this.RaisePropertyChanged(() => TemperatureUnit);
            }
        }
    }
}
