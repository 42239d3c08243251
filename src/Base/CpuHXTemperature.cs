/*
 * Ring buffer of temperature points for a curve, sized by the configured curve time.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using LibreHardwareMonitor.Hardware;
using Microsoft.Research.DynamicDataDisplay.Common;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace WFanManager.Base
{
    public class CpuHXTemperature : RingArray<TemperaturePoint>
    {
        /// <summary>
        /// Read once when the type is first used, so a later change to the setting does not resize
        /// buffers.
        /// </summary>
        private static int TOTAL_POINTS = Convert.ToInt32(XmlHelper.GetCurveTime());
        public CpuHXTemperature() : base(TOTAL_POINTS)
        {
        }
    }
}
