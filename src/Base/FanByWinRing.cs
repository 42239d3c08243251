/*
 * Reads fan speeds and a CPU temperature through port and MSR access via the Ols wrapper.
 * Initialize must run first: it creates the static Ols instance that every method, on every
 * instance, uses. Configuration registers are reached through index/data port pairs, 0x2E/0x2F for
 * one chip and 0x4E/0x4F for a second, and InitSuperIO enters configuration mode on both before
 * GetChipName or InitEc read them. InitEc derives EC address and data ports from a base value and
 * stores them in static fields, which the fan RPM methods then use to select a register and read
 * its byte.
 */
using System;
using WFanManager;

namespace WFanManager.Base
{
  public class FanByWinRing
  {
    /// <summary>
    /// Shared by all instances and null until Initialize runs, so any other call made before it
    /// throws NullReferenceException.
    /// </summary>
    private static Ols MyOls;
    private static byte IO_CONFIG_INDEX = 0x2e;
    private static byte IO_CONFIG_DATA = 0x2f;
    /// <summary>
    /// Static and 0 until InitEc sets them to the base plus 5 and plus 6; the fan RPM methods read
    /// through these ports.
    /// </summary>
    public static UInt16 ec_addr_port;
    public static UInt16 ec_data_port;
    public static UInt16 ec_addr_port11;
    public static UInt16 ec_data_port11;
    public Boolean Initialize()
    {
      MyOls = new Ols();
      // Returns true only when the driver status is no-error; the Ols object is kept either way.
      return MyOls.GetStatus() == (uint)Ols.OlsStatus.OLS_STATUS_NO_ERROR;
    }



    /// <summary>
    /// Sends the four-byte entry sequence to 0x2E once; InitSuperIO sends 0x87 twice and also
    /// covers the 0x4E port.
    /// </summary>
    public void SIOOpenConfig()
    {
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87 /* open Super IO configuration. */);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x01);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x55);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x55);
    }

    public void SIOCloseConfig()
    {
      // Writes 0x02 into configuration register 0x02 of the 0x2E/0x2F chip only; the 0x4E/0x4F
      // chip is left as InitSuperIO put it.
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x02);
      MyOls.WriteIoPortByte(IO_CONFIG_DATA, 0x02);
    }

    public void SIOWriteData(byte SIOIndex, byte SIOData)
    {
      // Index first, then data: the data port acts on whichever register the last index write
      // chose, so the pair must not be split by another access.
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
      MyOls.WriteIoPortByte(IO_CONFIG_DATA, SIOData);
    }
    public byte SIOReadData(byte SIOIndex)
    {
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
      return MyOls.ReadIoPortByte(IO_CONFIG_DATA);
    }


    //读取风扇转速
    public int GetAndUpdateFanSpeed(UInt16 hwm_indexPort, byte offset_HSB, byte offset_LSB)
    {
      byte TACH_VALUE = 2;
      int fan_speed;

      // The low byte is read first, then the high byte, both from the data port at hwm_indexPort +
      // 1.
      MyOls.WriteIoPortByte(hwm_indexPort, offset_LSB);
      fan_speed = MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1)); // value+06

      MyOls.WriteIoPortByte(hwm_indexPort, offset_HSB);
      fan_speed |= MyOls.ReadIoPortByte((ushort)(hwm_indexPort + 1)) << 8;

      // A count of 0 or 0xFFFF returns 0 instead of a speed, which also keeps the division below
      // from dividing by zero.
      if (fan_speed == 0xFFFF || fan_speed == 0x0 || TACH_VALUE == 0)
        return 0;

      // RPM = 1350000 / (2 × count): a count of 1350 gives 1350000 / 2700 = 500.
      return (1350000 / (TACH_VALUE * fan_speed));
    }

    public void InitSuperIO()
    {
      // The same entry sequence goes to port 0x2E and then to port 0x4E, so both chips are in
      // configuration mode afterwards.
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x01);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x55);
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x55);
      MyOls.WriteIoPortByte(0x4E, 0x87);
      MyOls.WriteIoPortByte(0x4E, 0x87);
      MyOls.WriteIoPortByte(0x4E, 0x01);
      MyOls.WriteIoPortByte(0x4E, 0x55);
      MyOls.WriteIoPortByte(0x4E, 0x55);
    }

    static int SuperIo_Inw(byte data)
    {
      // data++ selects register data first, read as the high byte, then data + 1 as the low byte;
      // 0x20 reads 0x20 then 0x21.
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, data++);

      int ret = MyOls.ReadIoPortByte(IO_CONFIG_DATA) << 8;
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, data);
      ret |= MyOls.ReadIoPortByte(IO_CONFIG_DATA);
      return ret;
    }
    static int SuperIo2_Inw(byte data)
    {
      // Same as SuperIo_Inw but on the 0x4E/0x4F pair.
      MyOls.WriteIoPortByte(0x4E, data++);
      int ret = MyOls.ReadIoPortByte(0x4F) << 8;
      MyOls.WriteIoPortByte(0x4E, data);
      ret |= MyOls.ReadIoPortByte(0x4F);
      return ret;

    }


    public string GetChipName()
    {
      UInt16 chip_type;
      // Needs configuration mode first; the ID is printed as lower-case hex without padding, so
      // 0x8783 gives "IT8783".
      chip_type = (UInt16)FanByWinRing.SuperIo_Inw(0x20);
      Console.WriteLine("chip type :" + Convert.ToString(chip_type, 16));
      return "IT" + Convert.ToString(chip_type, 16);
    }


    public void InitEc()
    {
      // The same register writes go to both chips before the base value is read, and that read
      // uses the first chip only.
      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x07);
      MyOls.WriteIoPortByte(IO_CONFIG_DATA, 0x04);

      MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x30);
      MyOls.WriteIoPortByte(IO_CONFIG_DATA, 0x01);
      //EC Block Enable
      MyOls.WriteIoPortByte(0x4E, 0x07);
      MyOls.WriteIoPortByte(0x4F, 0x04);

      MyOls.WriteIoPortByte(0x4E, 0x30);
      MyOls.WriteIoPortByte(0x4F, 0x01);
      //EC Block Enable
      UInt16 ec_base;
      // Registers 0x60 (high) and 0x61 (low) form the base; address and data ports sit at base + 5
      // and base + 6, e.g. base 0x0A30 gives 0x0A35 and 0x0A36.
      ec_base = (UInt16)FanByWinRing.SuperIo_Inw(0x60);
      Console.WriteLine("ec_base addr:" + Convert.ToString(ec_base, 16));
      // Both port pairs get the same values, so the methods using the ...11 ports talk to the same
      // ports as the others.
      ec_addr_port = (UInt16)(ec_base + 5);
      ec_data_port = (UInt16)(ec_base + 6);
      //DPG10S Z9/P8H61条样底板
      ec_addr_port11 = (UInt16)(ec_base + 5);
      ec_data_port11 = (UInt16)(ec_base + 6);

      Console.WriteLine("ec_addr_port :" + Convert.ToString(FanByWinRing.ec_addr_port, 16) + "  ec_data_port :" + Convert.ToString(ec_data_port, 16));
      //EC(5atom+it8783)
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x0c);//cpu fan
      // These EC writes need the ports set just above, so they must stay after that assignment.
      MyOls.WriteIoPortByte(FanByWinRing.ec_data_port, 0x00);
      //DPG10S Z9/P8H61条样底板
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port11, 0x13);//cpu fan
      MyOls.WriteIoPortByte(FanByWinRing.ec_data_port11, 0x0b);
    }


    public int CpuTemp()
    {
      UInt32 lowOrder = 0, highOrder = 0;

      // Read CPU Temperature
      MyOls.Rdmsr(0x1A2, ref lowOrder, ref highOrder);
      // Bits 16–23 of the low word are taken from each of the two MSRs; values of 100 and 35 give
      // 100 − 35 = 65.
      UInt32 cputemp = (lowOrder & 0x00FF0000) >> 16;


      // Read Thermal Status
      MyOls.Rdmsr(0x19C, ref lowOrder, ref highOrder);
      UInt32 th = (lowOrder & 0x00FF0000) >> 16;
      // The subtraction is unsigned, so 35 − 40 wraps around and the int cast turns it back into
      // −5.
      return (int)(cputemp - th);
    }



    public int GetFanRpm()
    {
      int fan_rpm = 0;

      // The count is read from register 0x0D (low byte) and 0x18 (high byte). A count of 0 (the
      // fan stopped or absent) gives 0 RPM.
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x0d);
      byte h1 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);

      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x18);
      byte h2 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);
      // h1 = 0x46 and h2 = 0x05 give count 0x0546 = 1350, and 1350000 / 2700 = 500 RPM.
      fan_rpm = ((h2 << 8) | h1);
      return fan_rpm == 0 ? 0 : (int)(1.35 * Math.Pow(10, 6) / (fan_rpm * 2));


    }

    public int GetFan2Rpm()
    {
      int fan_rpm = 0;

      // Same as GetFanRpm with registers 0x0E (low) and 0x19 (high).
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x0e);
      byte h1 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);

      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x19);
      byte h2 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);
      fan_rpm = ((h2 << 8) | h1);
      return fan_rpm == 0 ? 0 : (int)(1.35 * Math.Pow(10, 6) / (fan_rpm * 2));


    }


    public int GetFan3Rpm()
    {
      int fan_rpm = 0;

      // Registers 0x0F (low) and 0x1A (high).
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x0f);
      byte h1 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);

      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x1a);
      byte h2 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);
      fan_rpm = ((h2 << 8) | h1);
      return fan_rpm == 0 ? 0 : (int)(1.35 * Math.Pow(10, 6) / (fan_rpm * 2));


    }


    public int GetFanRpm11()
    {
      int fan_rpm = 0;
      //DPG10S Z9/P8H61条样底板
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port11, 0x19);
      // Only one byte is read, so the count is 1 to 255 and any non-zero result is at least
      // 1350000 / 510 = 2647 RPM.
      byte h3 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port11);
      fan_rpm = h3;
      return fan_rpm == 0 ? 0 : (int)(1.35 * Math.Pow(10, 6) / (fan_rpm * 2));
    }
    public int GetSysFanRpm()
    {
      int fan_rpm = 0;
      // PC4080
      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x0d);
      byte h1 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);

      MyOls.WriteIoPortByte(FanByWinRing.ec_addr_port, 0x18);
      byte h2 = MyOls.ReadIoPortByte(FanByWinRing.ec_data_port);

      fan_rpm = ((h2 << 8) | h1);
      return fan_rpm == 0 ? 0 : (int)(1.35 * Math.Pow(10, 6) / (fan_rpm * 2));
    }

  }


}
