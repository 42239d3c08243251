/*
 * Sets up the application's dependency container. SimpleIoc becomes the ServiceLocator provider,
 * the main and page view models are registered, and a navigation service that maps page keys to
 * XAML files is registered. The properties resolve view models from the locator. SimpleIoc returns
 * the same cached instance for each call without a key, so each view model's constructor runs once
 * per application.
 */
using System;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Views;

namespace WFanManager.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            {
                ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
                SimpleIoc.Default.Register<MainViewModel>();
                SimpleIoc.Default.Register<PageYJViewModel>();
                SimpleIoc.Default.Register<PageXSViewModel>();
                SimpleIoc.Default.Register<PageSZViewModel>();
                SimpleIoc.Default.Register<PageTZViewModel>();

                // The configured service is built in both branches but registered only at runtime;
                // in design mode the NavigationService type is registered instead, without these
                // page keys.
                var navigationService = CreateNavigationService();
                if (ViewModelBase.IsInDesignModeStatic)
                {
                    SimpleIoc.Default.Register<INavigationService, NavigationService>();
                }
                else
                {

                    // The factory returns the one captured instance, so every resolution gets the
                    // same configured service.
                    SimpleIoc.Default.Register<INavigationService>(() => navigationService);
                }
            }
        }
        private INavigationService CreateNavigationService()
        {
            var navigationService = new NavigationService();
            // These keys are the strings passed to NavigateTo and compared with CurrentPageKey in
            // the view models; each maps to a XAML page by relative URI.
            navigationService.Configure("YingJian", new Uri("PageYJ.xaml", UriKind.Relative));
            navigationService.Configure("XianShi", new Uri("PageXS.xaml", UriKind.Relative));
            navigationService.Configure("SheZhi", new Uri("PageSZ.xaml", UriKind.Relative));
            navigationService.Configure("TiaoZheng", new Uri("PageTZ.xaml", UriKind.Relative));
            return navigationService;
        }

        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public PageYJViewModel YingJian
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageYJViewModel>();
            }
        }

        public PageXSViewModel XianShi
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageXSViewModel>();
            }
        }

        public PageSZViewModel SheZhi
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageSZViewModel>();
            }
        }

        public PageTZViewModel TiaoZheng
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PageTZViewModel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
