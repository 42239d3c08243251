// Stand-in for part of DynamicDataDisplay, which no registry here serves.
using System.Windows.Controls;

namespace Microsoft.Research.DynamicDataDisplay.Charts.Axes
{
    /// <summary>
    /// The horizontal axis of a chart, counted in whole numbers.
    /// </summary>
    public class HorizontalIntegerAxis : Border
    {
        /// <summary>
        /// The position on the chart's x scale of a number on this axis.
        /// </summary>
        public double ConvertToDouble(int value)
        {
            return value;
        }

        /// <summary>
        /// Takes the axis off its chart.
        /// </summary>
        public void Remove()
        {
            (Parent as Panel)?.Children.Remove(this);
        }
    }
}
