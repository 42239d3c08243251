/*
 * Code-behind for a page whose only work is on unload. When the myImg source ends in .mp4 or .avi,
 * it stores the video's position in App.CurrentTimSpan, and any other source leaves that value
 * unchanged.
 */
using Microsoft.Research.DynamicDataDisplay;
using System.Windows;
using System.Windows.Controls;
using WFanManager.Base;
using WFanManager.UserControls;
using WFanManager.ViewModel;

namespace WFanManager.View
{
    /// <summary>
    /// PageYJ.xaml 的交互逻辑
    /// </summary>
    public partial class PageYJ : Page
    {
        public PageYJ()
        {
            this.InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            /*保存播放信息*/
            if (myImg.SourceUrl.EndsWith(".mp4") || myImg.SourceUrl.EndsWith(".avi"))
            {
                App.CurrentTimSpan = myImg.MyVideo.Position;
            }
        }
    }
}
