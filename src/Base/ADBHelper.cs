using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;

namespace WFanManager.Base
{
    /// <summary>
    /// ADB帮助类
    /// </summary>
    public class ADBHelper
    {
        //设置端口
        private static int ServerPort = Convert.ToInt32(XmlHelper.GetServerPort());
        //转发端口
        private static int ClientPort = Convert.ToInt32(XmlHelper.GetClientPort());

        //连接硬件ID
        private static string ConnectDeviceID;

        //消除重复值
        private static List<string> PushFile_Lists = new List<string>();
        /// <summary>
        /// 执行ADB命令
        /// </summary>
        public static string SendAdbCmd(string cmd)
        {
            // Blocks until adb exits; standard output is returned with adb's error output after
            // it, where adb reports a failed command.
            string path = Application.StartupPath + "\\ADB\\adb.exe";
            Process p = new Process
            {
                StartInfo =
                {
                    FileName = path,
                    Arguments = cmd,
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                }
            };
            p.Start();
            // Both outputs are read before WaitForExit, the error output alongside, so a full
            // pipe cannot stall the child process.
            var error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            output += error.Result;
            p.Close();
            p.Dispose();
            return output;
        }

        /// <summary>
        /// 连接硬件
        /// </summary>
        public static bool ConnectDevice()
        {
            bool isConnect = false;
            // Flattens the devices listing into space-separated tokens, so device IDs and state
            // words appear as separate entries.
            string[] items = SendAdbCmd("devices").Replace("List of devices attached","").Replace("\r\n"," ").Replace("\t"," ").Trim().Split(' ');
            foreach (var item in items)
            {
                // Each matching device is forwarded in turn; the last one found stays in
                // ConnectDeviceID for later commands.
                if (item.StartsWith("HRBDFUN"))
                {
                    ConnectDeviceID = item;

                    // Forwards local ServerPort to ClientPort on the device, which is the port the
                    // TCP helpers connect to on 127.0.0.1.
                    SendAdbCmd("-s " + ConnectDeviceID + " forward tcp:" + ServerPort + " tcp:" + ClientPort);
                    isConnect = true;
                }
            }
            // Once no device is attached, the files are pushed again to the next one.
            if (!isConnect)
                PushFile_Lists.Clear();
            return isConnect;
        }

        /// <summary>
        /// 推送文件
        /// </summary>
        /// <param name="filePath">PC源地址</param>
        /// <param name="fileName"></param>
        public static void PushFile(string filePath, string fileName)
        {
            // A path is pushed at most once while a device stays attached; later calls with the
            // same path return even if the first push failed.
            foreach (var item in PushFile_Lists)
            {
                if(filePath == item)
                {
                    return;
                }
            }
            PushFile_Lists.Add(filePath); 
            SendAdbCmd("-s " + ConnectDeviceID + " push \"" + filePath + "\" \"/storage/emulated/0/" + fileName + "\"");
        }

        /// <summary>
        /// 安装更新
        /// </summary>
        /// <param name="filePath">PC源地址</param>
        public static bool PushUpdate(string filePath)
        {
            string order = "-s " + ConnectDeviceID + " install -r -d \"" + filePath + "\"";
            string str = SendAdbCmd(order);
            LogHelper.Debug("cmd=" +order+",text=" + str);
            // adb reports install success on standard output, so absence of "Success" is treated
            // as failure.
            if (str.Contains("Success"))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 推送OTA包
        /// </summary>
        /// <param name="filePath">PC源地址</param>
        public static bool PushOTA(string filePath)
        {
            string order = "-s " + ConnectDeviceID + " push \"" + filePath + "\"" + " \"/storage/emulated/0/ota_package/update.zip\"";
            LogHelper.Debug("cmd=" + order);
            string str = SendAdbCmd(order);
            // adb reports a finished push as "1 file pushed"; anything else is a failure.
            return str.Contains("pushed");
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public static bool UnLoad()
        {
            string str = SendAdbCmd("-s " + ConnectDeviceID + " uninstall com.bririvik.funcpuapplication");
            if (str.Contains("Success"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重启终端
        /// </summary>
        public static bool ReBootDevice()
        {
            // A successful reboot prints nothing; a failed one prints adb's error.
            string str = SendAdbCmd("-s " + ConnectDeviceID + " reboot");
            if (str.Trim() == "")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通过规定名的文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void CheckHaveFile(string filePath)
        {
            try
            {
                // Takes the text after the last '/'; a Windows path using backslashes stays whole
                // as the name.
                var fileName = filePath.Split('/')[filePath.Split('/').Length - 1];
                PushFile(filePath, fileName);
            }
            catch (Exception e)
            {
                LogHelper.Error(e.Message);
            }
        }
    }
}
