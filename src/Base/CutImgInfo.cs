/*
 * Carries a bitmap together with a crop rectangle whose position and size only this assembly can
 * set.
 */
using System.Windows.Media.Imaging;

namespace WFanManager.Base
{
  /// <summary>
  /// 裁剪图片相关信息
  /// </summary>
  public class CutImgInfo
  {
    public BitmapSource Bitmap { get; set; }

    public double X { get; internal set; }

    public double Y { get; internal set; }

    public double Width { get; internal set; }

    public double Height { get; internal set; }
  }
}
