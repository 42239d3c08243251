/*
 * Colours a temperature reading for WPF bindings with a lower limit than the core converter. The
 * value is parsed as a number, then returned as a red brush at or above the limit for the unit in
 * App.Temperature, otherwise as the #02d0e8 brush.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace WFanManager.Base
{
    /// <summary>
    /// 温度颜色转换器  
    /// </summary>
    public class ConvertertCpuWenDu : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields false, not a brush.
            if (value == null)
            {
                return false;
            }
            // Text that is not a number throws FormatException from double.Parse.
            var temperature = double.Parse(value.ToString());
            var converter = new BrushConverter();

            Brush red = converter.ConvertFromInvariantString("#FFFF0000") as Brush;
            Brush black = converter.ConvertFromInvariantString("#02d0e8") as Brush;

            //温度变红
            if (App.Temperature == "摄氏度/℃"||App.Temperature== "Centigrade/℃")
            {
                // The limit is 80 °C, matching 176 °F below: 80 × 9/5 + 32 = 176.
                if (temperature >= 80)
                {
                    return red;
                }
                else
                {
                    return black;
                }
            }
            else
            {
                // Reached for every unit string other than the two Celsius names.
                if (temperature >= 176)
                {
                    return red;
                }
                else
                {
                    return black;
                }
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
