/*
 * Loads images fully into memory and gets a video's first frame. For the frame, ffmpeg writes a
 * temporary JPEG, LoadImage reads it, and the file is deleted afterwards. Because the bitmap is
 * cached on load and frozen, the file can go at once.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace WFanManager.Base
{
    /// <summary>
    /// 图片加载
    /// </summary>
    public partial class ImageHelper
    {
        /// <summary>
        /// 把图片整个读入内存，文件随后即可删除或替换
        /// </summary>
        public static BitmapSource LoadImage(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // OnLoad decodes the whole image before the using block closes the stream, so the
                // bitmap does not depend on the stream or the file afterwards.
                BitmapFrame bmp = BitmapFrame.Create(fs, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                // A frozen bitmap is read-only and can be used from threads other than the one
                // that loaded it.
                bmp.Freeze();
                return bmp;
            }
        }

        /// <summary>
        /// 用 ffmpeg 取视频的第一帧，取不到时为null
        /// </summary>
        public static BitmapSource GetVideoImageByPath(string path)
        {
            // A new GUID per call keeps calls running at the same time from writing the same
            // temporary file.
            string frame = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".jpg");
            try
            {
                VideoHelper.RunFFmpeg("-hide_banner -y -i \"" + path + "\" -frames:v 1 \"" + frame + "\"");
                // When ffmpeg.exe is missing, RunFFmpeg returns without running anything, so no
                // frame file exists and null is returned.
                return File.Exists(frame) ? LoadImage(frame) : null;
            }
            catch (Exception ex)
            {
                LogHelper.Error("获取视频首帧发生错误：" + ex.Message);
                return null;
            }
            finally
            {
                File.Delete(frame);
            }
        }
    }
}
