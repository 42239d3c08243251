/*
 * Reads processor information through a KernelIoControl call, parses the fixed-size byte result
 * into a ProcessorInfo struct and exposes its core name and clock speed through static properties.
 * The internal constructor does the query and stores the result in a static field, so the
 * properties give default values (null core, zero speed) until an instance is created, and each
 * later instance replaces the shared value.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace WFanManager.Base
{
	public class OptiCPUClockSpeed
	{
		internal const int IOCTL_PROCESSOR_INFORMATION = 16842852;

		private static ProcessorInfo Processor;

		public static string core
		{
			get
			{
				return Processor.Core;
			}
		}

		public static float ClockSpeed
		{
			get
			{
				// Divides the raw value by one million, so a raw 2400000000 yields 2400.
				return Processor.ClockSpeed / 1000f / 1000f;
			}
		}

		internal OptiCPUClockSpeed()
		{
            byte[] buffer = new byte[ProcessorInfo.SIZE];
            int bytesReturned = 0;
            // The buffer size must match the size that ConvertProcessorInfo checks for.
            KernelIoControl(IOCTL_PROCESSOR_INFORMATION, IntPtr.Zero, 0, buffer, ProcessorInfo.SIZE, ref bytesReturned);
            Processor = ConvertProcessorInfo(buffer);
		}

		[DllImport("kernel32.dll", EntryPoint = "KernelIoControl")]
		private static extern bool KernelIoControl(int IoControlCode, IntPtr InputBuffer, int InputBufferSize, byte[] OutputBuffer, int OutputBufferSize, ref int BytesReturned);

		private ProcessorInfo ConvertProcessorInfo(byte[] Data)
		{
			ProcessorInfo processorInfo = default(ProcessorInfo);
			// Any other buffer length returns a struct with every field at its default.
			if (Data.Length != ProcessorInfo.SIZE)
			{
				return processorInfo;
			}
			processorInfo.Version = BitConverter.ToUInt16(Data, 0);
			// Strings are fixed-width ASCII slots read at set offsets, and all NUL characters are
			// removed rather than cut at the first one.
			processorInfo.Core = Encoding.ASCII.GetString(Data, 2, 80).Replace("\0", "");
			processorInfo.CoreVersion = BitConverter.ToUInt16(Data, 82);
			processorInfo.ProcessorName = Encoding.ASCII.GetString(Data, 84, 80).Replace("\0", "");
			processorInfo.ProcessorVersion = BitConverter.ToUInt16(Data, 164);
			processorInfo.CatalogNumber = Encoding.ASCII.GetString(Data, 166, 200).Replace("\0", "");
			processorInfo.Vendor = Encoding.ASCII.GetString(Data, 366, 200).Replace("\0", "");
			processorInfo.InstructionSet = BitConverter.ToUInt32(Data, 568);
			processorInfo.ClockSpeed = BitConverter.ToUInt32(Data, 572);
			return processorInfo;
		}

		private struct ProcessorInfo
		{
			public const int SIZE = 576;

			public ushort Version;

			public string Core;

			public ushort CoreVersion;

			public string ProcessorName;

			public ushort ProcessorVersion;

			public string CatalogNumber;

			public string Vendor;

			public uint InstructionSet;

			public uint ClockSpeed;
		}
	}
}
