// Stand-in for WinRing0's Ols, the wrapper of the kernel driver that reaches the PC's I/O ports
// and MSRs. The driver is device access that can't be had here, so it always reports itself not
// loaded, and the fan readers that ask it then give 0, as on a PC without the driver.
namespace WFanManager
{
    public class Ols
    {
        public enum OlsStatus : uint
        {
            OLS_STATUS_NO_ERROR = 0,
            OLS_STATUS_DRIVER_NOT_LOADED = 1,
        }

        public uint GetStatus()
        {
            return (uint)OlsStatus.OLS_STATUS_DRIVER_NOT_LOADED;
        }

        public void WriteIoPortByte(ushort port, byte value)
        {
        }

        public byte ReadIoPortByte(ushort port)
        {
            return 0;
        }

        public void Rdmsr(uint index, ref uint eax, ref uint edx)
        {
            eax = 0;
            edx = 0;
        }

        public void DeinitializeOls()
        {
        }
    }
}
