/*
 * Shows a message with one OK button, captioned with whatever XmlHelper.SysName returns.
 */
using AduSkin.Controls.Metro;
using System.Windows;

namespace WFanManager.Base
{
    /// <summary>
    /// 提示信息
    /// </summary>
    public class Message
    {
        /// <summary>
        /// 向用户显示提示
        /// </summary>
        public static void Show(string message)
        {
            AduMessageBox.Show(message, XmlHelper.SysName(), MessageBoxButton.OK);
        }
    }
}
