// Stand-in for part of DynamicDataDisplay, which no registry here serves.
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    /// <summary>
    /// Draws a data source as a line across its whole area, the lowest and highest values at the
    /// edges, and draws it again whenever the data changes.
    /// </summary>
    public class LineGraph : FrameworkElement
    {
        private readonly IPointDataSource source;
        private readonly Pen pen;

        public LineGraph(IPointDataSource source, Color color, double thickness)
        {
            this.source = source;
            pen = new Pen(new SolidColorBrush(color), thickness);
            source.DataChanged += (s, e) => Dispatcher.BeginInvoke(new System.Action(InvalidateVisual));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Point[] points = source.GetPoints().ToArray();
            if (points.Length < 2)
                return;
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X);
            double minY = points.Min(p => p.Y), maxY = points.Max(p => p.Y);
            double width = maxX > minX ? maxX - minX : 1;
            double height = maxY > minY ? maxY - minY : 1;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                for (int i = 0; i < points.Length; i++)
                {
                    Point point = new Point((points[i].X - minX) / width * ActualWidth,
                        ActualHeight - (points[i].Y - minY) / height * ActualHeight);
                    if (i == 0)
                        context.BeginFigure(point, false, false);
                    else
                        context.LineTo(point, true, false);
                }
            }
            geometry.Freeze();
            drawingContext.DrawGeometry(null, pen, geometry);
        }
    }
}
