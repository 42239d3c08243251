/*
 * Maps page keys to relative URIs under View and shows them in the main window's MainFrame. A key
 * must be passed to Configure before NavigateTo uses it. The frame is looked up again on each
 * call.
 */
using GalaSoft.MvvmLight.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WFanManager.ViewModel
{
    /// <summary>
    /// 页面导航：在主窗口的 Frame 中显示以键配置的页面
    /// </summary>
    public class NavigationService : INavigationService
    {
        private readonly Dictionary<string, Uri> pagesByKey = new Dictionary<string, Uri>();

        public string CurrentPageKey { get; private set; }

        /// <summary>
        /// 配置页面。页面都在 View 文件夹中，所以 "PageYJ.xaml" 指向 View/PageYJ.xaml。
        /// </summary>
        public void Configure(string key, Uri pageType)
        {
            // Configuring a key again replaces its page instead of throwing.
            pagesByKey[key] = new Uri("/View/" + pageType.OriginalString, UriKind.Relative);
        }

        public void GoBack()
        {
            GetFrame().GoBack();
        }

        public void NavigateTo(string pageKey)
        {
            NavigateTo(pageKey, null);
        }

        public void NavigateTo(string pageKey, object parameter)
        {
            CurrentPageKey = pageKey;
            // A key that was never configured throws KeyNotFoundException from the dictionary.
            GetFrame().Navigate(pagesByKey[pageKey], parameter);
        }

        private static Frame GetFrame()
        {
            // First throws when no MainWindow is open.
            return Application.Current.Windows.OfType<MainWindow>().First().MainFrame;
        }
    }
}
