using System;

namespace WFanManager.Base
{
    class WinRingHelperNCT5532D
    {
        /// <summary>
        /// Shared by all static methods, so only one call may be in progress at a time; GetData
        /// creates a new instance on each call and releases it before returning.
        /// </summary>
        static Ols MyOls;
        static ushort IO_CONFIG_INDEX = 0x2E;
        static ushort IO_CONFIG_DATA = 0x2F;

        /// <summary>
        /// 获取风扇转速
        /// </summary>
        /// <param name="DataType">（1：获取风扇1转速）（2：获取风扇2转速）</param>
        /// <returns></returns>
        public static int GetData(int DataType)
        {
            if (!InitializeOls())
            {
                return 0;
            }

            SIOOpenConfig();
            SIOWriteData(0x07, 0x0B);           //Logic Device Number 0x0B

            // The base address is read as two bytes, high byte from 0x60 and low byte from 0x61;
            // for example 0x03 and 0x10 give 0x310.
            UInt16 hwm_indexPort = (UInt16)(SIOReadData(0x61) | (SIOReadData(0x60) << 8));  //index 2Eh
            SIOCloseConfig();

            // Both fans are read on every call, whichever one DataType asks for; the index port is
            // base + 5 and the data port is base + 6.
            int fanSpeed1 = GetAndUpdateFanSpeed((UInt16)(hwm_indexPort + 5), 0x04, 0xC0, 0xC1);        //read and update fan speed
            int fanSpeed2 = GetAndUpdateFanSpeed((UInt16)(hwm_indexPort + 5), 0x04, 0xC2, 0xC3);

            // Release happens before the switch, so an unknown DataType still frees the driver and
            // then returns 0.
            DeinitializeOls();

            // Any value other than 1 or 2 returns 0, which cannot be told apart from a stopped fan
            // or a failed initialisation.
            switch (DataType)
            {
                case 1: DataType = fanSpeed1;
                    break;
                case 2:
                    DataType = fanSpeed2;
                    break;
                default: DataType = 0;
                    break;
            }
            return DataType;
        }

        /// <summary>
        /// 初始化底层
        /// </summary>
        /// <returns></returns>
        public static bool InitializeOls()
        {
            // Status 0 is treated as ready; on any other status GetData returns 0 without
            // releasing this instance.
            MyOls = new Ols();
            return MyOls.GetStatus() == (uint)Ols.OlsStatus.OLS_STATUS_NO_ERROR;
        }

        /// <summary>
        /// 释放底层
        /// </summary>
        public static void DeinitializeOls()
        {
            MyOls.DeinitializeOls();
        }

        public static void SIOOpenConfig()
        {
            // The same byte is written twice on purpose; the configuration registers are reached
            // only after both writes.
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0x87);
        }

        public static void SIOCloseConfig()
        {
            // Must follow every SIOOpenConfig, and must come before the fan registers are read at
            // base + 5.
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, 0xAA);  //Exit Extended Function Mode
        }

        private static void SIOWriteData(Byte SIOIndex, Byte SIOData)
        {
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
            MyOls.WriteIoPortByte(IO_CONFIG_DATA, SIOData);
        }

        public static Byte SIOReadData(Byte SIOIndex)
        {
            MyOls.WriteIoPortByte(IO_CONFIG_INDEX, SIOIndex);
            return MyOls.ReadIoPortByte(IO_CONFIG_DATA);
        }

        public static int GetAndUpdateFanSpeed(UInt16 hwm_indexPort, Byte BankNo, Byte offset_HSB, Byte offset_LSB)
        {
            //FAN Tachometer 1  HSB
            //	hwm_index_port=310h+5h=315h,hwm_data_port=315h+1h=316h

            MyOls.WriteIoPortByte(hwm_indexPort, 0x4E);  //write Bank Select Register
            // The bank is chosen before the offsets are written, because the offset bytes are
            // taken relative to the selected bank.
            MyOls.WriteIoPortByte((UInt16)(hwm_indexPort + 1), BankNo);
            // The low byte is read first and the high byte second; the result is the combined
            // 16-bit count.
            MyOls.WriteIoPortByte(hwm_indexPort, offset_LSB);
            int value = MyOls.ReadIoPortByte((UInt16)(hwm_indexPort + 1));
            MyOls.WriteIoPortByte(hwm_indexPort, offset_HSB);
            value |= MyOls.ReadIoPortByte((UInt16)(hwm_indexPort + 1)) << 8;
            // An all-ones value (0xFFFF) is reported as 0, the same as a zero reading, so callers
            // see 0 for both no reading and stopped.
            if (value == 0xFFFF)
                value = 0;
            else if (value == 0)
                value = 0;

            return value;
        }
    }
}
