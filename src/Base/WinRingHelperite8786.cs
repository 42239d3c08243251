/*
 * Reads one fan speed from an IT8786 chip through FanByWinRing. It calls Initialize, InitSuperIO
 * and GetChipName, and calls InitEc only when the chip name matches, before the read. It returns 0
 * whenever it reads no speed.
 */
namespace WFanManager.Base
{
    /// <summary>
    /// ITE IT8786 芯片的风扇转速，经 FanByWinRing 读取
    /// </summary>
    public class WinRingHelperite8786
    {
        /// <summary>
        /// 获取风扇转速
        /// </summary>
        /// <param name="DataType">（1：获取风扇1转速）（2：获取风扇2转速）</param>
        /// <returns>转速RPM；驱动未就绪、不是该芯片或其他编号时为0</returns>
        public static int GetData(int DataType)
        {
            FanByWinRing fanByWinRing = new FanByWinRing();
            // A failed Initialize returns 0 at once, before InitSuperIO, so SIOCloseConfig is not
            // called on that path.
            if (!fanByWinRing.Initialize())
            {
                return 0;
            }

            fanByWinRing.InitSuperIO();
            int fanSpeed = 0;
            if (fanByWinRing.GetChipName() == "IT8786")
            {
                fanByWinRing.InitEc();
                switch (DataType)
                {
                    case 1: fanSpeed = fanByWinRing.GetFanRpm();
                        break;
                    case 2: fanSpeed = fanByWinRing.GetFan2Rpm();
                        break;
                }
            }
            // Runs after both a matching and a non-matching chip.
            fanByWinRing.SIOCloseConfig();
            return fanSpeed;
        }
    }
}
