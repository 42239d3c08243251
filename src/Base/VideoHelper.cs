/*
 * Runs ffmpeg.exe from the program folder and reads what it prints on its error output.
 * GetMovWidthAndHeight parses a video's size from that text, and ImageHelper uses RunFFmpeg to get
 * a first frame. A missing ffmpeg.exe or any failure gives an empty text, which yields no size.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace WFanManager.Base
{
    /// <summary>
    /// 视频信息，由程序目录下的 ffmpeg.exe 读取
    /// </summary>
    public class VideoHelper
    {
        /// <summary>
        /// 获取视频宽高，读不到时为null
        /// </summary>
        public static void GetMovWidthAndHeight(string path, out int? width, out int? height)
        {
            width = null;
            height = null;
            // ffmpeg describes the input's streams on its error output, e.g. "Video: h264 ...,
            // 1920x1080 [SAR 1:1 DAR 16:9]".
            Match match = Regex.Match(RunFFmpeg("-hide_banner -i \"" + path + "\""), @"Video:.*?\b(\d{2,5})x(\d{2,5})\b");
            // The first WxH pair of two to five digits after "Video:" is used. For "1920x1080 [SAR
            // 1:1" the groups give 1920 and 1080; with no match or empty output, both sizes stay
            // null.
            if (match.Success)
            {
                width = int.Parse(match.Groups[1].Value);
                height = int.Parse(match.Groups[2].Value);
            }
        }

        /// <summary>
        /// 运行 ffmpeg.exe，返回它的错误输出；没有 ffmpeg 时为空
        /// </summary>
        internal static string RunFFmpeg(string arguments)
        {
            try
            {
                string ffmpeg = Path.Combine(System.Windows.Forms.Application.StartupPath, "ffmpeg.exe");
                if (!File.Exists(ffmpeg))
                    return "";
                using (Process p = new Process())
                {
                    p.StartInfo = new ProcessStartInfo
                    {
                        FileName = ffmpeg,
                        Arguments = arguments,
                        UseShellExecute = false,
                        RedirectStandardError = true,
                        CreateNoWindow = true
                    };
                    p.Start();
                    // The error output is read to the end before WaitForExit, so ffmpeg cannot
                    // block on a full pipe while this method waits for it to exit.
                    string output = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("运行ffmpeg发生错误：" + ex.Message);
                return "";
            }
        }
    }
}
