/*
 * Static, stateless helpers for packet bytes: hex text conversion, little- and big-endian integer
 * reads at an offset, padding a list with a repeated byte, and one-byte additive and XOR
 * checksums. The integer readers index from offset through offset plus width minus one, so the
 * array must hold that many bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WFanManager.Base
{
  /// <summary>
  /// 数据处理类
  /// 功能描述：实现串口数据和电脑数据的处理和转换
  /// </summary>
  public class DataHandle
  {
    #region 字符串转byte数组
    /// <summary>
    /// 字节数组转16进制字符串
    /// </summary>
    /// <param name="data">字节数组</param>
    public static string ByteArrayToHexString(byte[] data)
    {
      StringBuilder sb = new StringBuilder(data.Length * 3);
      foreach (byte b in data)
      {
        // Convert.ToString(b, 16) drops leading zeros and is lower case, so 0x0A becomes "a", is
        // padded to "0a" and upper-cased to "0A" at the end.
        sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
      }
      return sb.ToString().ToUpper();
    }
    public static byte[] HexStringToByteArray(string s)
    {
      // Spaces are removed first, so "0A 1B" parses the same as "0A1B".
      s = s.Replace(" ", "");
      // Odd-length text returns null instead of throwing, so callers must check for null; a
      // non-hex pair still throws FormatException in Convert.ToByte.
      if ((s.Length % 2) != 0)
      {
        return null;
      }
      byte[] buffer = new byte[s.Length / 2];
      for (int i = 0; i < s.Length; i += 2)
      {
        buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
      }
      return buffer;
    }
    #endregion
    #region byte[]转其它数据类型
    ///<summary>
    ///byte数组——> int
    ///<summary>  
    ///<returns>int值</returns> 
    public static int BytesToInt(byte[] src, int offset = 0)
    {
      int value;
      // Little-endian: the byte at offset is lowest, so {0x01,0x02,0x03,0x04} gives 0x04030201.
      value = (int)((src[offset] & 0xFF)
              | ((src[offset + 1] & 0xFF) << 8)
              | ((src[offset + 2] & 0xFF) << 16)
              | ((src[offset + 3] & 0xFF) << 24));
      return value;
    }
    ///<summary>
    ///byte数组——>大端int（高位在前）
    ///<summary>  
    ///<returns>int值</returns> 
    public static int BytesToInt2(byte[] src, int offset = 0)
    {
      int value;
      // Big-endian: the same bytes {0x01,0x02,0x03,0x04} give 0x01020304.
      value = (int)(((src[offset] & 0xFF) << 24)
              | ((src[offset + 1] & 0xFF) << 16)
              | ((src[offset + 2] & 0xFF) << 8)
              | (src[offset + 3] & 0xFF));
      return value;
    }
    ///<summary>
    ///byte数组——>short
    ///<summary>  
    ///<returns>short值</returns> 
    public static Int16 BytesToShort(byte[] src, int offset = 0)
    {
      Int16 value;
      // {0x34,0x12} gives 0x1234; {0xFF,0xFF} gives 0xFFFF, which the Int16 cast turns into -1 in
      // the default unchecked context.
      value = (Int16)((src[offset] & 0xFF)
              | ((src[offset + 1] & 0xFF) << 8));
      return value;
    }

    /// <summary>
    /// byte数组——>大端short（高位在前）
    /// </summary>
    /// <param name="src">传入数组</param>
    /// <param name="offset">数组起始位</param>
    public static Int16 BytesToShort2(byte[] src, int offset = 0)
    {
      Int16 value;
      value = (Int16)(((src[offset] & 0xFF) << 8)
              | (src[offset + 1] & 0xFF));
      return value;
    }
    #endregion
    /// <summary>
    /// LIST用特定数扩展，方便组包
    /// </summary>
    public static List<Byte> List_Add(List<Byte> list, Byte data, int num)
    {
      for (int i = 0; i < num; i++)
      {
        list.Add(data);
      }
      return list;
    }
    public static Byte CheckSum(Byte[] pbuf, int buf_len, int start_index)
    {
      int i;
      Byte result = 0;

      // buf_len is the exclusive end index, not a count, and the byte sum wraps modulo 256: 0xF0 +
      // 0x20 gives 0x10.
      for (i = start_index; i < buf_len; i++)
      {
        result += pbuf[i];
      }

      return result;
    }
    public static Byte CheckSum_Xor(Byte[] pbuf, int buf_len, int start_index)
    {
      int i;
      Byte result = 0;

      for (i = start_index; i < buf_len; i++)
      {
        result ^= pbuf[i];
      }

      return result;
    }
  }
}
