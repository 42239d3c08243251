/*
 * Colours a temperature reading for WPF bindings. The value is parsed as a number and compared
 * with a limit chosen by the App.Temperature unit setting. At or above the limit it returns a red
 * brush, and below it the #02d0e8 brush.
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
    public class ConvertertCpuHxWenDu : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value yields false, not a brush.
            if (value == null)
            {
                return false;
            }
            // Parsed with the current culture, so text that is not a number throws
            // FormatException.
            var temperature = double.Parse(value.ToString());
            var converter = new BrushConverter();

            Brush red = converter.ConvertFromInvariantString("#FFFF0000") as Brush;
            Brush black = converter.ConvertFromInvariantString("#02d0e8") as Brush;

            //温度变红
            if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
            {
                // The limit is 90 °C, the same limit as 194 °F in the other branch: 90 × 9/5 + 32
                // = 194.
                if (temperature >= 90)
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
                // Any unit string other than the two Celsius names lands here, including an unset
                // one.
                if (temperature >= 194)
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
