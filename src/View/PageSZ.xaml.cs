using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace WFanManager.View
{
    /// <summary>
    /// PageSZ.xaml 的交互逻辑
    /// </summary>
    public partial class PageSZ : Page
    {
        public PageSZ()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The web site opens in the browser rather than in the main window's frame.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
