using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;

namespace WFanManager.Base
{
    /// <summary>
    /// TCP通信
    /// </summary>
    public class AsyncTCPClient
    {
        //端口
        public static int port = Convert.ToInt32(XmlHelper.GetServerPort());


        /// <summary>
        /// Separate from the socket in ADBFileHelper, so both may hold connections to the same
        /// forwarded port.
        /// </summary>
        public static Socket _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="cmd">命令</param>
        public static byte[] sendData(byte[] cmd)
        {
            byte[] reClient = new byte[1024];
            try
            {
                //防止重复连接
                if (!_sock.Connected)
                {
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
            }
            catch (Exception ex)
            {
                // Shutdown throws on a never-connected socket, and the reconnect fails while the
                // device or the port forward is not ready, so both are guarded: the socket is
                // replaced and the error logged all the same, and the send below then fails as
                // not connected.
                try
                {
                    _sock.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {

                }
                _sock.Close();
                _sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    _sock.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                }
                catch (Exception)
                {

                }
                LogHelper.Error(ex.Message+ex.StackTrace);
            }
            try
            {
                _sock.Send(cmd);
                // Reads up to 1024 bytes with no timeout set, so a silent peer blocks this call.
                _sock.Receive(reClient);
            }
            catch (Exception e1)
            {
                Win32Exception w32ex = e1 as Win32Exception;
                if (w32ex == null)
                {
                    w32ex = e1.InnerException as Win32Exception;
                }

                if (w32ex != null)
                {
                    int code = w32ex.ErrorCode;
                    if (code != 10057 && code != 10053)
                    {
                        LogHelper.Error("设备连接发送错误：" + e1.StackTrace);
                    }
                }
            }

            return reClient;
        }




        /// <summary>
        /// 异步TCP连接
        /// </summary>
        /// <param name="data"></param>
        public static void AsynConnect(byte[] data)
        {
            // Retries only when BeginConnect itself throws; asynchronous connect failures surface
            // in the callback and are not retried.
            while (true)
            {
                try
                {
                    var point = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);
                    var client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    client.BeginConnect(point, asyncResult =>
                    {
                        try
                        {
                            client.EndConnect(asyncResult);
                        }
                        catch (Exception e)
                        {
                            // A failed connect closes its socket, so failed calls leave none open.
                            LogHelper.Error("设备未连接：" + e.StackTrace);
                            client.Close();
                            return;
                        }
                        AsynSend(client, data);
                        AsynRecive(client);


                    }, null);
                }
                catch (Exception e)
                {
                    LogHelper.Error("设备连接发送错误：" + e.StackTrace);
                    // Re-runs adb device discovery and port forwarding before the next attempt.
                    ADBHelper.ConnectDevice();
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="socket"></param>
        /// <param name="data"></param>
        public static void AsynSend(Socket socket, byte[] data)
        {
            if (socket == null || data == null)
                return;
            try
            {
                //异步发送数据
                socket.BeginSend(data, 0, data.Length, SocketFlags.None, asyncResult =>
                {
                    // Caught here: an exception on this pool thread would end the program.
                    try
                    {
                        //完成消息的异步发送
                        socket.EndSend(asyncResult);
                    }
                    catch (Exception e)
                    {
                        LogHelper.Info("异常信息：" + e.Message);
                    }
                }, null);
            }
            catch (Exception e)
            {
                LogHelper.Info("异常信息：{0}" + e.Message);
            }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        /// <param name="socket"></param>
        public static void AsynRecive(Socket socket)
        {
            byte[] _buffer = new byte[1024];
            try
            {
                // Re-arms after each read and discards the data. A read of 0 bytes (the peer has
                // closed) or a failed read closes the socket instead; the exception is caught on
                // this pool thread.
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
                        LogHelper.Info("异常信息：" + e.Message);
                        socket.Close();
                    }
                }, null);
            }
            catch (Exception e)
            {
                LogHelper.Info("异常信息：" + e.Message);
            }
        }

    }
}
