/*
 * Packs the bound values into a new two-element array and passes them on as one object.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace WFanManager.Base
{
    public class ConvertertZiDingYi : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object[] pair = new object[2];
            // Three or more values make CopyTo throw, and a single value leaves the second slot
            // null.
            values.CopyTo(pair, 0);
            return pair;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
