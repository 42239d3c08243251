/*
 * Ring buffer of points for the CPU load curve, sized by the configured curve time.
 */
using Microsoft.Research.DynamicDataDisplay.Common;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System;
using System.Windows;

namespace WFanManager.Base
{
    public class CpuLoadData : RingArray<TemperaturePoint>
    {
        /// <summary>
        /// Fixed once when the type is first initialized.
        /// </summary>
        private static int TOTAL_POINTS = Convert.ToInt32(XmlHelper.GetCurveTime());
        public CpuLoadData() : base(TOTAL_POINTS)
        {

        }
    }
}
