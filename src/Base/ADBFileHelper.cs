using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;

namespace WFanManager.Base
{
    /// <summary>
    /// TCP通信
    /// </summary>
    public class ADBFileHelper
    {
        //设置端口
        public static int port = Convert.ToInt32(XmlHelper.GetServerPort());
        /// <summary>
        /// Shared by every command method; the catch blocks replace it, so callers must not cache
        /// this reference.
        /// </summary>
        public static Socket _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="cmd">命令</param>
        public static byte[] sendData(byte[] cmd)
        {
            // The device reply is read into a fixed 8-byte buffer; longer replies are truncated
            // and shorter ones leave trailing zeros.
            byte[] reClient = new byte[8];
            // Reconnect before sending; a failed connect closes and replaces the socket, and the
            // send below then fails and is swallowed.
            try
            {
                //防止重复连接
                while (!_sock.Connected)
                {
                    // Loops until connected or an exception is thrown, so a refused connection
                    // exits through the catch rather than spinning.
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
            }
            catch (Exception)
            {
                // Shutdown throws on a socket whose link has dropped; the socket is closed and
                // replaced all the same, so the next call connects again.
                try
                {
                    _sock.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {

                }
                _sock.Close();
                _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            try
            {
                 // Three-second receive timeout so a silent device cannot block the caller
                 // indefinitely.
                 _sock.ReceiveTimeout = 3000;
                _sock.Send(cmd);
                _sock.Receive(reClient);
                System.Console.WriteLine(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff][发送] ") + DataHandle.ByteArrayToHexString(cmd));
                System.Console.WriteLine(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff][接收] ") + DataHandle.ByteArrayToHexString(reClient));
            }
            catch (Exception e1)
            {
                // Socket errors may arrive directly or wrapped; both are checked for the Win32
                // error code.
                Win32Exception w32ex = e1 as Win32Exception;
                if (w32ex == null)
                {
                    w32ex = e1.InnerException as Win32Exception;
                }

                if (w32ex != null)
                {
                    int code = w32ex.ErrorCode;
                    // Codes 10057 and 10053 are expected while the link is down and are not
                    // logged; other socket errors are.
                    if (code != 10057 && code != 10053)
                    {
                        LogHelper.Error("设备连接发送错误：" + e1.StackTrace);
                    }
                }
            }

            // Returned even when sending failed, so callers get an 8-byte all-zero buffer rather
            // than null.
            return reClient;
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="socket"></param>
        public static void AsynRecive(Socket socket)
        {
            // Re-arms itself after each read; received bytes are discarded. A read of 0 bytes
            // (the peer has closed) or a failed read closes the socket instead.
            byte[] _buffer = new byte[8];
            try
            {
                socket.BeginReceive(_buffer, 0, _buffer.Length, SocketFlags.None, asyncResult =>
                {
                    try
                    {
                        //完成接收数据请求的异步发送
                        //获取的数据存放在data
                        if (socket.EndReceive(asyncResult) > 0)
                            AsynRecive(socket);
                        else
                            socket.Close();
                    }
                    catch (Exception e)
                    {
                        LogHelper.Info("接收设备数据异常：" + e.Message);
                        socket.Close();
                    }
                }, null);
            }
            catch (Exception e)
            {
                LogHelper.Info("接收设备数据异常：" + e.Message);
            }
        }


        /// <summary>
        /// 操作发送数据
        /// </summary>
        /// <param name="cmd"></param>
        public static void sendOperationData(byte[] cmd)
        {
            //防止断开连接后重连
            try
            {
                // Fire-and-forget variant used for periodic fan data: it sends without waiting for
                // any reply.
                if (!_sock.Connected)
                {
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
            }
            catch (Exception)
            {
                // As in sendData, the socket is replaced even when Shutdown throws.
                try
                {
                    _sock.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {

                }
                _sock.Close();
                _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            }
            try
            {
                _sock.Send(cmd);
                System.Console.WriteLine(DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss.fff][发送] ") + DataHandle.ByteArrayToHexString(cmd));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 自增序列型控制
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        private static int GetserialNumber(int number)
        {
            // Returns number + 1; the wrap check assigns only the local parameter and does not
            // affect the result.
            int serialNumber = number + 1;
            if (number >= 65536)
            {
                number = 0;
            }
            return serialNumber;
        }

        //协议 
        /// <summary>
        /// 设置亮度
        /// </summary>
        /// <param name="brightness"></param>
        public static void Set_Brightness(int brightness)
        {
            // Frame layout: aa f5, 2-byte little-endian length, sequence byte, command byte,
            // payload, checksum over all preceding bytes.
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            // Length 5 counts sequence, command, the two payload bytes and the checksum, excluding
            // the header and the length itself.
            cmd.AddRange(BitConverter.GetBytes((ushort)5));//长度
            // Called with 0, so the sequence byte is always 1 for this command.
            cmd.Add((byte)GetserialNumber(0));//序列号
            cmd.Add(0x07);//命令码
            cmd.Add(0x00);//亮度设置选择
            // Cast truncates to the low 8 bits, so values above 255 wrap.
            cmd.Add((byte)brightness);//亮度值

            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 设置风扇数据
        /// </summary>
        /// <param name="number"></param>
        /// <param name="surfaceTemperature"></param>
        /// <param name="CoreTemperature"></param>
        /// <param name="packageTemperature"></param>
        /// <param name="voltage"></param>
        /// <param name="speed"></param>
        /// <param name="CPUUsage"></param>
        /// <param name="MemoryUsage"></param>
        public static void Set_FanData(int number, int surfaceTemperature, int CoreTemperature, int packageTemperature, int voltage,
            int speed, int CPUUsage, int MemoryUsage)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            // 0x12 = 18: sequence 1 + command 1 + three temperatures 6 + voltage 3 + speed 2 + CPU
            // usage 2 + memory usage 2.
            cmd.AddRange(BitConverter.GetBytes((ushort)0x12));//长度
            // Only the low byte of number + 1 is sent, so the sequence wraps every 256 frames.
            cmd.Add((byte)GetserialNumber(number));//序列号
            cmd.Add(0x15);//命令码

            // Each value is cast to ushort and written little-endian; negative or above-65535
            // values wrap.
            cmd.AddRange(BitConverter.GetBytes((ushort)surfaceTemperature));//表面温度
            cmd.AddRange(BitConverter.GetBytes((ushort)CoreTemperature));//核心温度
            cmd.AddRange(BitConverter.GetBytes((ushort)packageTemperature));//CPU封装温度
            // Voltage is sent as a 3-byte little-endian integer, e.g. 1200 becomes b0 04 00.
            cmd.Add((byte)((voltage >> 0) & 0xFF));//电压低位
            cmd.Add((byte)((voltage >> 8) & 0xFF));//电压
            cmd.Add((byte)((voltage >> 16) & 0xFF));//电压高位
            cmd.AddRange(BitConverter.GetBytes((ushort)speed));//转速
            cmd.AddRange(BitConverter.GetBytes((ushort)CPUUsage));//CPU使用率
            cmd.AddRange(BitConverter.GetBytes((ushort)MemoryUsage));//内存使用率
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendOperationData(cmd.ToArray());
        }

        /// <summary>
        /// 设置、删除图片或视频
        /// </summary>
        /// <param name="number"></param>
        /// <param name="FileName"></param>
        public static void Set_ImageVideoOrDelete(int number, string FileName)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            // 35 = sequence 1 + command 1 + 32-byte file name field.
            cmd.AddRange(BitConverter.GetBytes((ushort)35));//长度
            cmd.Add((byte)GetserialNumber(number));//序列号
            cmd.Add(0x1f);//命令码
            byte[] fileNameBytes = System.Text.Encoding.UTF8.GetBytes(FileName);
            // Names over 32 UTF-8 bytes are dropped without sending; shorter names are zero-padded
            // to 32 bytes.
            if (fileNameBytes.Length <= 32)
            {
                cmd.AddRange(fileNameBytes);
                DataHandle.List_Add(cmd, 0, 32 - fileNameBytes.Length);
            }
            else { return; }
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 设置背景图片
        /// </summary>
        /// <param name="number"></param>
        /// <param name="type"></param>
        /// <param name="FileName"></param>
        /// <param name="showData"></param>
        /// <param name="Unit"></param>
        public static void Set_BackgroundImage(int number,int type, int showData, string Unit, string FileName)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            // 41 = sequence 1 + command 1 + type 1 + display parameter 2 + unit 3 + file name 32.
            cmd.AddRange(BitConverter.GetBytes((ushort)41));//长度
            cmd.Add((byte)GetserialNumber(number));//序列号
            cmd.Add(0x22);//命令码
            cmd.Add((byte)type);//背景种类
            cmd.AddRange(BitConverter.GetBytes((ushort)showData));//显示参数
            // The unit is UTF-8 like the file name: ℃ and ℉ take the 3 bytes of the field.
            byte[] unitBytes = System.Text.Encoding.UTF8.GetBytes(Unit);
            // A unit longer than 3 bytes is sent as an empty field, so the frame keeps its
            // declared length.
            if (unitBytes.Length <= 3)
            {
                cmd.AddRange(unitBytes);
                DataHandle.List_Add(cmd, 0, 3 - unitBytes.Length);
            }
            else { DataHandle.List_Add(cmd, 0, 3); }
            byte[] fileNameBytes = System.Text.Encoding.UTF8.GetBytes(FileName);
            if (fileNameBytes.Length <= 32)
            {
                cmd.AddRange(fileNameBytes);
                DataHandle.List_Add(cmd, 0, 32 - fileNameBytes.Length);
            }
            else { return; }

            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 打开/关闭屏幕
        /// </summary>
        /// <param name="operation"></param>
        public static void Set_OpenOrCloseScreen(int operation)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x24);//命令码
            cmd.Add((byte)operation);//操作
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 选择视频循环播放模式
        /// </summary>
        /// <param name="operation"></param>
        public static void Set_VideoLoopMode(int operation)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x26);//命令码
            cmd.Add((byte)operation);//参数值
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }


        /// <summary>
        /// 选择是否开启视频随机播放
        /// </summary>
        /// <param name="operation"></param>
        public static void Set_VideoRandomMode(int operation)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x27);//命令码
            cmd.Add((byte)operation);//参数值
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 获取终端版本
        /// </summary>
        public static byte[] Get_TerminalVersion()
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x2e);//命令码
            cmd.Add(0x00);//保留字段
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            // Returns the raw 8-byte reply, or null when not connected.
            if (App.IsConnection)
                return sendData(cmd.ToArray());

            return null;
        }

        /// <summary>
        /// 获取终端底噪
        /// </summary>
        public static byte[] Get_TerminalEnvironmentalNoise()
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x2f);//命令码
            cmd.Add(0x00);//保留字段
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                return sendData(cmd.ToArray());
            return null;
        }

        /// <summary>
        /// 设置图片旋转角度
        /// </summary>
        /// <param name="angle"></param>
        public static void Set_PictureRotationAngle(int angle)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            // Shares command code 0x32 with Set_OTA below.
            cmd.Add(0x32);//命令码
            cmd.Add((byte)angle);//角度
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 设置多语言
        /// </summary>
        /// <param name="language"></param>
        public static void Set_Language(int language)
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x04));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x30);//命令码
            cmd.Add((byte)language);//语言
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                sendData(cmd.ToArray());
        }

        /// <summary>
        /// 进入OTA
        /// </summary>
        public static byte[] Set_OTA()
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            // Length 3 means no payload byte: only sequence and command.
            cmd.AddRange(BitConverter.GetBytes((ushort)0x03));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x32);//命令码
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                return sendData(cmd.ToArray());
            return null;
        }

        /// <summary>
        /// 获取OTA版本
        /// </summary>
        public static byte[] Get_OTAVersion()
        {
            List<byte> cmd = new List<byte>();
            cmd.Add(0xaa);
            cmd.Add(0xf5);

            cmd.AddRange(BitConverter.GetBytes((ushort)0x03));//长度
            cmd.Add((byte)GetserialNumber(0x00));//序列号
            cmd.Add(0x33);//命令码
            cmd.Add(DataHandle.CheckSum(cmd.ToArray(), cmd.Count, 0));//校验码
            if (App.IsConnection)
                return sendData(cmd.ToArray());

            return null;
        }
    }
}
