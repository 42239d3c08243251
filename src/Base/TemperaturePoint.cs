namespace WFanManager
{
    /// <summary>
    /// 曲线上的一个点：序号和读数
    /// </summary>
    public class TemperaturePoint
    {
        public TemperaturePoint(int number, double value)
        {
            Number = number;
            Voltage = value;
        }

        /// <summary>
        /// 序号（秒）
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 读数
        /// </summary>
        public double Voltage { get; set; }
    }
}
