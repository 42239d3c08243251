/*
 * Backs the main window. The constructor resolves the navigation service, builds the commands,
 * creates the model and starts a 100 ms timer that keeps copying App.shareData.SheBei into the
 * model. Each page command recolours three TextBlocks passed in from the view so the chosen one is
 * highlighted, then navigates to that page's key. The close command either minimises the window or
 * shuts the application down, depending on a stored setting. The page keys used here must match
 * those configured in ViewModelLocator.
 */
using GalaSoft.MvvmLight;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Views;
using WFanManager.Base;
using WFanManager.Model;

namespace WFanManager.ViewModel
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        DispatcherTimer timer1 = new DispatcherTimer();
        private INavigationService _navigationService;

        public MainModel mainModel { get; set; }

        public ICommand ShowSZCommand { get; set; }
        public ICommand ShowYJCommand { get; set; }
        public ICommand ShowXSCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        public ICommand MinCommand { get; set; }
        public ICommand MainLoadCommand { get; set; }

        public MainViewModel()
        {
            try
            {
                // Everything runs inside one try, so if resolving the navigation service or any
                // later step throws, the remaining commands and the model stay unset and the error
                // is only logged.
                _navigationService = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();
                ShowSZCommand = new RelayCommand<object[]>(ShowSZ);
                ShowYJCommand = new RelayCommand<object[]>(ShowYJ);
                ShowXSCommand = new RelayCommand<object[]>(ShowXS);
                CloseCommand = new RelayCommand<MainWindow>(CloseWindow);
                MinCommand = new RelayCommand<MainWindow>(MinWindow);
                MainLoadCommand = new RelayCommand(MainLoad);
                mainModel = new MainModel();
                Timer1Run();
            }
            catch (Exception ex)
            {
                LogHelper.Error("主窗体初始化发生错误MainViewModel.cs68：" + ex.Message + "");
            }
        }

        void Timer1Run()
        {
            // An interval of 0.1 s gives ten copies per second; the Tick handler is attached
            // before the timer is enabled.
            timer1.Interval = TimeSpan.FromSeconds(0.1);
            timer1.Tick += new EventHandler(Timer1_Tick);
            timer1.IsEnabled = true;
            timer1.Start();
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            mainModel.SheBei = App.shareData.SheBei;
        }

        /// <summary>
        /// Expects at least three TextBlocks: index 0 is highlighted for YingJian, index 1 for
        /// XianShi and index 2 for SheZhi. The label for the target page gets #02d0e8 and the other
        /// two turn white.
        /// </summary>
        public void ShowSZ(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = Brushes.White;
            ((TextBlock)obj[1]).Foreground = Brushes.White;
            ((TextBlock)obj[2]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));
            _navigationService.NavigateTo("SheZhi");
        }

        public void ShowYJ(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));
            ((TextBlock)obj[1]).Foreground = Brushes.White;
            ((TextBlock)obj[2]).Foreground = Brushes.White;
            _navigationService.NavigateTo("YingJian");
        }

        public void ShowXS(object[] obj)
        {
            ((TextBlock)obj[0]).Foreground = Brushes.White;
            ((TextBlock)obj[1]).Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#02d0e8"));
            ((TextBlock)obj[2]).Foreground = Brushes.White;
            _navigationService.NavigateTo("XianShi");
        }



        public void CloseWindow(MainWindow mw)
        {
            try
            {
                // A stored value of "1", ignoring surrounding spaces, makes closing only minimise
                // the window and keep it in the taskbar. Any other value runs App.Application_Exit
                // and then shuts the application down.
                if (XmlHelper.IsMinOrClose().Trim() == "1")
                {
                    mw.WindowState = WindowState.Minimized;
                    mw.ShowInTaskbar = true;
                }
                else
                {
                    App.Application_Exit();
                    System.Windows.Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("关闭主窗体发生错误MainViewModel159：" + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as the minimise branch of CloseWindow.
        /// </summary>
        public void MinWindow(MainWindow mw)
        {
            mw.WindowState = WindowState.Minimized;
            mw.ShowInTaskbar = true;
        }

        public void MainLoad()
        {
            // Opens the YingJian page when the main window loads, so that page is shown first.
            _navigationService.NavigateTo("YingJian");
        }
    }
}
