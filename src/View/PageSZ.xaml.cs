using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;
using WFanManager.Base;
using WFanManager.ViewModel;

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
            // The slider starts at the saved brightness and saves each value it is moved to, which
            // the confirm button then sends.
            SlBrightness.Value = XmlHelper.GetBrightness();
            SlBrightness.ValueChanged += (sender, e) => XmlHelper.WriteInfo(System.AppDomain.CurrentDomain.BaseDirectory + "\\Xml" + "\\SysInfo.xml", "Brightness", ((int)e.NewValue).ToString());
        }

        /// <summary>
        /// A language is switched to when it is picked: SelectedValue is fresh only here, while
        /// after a switch DropDownClosed would still read the old language's text. The first
        /// selection, made as the page loads, picks nothing.
        /// </summary>
        private void CbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
                ((PageSZViewModel)DataContext).LanguageSelectCommand.Execute(CbLanguage);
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
