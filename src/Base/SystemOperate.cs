/*
 * Turns starting with Windows on or off by writing or deleting the program's value under the
 * current user's Run key.
 */
using Microsoft.Win32;
using System.Diagnostics;

namespace WFanManager.Base
{
    /// <summary>
    /// 系统操作
    /// </summary>
    public class SystemOperate
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string RunName = "WFanManager";

        /// <summary>
        /// 开机自启：写入或删除当前用户 Run 键中的本程序
        /// </summary>
        public static void SetAutoRun(bool isAutoRun)
        {
            // CreateSubKey opens the key and creates it if it is missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                // The quotes keep a path with spaces as one command. DeleteValue with false does
                // not throw when the value is absent.
                if (isAutoRun)
                    key.SetValue(RunName, "\"" + Process.GetCurrentProcess().MainModule.FileName + "\"");
                else
                    key.DeleteValue(RunName, false);
            }
        }
    }
}
