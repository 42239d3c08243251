using System.Windows;
using System.Windows.Input;
using WFanManager.Base;

namespace WFanManager
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            // App.ActivateOtherWindow finds a running copy by this caption.
            Title = XmlHelper.SysName();
        }

        /// <summary>
        /// The window has no title bar, so it is dragged by its top bar.
        /// </summary>
        private void Bar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
