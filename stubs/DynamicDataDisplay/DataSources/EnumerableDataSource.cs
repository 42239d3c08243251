// Stand-in for part of DynamicDataDisplay, which no registry here serves.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    /// <summary>
    /// Points that a line graph draws, and word of when they change.
    /// </summary>
    public interface IPointDataSource
    {
        IEnumerable<Point> GetPoints();

        event EventHandler DataChanged;
    }

    /// <summary>
    /// Turns a sequence of items into points through an x and a y mapping. When the sequence tells
    /// of changes, so does the data source.
    /// </summary>
    public class EnumerableDataSource<T> : IPointDataSource
    {
        private readonly IEnumerable<T> data;
        private Func<T, double> xMapping;
        private Func<T, double> yMapping;

        public EnumerableDataSource(IEnumerable<T> data)
        {
            this.data = data;
            if (data is INotifyCollectionChanged observable)
                observable.CollectionChanged += (s, e) => DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DataChanged;

        public void SetXMapping(Func<T, double> mapping)
        {
            xMapping = mapping;
        }

        public void SetYMapping(Func<T, double> mapping)
        {
            yMapping = mapping;
        }

        public IEnumerable<Point> GetPoints()
        {
            return data.Select(item => new Point(xMapping(item), yMapping(item))).ToList();
        }
    }
}
