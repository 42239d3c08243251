using System;
using System.Windows.Data;

namespace WFanManager.Base
{
    /// <summary>
    /// Packs all bound values into one array: the three navigation texts that the main window
    /// passes to its navigation commands.
    /// </summary>
    public class ConvertertDaoHang : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.Clone();
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
