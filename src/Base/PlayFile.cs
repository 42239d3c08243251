using System.Windows.Media.Imaging;

namespace WFanManager.Base
{
    /// <summary>
    /// 播放文件
    /// </summary>
    public class PlayFile
    {
        /// <summary>
        /// 文件路径，相对程序目录，如 "/LocalVideo/media1.jpg"
        /// </summary>
        public string FileUrl { get; set; }

        /// <summary>
        /// 播放序号：0 默认视频，1 到 4 数据图片，5 自定义文件
        /// </summary>
        public int PlayOrder { get; set; }

        /// <summary>
        /// 播放模式，App.PlayModeWay 的名称
        /// </summary>
        public string PlayMode { get; set; }

        /// <summary>
        /// 缩略图
        /// </summary>
        public BitmapSource ImageUrl { get; set; }

        /// <summary>
        /// 说明文字
        /// </summary>
        public string ImageText { get; set; }
    }
}
