// Stand-in for part of DynamicDataDisplay, which no registry here serves.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>
    /// A chart: the elements put in it (its axis) and its line graphs share one area, with a grid
    /// behind them.
    /// </summary>
    public class ChartPlotter : Grid
    {
        public ChartPlotter()
        {
            AxisGrid = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1) };
            Children.Add(AxisGrid);
        }

        /// <summary>
        /// The horizontal axis put in the chart, or null once it is removed.
        /// </summary>
        public HorizontalIntegerAxis HorizontalAxis
        {
            get { return Children.OfType<HorizontalIntegerAxis>().FirstOrDefault(); }
        }

        /// <summary>
        /// The grid lines behind the graphs.
        /// </summary>
        public Border AxisGrid { get; private set; }

        public bool LegendVisible { get; set; }
    }

    public static class Plotter2DExtensions
    {
        /// <summary>
        /// Draws the data source on the chart as a line of the given colour and thickness.
        /// </summary>
        public static LineGraph AddLineGraph(this ChartPlotter plotter, IPointDataSource pointSource, Color color, double thickness, string description)
        {
            LineGraph graph = new LineGraph(pointSource, color, thickness);
            plotter.Children.Add(graph);
            return graph;
        }
    }
}
