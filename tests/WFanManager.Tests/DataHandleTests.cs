using WFanManager.Base;
using Xunit;

namespace WFanManager.Tests
{
    /// <summary>
    /// The frame checksum that the display checks, and the hex form the frames are logged in.
    /// </summary>
    public class DataHandleTests
    {
        [Fact]
        public void CheckSumAddsTheFrameBytesWrappingAtByteSize()
        {
            // A brightness frame as ADBFileHelper.Set_Brightness builds it: aa f5, length 5,
            // sequence 1, command 07, selector 00, brightness 100.
            byte[] frame = { 0xaa, 0xf5, 0x05, 0x00, 0x01, 0x07, 0x00, 0x64 };

            Assert.Equal((byte)((0xaa + 0xf5 + 0x05 + 0x01 + 0x07 + 0x64) % 256), DataHandle.CheckSum(frame, frame.Length, 0));
        }

        [Fact]
        public void CheckSumCoversFromTheStartIndexUpToButNotIncludingTheEndIndex()
        {
            byte[] data = { 0x10, 0x01, 0x02, 0x40 };

            Assert.Equal(0x03, DataHandle.CheckSum(data, 3, 1));
        }

        [Fact]
        public void HexStringsRoundTripWithPaddingAndSpaces()
        {
            Assert.Equal("AAF50A00", DataHandle.ByteArrayToHexString(new byte[] { 0xaa, 0xf5, 0x0a, 0x00 }));
            Assert.Equal(new byte[] { 0x0a, 0x1b }, DataHandle.HexStringToByteArray("0A 1B"));
            Assert.Null(DataHandle.HexStringToByteArray("0A1"));
        }
    }
}
