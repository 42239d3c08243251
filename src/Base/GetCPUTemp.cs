/*
 * Polls hardware sensors through LibreHardwareMonitor and copies selected readings into a
 * ShareData as formatted strings. GetCpuOpen opens the one static Computer. Each GetShareData call
 * first refreshes every hardware node and its sub-hardware with UpdateVisitor, then walks the
 * hardware list. GetCpuClose closes the Computer. The first CPU name seen is cached and decides
 * which sensor names are read: AMD CPUs use substring-matched Core and CCD1 temperatures and take
 * voltage from motherboard sub-hardware, while other CPUs use exactly named CPU sensors.
 * Temperatures are converted to Fahrenheit unless App.Temperature holds one of the two Celsius
 * labels.
 */
using System;
using LibreHardwareMonitor.Hardware;
using System.Windows.Threading;
using System.Linq;

namespace WFanManager.Base
{
  /// <summary>
  /// VisitComputer hands the walk to Traverse, and VisitHardware updates a node and then recurses
  /// into its sub-hardware; sensors and parameters need no action.
  /// </summary>
  public class UpdateVisitor : IVisitor
  {
    public void VisitComputer(IComputer computer)
    {
      computer.Traverse(this);
    }

    public void VisitHardware(IHardware hardware)
    {
      hardware.Update();
      foreach (IHardware subHardware in hardware.SubHardware)
      {
        subHardware.Accept(this);
      }
    }
    public void VisitSensor(ISensor sensor)
    {
    }

    public void VisitParameter(IParameter parameter)
    {
    }
  }


  public class GetCPUTemp
  {
    /// <summary>
    /// One Computer shared by all callers; GetCpuOpen must run before GetShareData reads it.
    /// </summary>
    public static Computer computer = new Computer();

    /// <summary>
    /// Null until GetShareData meets the first CPU and never replaced after that, so the AMD or
    /// other branch choice holds for the rest of the process.
    /// </summary>
    private static string CpuType = null;

    public static void GetCpuOpen()
    {
      computer.Open();
      computer.IsCpuEnabled = true;
      computer.IsControllerEnabled = true;
      computer.IsGpuEnabled = true;
      computer.IsMemoryEnabled = true;
      computer.IsMotherboardEnabled = true;
      computer.IsPsuEnabled = true;//电源信息
    }

    /// <summary>
    /// 是否是AMD  R5
    /// </summary>
    /// <returns></returns>
    private static bool Is_AMD_Cpu()
    {
      // Case-sensitive substring test; CpuType must already be set, since Contains on null throws.
      if (CpuType.Contains("AMD"))
      {
        return true;
      }
      else
      {
        return false;
      }
    }
    public static void GetCpuClose()
    {
      computer.Close();
    }
    public static void GetShareData(ShareData shareData)
    {
      try
      {
        // Refreshes every sensor first, so the loop below reads values from this poll.
        GetCPUTemp.computer.Accept(new UpdateVisitor());
        foreach (IHardware hardware in GetCPUTemp.computer.Hardware)
        {
          if (hardware.HardwareType == HardwareType.Cpu)
          {
            // The displayed name updates on every poll, while the cached CpuType is set only once
            // below.
            shareData.CpuType.DataValue = hardware.Name; // CPU信息
            if (CpuType == null)
            {
              CpuType = hardware.Name; // CPU信息
              LogHelper.Debug("CpuType=" + CpuType);
            }
            if (Is_AMD_Cpu())//AMD CPU独立设置温度和电压
            {
              foreach (ISensor sensor in hardware.Sensors)
              {
                LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}", hardware.HardwareType, sensor.SensorType, sensor.Name, sensor.Value));
                if (sensor.SensorType == SensorType.Temperature)
                {
                  // Any temperature sensor whose name contains "Core" matches; with several
                  // matches the last one in sensor order wins, and each match raises its own
                  // notification.
                  if (sensor.Name.Contains("Core"))
                  {
                    if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                    {
                      shareData.CpuHxWenDu.DataValue = Convert.ToDouble(sensor.Value).ToString("f0"); // 核心温度
                    }
                    else
                    {
                      shareData.CpuHxWenDu.DataValue = Convert.ToDouble(32 + (sensor.Value * 1.8)).ToString("f0");
                    }
                    shareData.RaisePropertyChanged("CpuHxWenDu");
                  }
                  if (sensor.Name.Contains("CCD1")) //AMD CPU采用CCD温度
                  {
                    if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                    {
                      shareData.CpuWenDu.DataValue = Convert.ToDouble(sensor.Value).ToString("f0"); // 封装温度
                    }
                    else
                    {
                      shareData.CpuWenDu.DataValue = Convert.ToDouble(32 + (sensor.Value * 1.8)).ToString("f0");
                    }
                    shareData.RaisePropertyChanged("CpuWenDu");
                  }
                }
                // Only a non-zero load is taken, so a zero reading leaves the previous value in
                // place.
                if (sensor.SensorType == SensorType.Load && sensor.Name == "CPU Total" && Convert.ToDouble(sensor.Value) != 0)
                {
                  shareData.CpuFuZai.DataValue = Convert.ToDouble(sensor.Value).ToString("f0");// 负载
                  shareData.RaisePropertyChanged("CpuFuZai");
                }
                if (sensor.SensorType == SensorType.Clock && sensor.Name == "Core #1")
                {
                  shareData.CpuSpeed.DataValue = Convert.ToDouble(sensor.Value).ToString("f0");// 主频
                }
                if (sensor.SensorType == SensorType.Power && sensor.Name == "Package")
                {
                  // Power keeps one decimal: 65.43 gives "65.4".
                  shareData.CpuPower.DataValue = Convert.ToDouble(sensor.Value).ToString("f1");// 功耗w
                  shareData.RaisePropertyChanged("CpuPower");
                }
              }
            }
            else
            {
              foreach (ISensor sensor in hardware.Sensors)
              {
                LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}", hardware.HardwareType, sensor.SensorType, sensor.Name, sensor.Value));
                if (sensor.SensorType == SensorType.Temperature)
                {
                  // Non-AMD sensor names are matched exactly, unlike the substring tests in the
                  // AMD branch.
                  if (sensor.Name == "CPU Core #1")
                  {
                    if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                    {
                      shareData.CpuHxWenDu.DataValue = Convert.ToDouble(sensor.Value).ToString("f0"); // 核心温度
                    }
                    else
                    {
                      shareData.CpuHxWenDu.DataValue = Convert.ToDouble(32 + (sensor.Value * 1.8)).ToString("f0");
                    }
                    shareData.RaisePropertyChanged("CpuHxWenDu");
                  }
                  if (sensor.Name == "CPU Package")
                  {
                    if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                    {
                      shareData.CpuWenDu.DataValue = Convert.ToDouble(sensor.Value).ToString("f0"); // 封装温度
                    }
                    else
                    {
                      shareData.CpuWenDu.DataValue = Convert.ToDouble(32 + (sensor.Value * 1.8)).ToString("f0");
                    }
                    shareData.RaisePropertyChanged("CpuWenDu");
                  }
                }
                if (sensor.SensorType == SensorType.Load && sensor.Name == "CPU Total" && Convert.ToDouble(sensor.Value) != 0)
                {
                  shareData.CpuFuZai.DataValue = Convert.ToDouble(sensor.Value).ToString("f0");// 负载
                  shareData.RaisePropertyChanged("CpuFuZai");
                }
                if (sensor.SensorType == SensorType.Clock && sensor.Name == "CPU Core #1")
                {
                  shareData.CpuSpeed.DataValue = Convert.ToDouble(sensor.Value).ToString("f0");// 主频
                }
                if (sensor.SensorType == SensorType.Power && sensor.Name == "CPU Package")
                {
                  shareData.CpuPower.DataValue = Convert.ToDouble(sensor.Value).ToString("f1");// 功耗w
                  shareData.RaisePropertyChanged("CpuPower");
                }
                // Core voltage is read here only for non-AMD CPUs; for AMD it comes from the
                // motherboard branch below. "f3" keeps three decimals, so 1.2349 gives "1.235".
                if (sensor.SensorType == SensorType.Voltage && sensor.Name == "CPU Core")
                {
                  shareData.Voltage.DataValue = Convert.ToDouble(sensor.Value).ToString("f3"); // 电压保留3位小数
                  shareData.RaisePropertyChanged("Voltage");
                }
              }
            }
          }
          else if (hardware.HardwareType == HardwareType.Memory)
          {
            foreach (ISensor sensor in hardware.Sensors)
            {
              LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}", hardware.HardwareType, sensor.SensorType, sensor.Name, sensor.Value));
              if (sensor.SensorType == SensorType.Load && sensor.Name == "Memory")
              {
                shareData.Memory.DataValue = Convert.ToDouble(sensor.Value.ToString()).ToString("f0");// 内存使用率
              }
            }
          }
          else if (hardware.HardwareType == HardwareType.Motherboard)
          {
            // Only sub-hardware sensors are read here; the motherboard node's own sensors are not
            // examined.
            foreach (IHardware subhardware in hardware.SubHardware)
            {
              foreach (ISensor sensor in subhardware.Sensors)
              {
                LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}",hardware.HardwareType,sensor.SensorType,sensor.Name,sensor.Value));
                {
                  // Every non-zero fan overwrites CpuFszs, so the last non-zero fan in enumeration
                  // order is the value that remains.
                  if (sensor.SensorType == SensorType.Fan && Convert.ToDouble(sensor.Value) != 0)
                  {
                    shareData.CpuFszs.DataValue = Convert.ToDouble(sensor.Value.ToString()).ToString("f0");// 风扇转速
                    shareData.RaisePropertyChanged("CpuFszs");
                  }
                  // Relies on CpuType being set by the CPU branch. The CCD1 check rescans all
                  // hardware for each motherboard sensor, and every matching motherboard
                  // temperature overwrites CpuWenDu, so the last one wins.
                  if (Is_AMD_Cpu())
                  {
                    // The motherboard temperature stands in on every reading of a CPU that has no
                    // CCD1 sensor.
                    if (sensor.SensorType == SensorType.Temperature && !computer.Hardware.Any(cpu => cpu.HardwareType == HardwareType.Cpu && cpu.Sensors.Any(s => s.SensorType == SensorType.Temperature && s.Name.Contains("CCD1"))))//AMD温度采集为空时采用主板温度
                    {
                      if (App.Temperature == "摄氏度/℃" || App.Temperature == "Centigrade/℃")
                      {
                        shareData.CpuWenDu.DataValue = Convert.ToDouble(sensor.Value).ToString("f0"); // 封装温度
                      }
                      else
                      {
                        shareData.CpuWenDu.DataValue = Convert.ToDouble(32 + (sensor.Value * 1.8)).ToString("f0");
                      }
                      shareData.RaisePropertyChanged("CpuWenDu");
                    }
                    // An exact model-name match picks the "Voltage #1" sensor; every other AMD CPU
                    // uses "Vcore".
                    if (CpuType == "AMD Ryzen 9 7900X3D")
                    {
                      if (sensor.SensorType == SensorType.Voltage && sensor.Name == "Voltage #1") // VID电压
                      {
                        shareData.Voltage.DataValue = Convert.ToDouble(sensor.Value).ToString("f3");
                        shareData.RaisePropertyChanged("Voltage");
                      }
                    }
                    else
                    {
                      if (sensor.SensorType == SensorType.Voltage && sensor.Name == "Vcore") // VID电压
                      {
                        shareData.Voltage.DataValue = Convert.ToDouble(sensor.Value).ToString("f3");
                        shareData.RaisePropertyChanged("Voltage");
                      }
                    }
                  }
                }
              }
            }
          }
          else//其他
          {
            // Other hardware types, with their sub-hardware, are only logged and never written to
            // shareData.
            foreach (ISensor sensor in hardware.Sensors)
            {
              LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}", hardware.HardwareType, sensor.SensorType, sensor.Name, sensor.Value));
            }
            foreach (IHardware subhardware in hardware.SubHardware)
            {
              foreach (ISensor sensor in subhardware.Sensors)
              {
                LogHelper.Debug(string.Format("HardwareType={0},SensorType={1},Name={2},Value={3}",hardware.HardwareType,sensor.SensorType,sensor.Name,sensor.Value));
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Values set before the exception stay in shareData, and the summary log after this block
        // runs in both cases.
        LogHelper.Error("获取硬件数据发生错误GetCPUTemp.cs157:" + ex.Message);
      }
      //最终记录获取上面条件的硬件数据
      LogHelper.Debug("CpuHxWenDu=" + shareData.CpuHxWenDu.DataValue + shareData.CpuHxWenDu.DataUnit + ",CpuWenDu=" + shareData.CpuWenDu.DataValue + shareData.CpuWenDu.DataUnit +
                     ",CpuFuZai=" + shareData.CpuFuZai.DataValue +  ",CpuSpeed=" + shareData.CpuSpeed.DataValue + ",CpuPower=" + shareData.CpuPower.DataValue +
                     ",Voltage=" + shareData.Voltage.DataValue + ",Memory=" + shareData.Memory.DataValue + ",CpuFszs=" + shareData.CpuFszs.DataValue);
    }
  }
}
