/*
 * Ring buffer of TemperaturePoint whose capacity is read once, when the type initializes, from
 * XmlHelper.GetCurveTime.
 */
using System;
using Microsoft.Research.DynamicDataDisplay.Common;
using WFanManager;

namespace WFanManager.Base
{
  public class CpuTemperature : RingArray<TemperaturePoint>
  {
    public CpuTemperature() :
      base(TOTAL_POINTS)
    {
    }

    private static int TOTAL_POINTS = Convert.ToInt32(XmlHelper.GetCurveTime());
  }

}
