/*
 * Drives the hardware page. It mirrors shared CPU readings into pageYJModel, keeps three time
 * series for the case temperature, core temperature and load charts, and pushes values and the
 * playing file to a shared video control. The constructor subscribes to shared-data changes and
 * language changes and copies the current readings through GetData. WenDuLoad must run before
 * HeXinWenDuLoad and FuZaiLoad: its first call creates all three series and starts the one-second
 * timer, whose ticks append a point to each series. GridMainVideoLoad stores the video control in
 * the static YJIV field that the change handlers update.
 */
using System;
using GalaSoft.MvvmLight;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay;
using System.Windows.Threading;
using System.Windows.Media;
using GalaSoft.MvvmLight.Views;
using GalaSoft.MvvmLight.Ioc;
using WFanManager.Base;
using System.Windows.Controls;
using WFanManager.Model;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using WFanManager.UserControls;
using System.Windows;
using Microsoft.Research.DynamicDataDisplay.Charts;
using Microsoft.Research.DynamicDataDisplay.Charts.Axes;

namespace WFanManager.ViewModel
{
    public class PageYJViewModel
    {
        private DispatcherTimer timer1 = new DispatcherTimer();
        /// <summary>
        /// Starts at the configured curve time and has two roles. While it still equals that value,
        /// WenDuLoad treats the series as not yet created; after that, each tick increments it to
        /// number the new points.
        /// </summary>
        private int currentSecond = Convert.ToInt32(XmlHelper.GetCurveTime());

        public CpuTemperature cpuTemperature;
        public CpuHXTemperature cpuHXTemperature;
        public CpuLoadData cpuLoadData;

        public PageYJModel pageYJModel { get; set; }

        /// <summary>
        /// 全局视频
        /// </summary>
        public static ImageVideo YJIV;
        public PageYJViewModel()
        {
            try
            {
                // Both handlers stay attached for the life of the shared data; the second is tied
                // to the CurrentPlayFiles object present at this moment.
                App.shareData.PropertyChanged += ShareData_PropertyChanged;
                App.shareData.CurrentPlayFiles.PropertyChanged += CurrentPlayFile_PropertyChanged;
                pageYJModel = new PageYJModel();
                GetData();
                // A language change replaces the shared readings, so the page takes the new ones.
                MessageBus.Instance.Subscribe("LanguageChange", data => GetData());
                WenDuLoadCommand = new RelayCommand<object[]>(WenDuLoad);
                HeXinWenDuLoadCommand = new RelayCommand<object[]>(HeXinWenDuLoad);
                FuZaiLoadCommand = new RelayCommand<object[]>(FuZaiLoad);
                GridMainVideoLoadCommand = new RelayCommand<ImageVideo>(GridMainVideoLoad);
                MainLoadCommand = new RelayCommand(MainLoad);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        private void ShareData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                //温度（CPU封面温度）、电压（ CPU核心电压）、CPU负载（CPU利用率）、CPU功率（CPU 功率）
                if (e.PropertyName == "CpuWenDu" || e.PropertyName == "Voltage" || e.PropertyName == "CpuFuZai" || e.PropertyName == "CpuPower")
                {
                    // Only the four live readings refresh the video control's value, and only once
                    // GridMainVideoLoad has stored it. Dispatcher.CurrentDispatcher belongs to the
                    // thread raising the event, so the update runs synchronously on that thread.
                    if (YJIV != null)
                    {
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
                        {
                            if (App.shareData.CurrentShowData != null)
                            {
                                YJIV.DataVaule = Convert.ToDouble(App.shareData.CurrentShowData.DataValue);
                            }
                        }));
                    }
                }
                // The unit is refreshed on every shared-data change, not only for the four
                // readings above.
                pageYJModel.TemperatureUnit = App.shareData.CpuWenDu.DataUnit;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        private void CurrentPlayFile_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                INavigationService navigationSvc = CommonServiceLocator.ServiceLocator.Current.GetInstance<INavigationService>();
                // The video source follows the playlist only while YingJian is the current page;
                // the service is looked up again on each event.
                if (e.PropertyName == "CurrentFile" && navigationSvc.CurrentPageKey == "YingJian")
                {
                    if (YJIV != null)
                    {
                        YJIV.SourceUrl = App.shareData.CurrentPlayFiles.CurrentFile.FileUrl;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }

        }

        public ICommand WenDuLoadCommand { get; set; }
        public void WenDuLoad(object[] obj)
        {
            try
            {
                // The series and timer are created on the first call only. Later calls, such as
                // when the page is shown again, attach a new line graph to the existing series.
                if (currentSecond == Convert.ToInt32(XmlHelper.GetCurveTime()))
                {
                    cpuTemperature = new CpuTemperature();
                    cpuHXTemperature = new CpuHXTemperature();
                    cpuLoadData = new CpuLoadData();
                    Timer1Run();
                }

                // obj[0] is the ChartPlotter and obj[1] the HorizontalIntegerAxis. The lambda
                // keeps the axis, so each point's Number is converted through it, while the
                // plotted value comes from the point's Voltage.
                var ds = new EnumerableDataSource<TemperaturePoint>(cpuTemperature);
                ds.SetXMapping(x => ((HorizontalIntegerAxis)obj[1]).ConvertToDouble(x.Number));
                ds.SetYMapping(y => y.Voltage);
                ((ChartPlotter)obj[0]).AddLineGraph(ds, Colors.White, 1, "CpuTemperature");

                ((ChartPlotter)obj[0]).HorizontalAxis.Remove();
                ((ChartPlotter)obj[0]).AxisGrid.Visibility = System.Windows.Visibility.Hidden;
                ((ChartPlotter)obj[0]).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        void Timer1Run()
        {
            try
            {
                timer1.Interval = TimeSpan.FromSeconds(1);
                int curveTime = Convert.ToInt32(XmlHelper.GetCurveTime());
                // Fills each series with curveTime zero points numbered 0 to curveTime - 1, so the
                // charts start with that many zeros before live data arrives; a value of 0 adds
                // nothing.
                for (int i = 0; i < curveTime; i++)
                {
                    cpuTemperature.Add(new TemperaturePoint(i, 0));
                    cpuHXTemperature.Add(new TemperaturePoint(i, 0));
                    cpuLoadData.Add(new TemperaturePoint(i, 0));
                }
                // The tick handler is attached only here, so the one-time guard in WenDuLoad also
                // keeps it from being attached twice.
                timer1.Tick += new EventHandler(Timer1_Tick);
                timer1.IsEnabled = true;
                timer1.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public ICommand HeXinWenDuLoadCommand { get; set; }
        /// <summary>
        /// Relies on cpuHXTemperature having been created by WenDuLoad, and applies the same plot
        /// setup as that method.
        /// </summary>
        public void HeXinWenDuLoad(object[] obj)
        {
            try
            {
                var ds = new EnumerableDataSource<TemperaturePoint>(cpuHXTemperature);
                ds.SetXMapping(x => ((HorizontalIntegerAxis)obj[1]).ConvertToDouble(x.Number));
                ds.SetYMapping(y => y.Voltage);
                ((ChartPlotter)obj[0]).AddLineGraph(ds, Colors.White, 1, "CpuCoreTemperature");

                ((ChartPlotter)obj[0]).HorizontalAxis.Remove();
                ((ChartPlotter)obj[0]).AxisGrid.Visibility = System.Windows.Visibility.Hidden;
                ((ChartPlotter)obj[0]).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public ICommand FuZaiLoadCommand { get; set; }
        /// <summary>
        /// Relies on cpuLoadData from WenDuLoad, with the same plot setup.
        /// </summary>
        public void FuZaiLoad(object[] obj)
        {
            try
            {
                var ds = new EnumerableDataSource<TemperaturePoint>(cpuLoadData);
                ds.SetXMapping(x => ((HorizontalIntegerAxis)obj[1]).ConvertToDouble(x.Number));
                ds.SetYMapping(y => y.Voltage);
                ((ChartPlotter)obj[0]).AddLineGraph(ds, Colors.White, 1, "CpuLoad");

                ((ChartPlotter)obj[0]).HorizontalAxis.Remove();
                ((ChartPlotter)obj[0]).AxisGrid.Visibility = System.Windows.Visibility.Hidden;
                ((ChartPlotter)obj[0]).LegendVisible = false;
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Incremented before any point is added, so all three series get the same number
                // each second.
                this.currentSecond++;
                // 温度（CPU封面温度）
                {
                    double value = 0;
                    // A null or empty reading is plotted as 0. A non-numeric one throws and is
                    // logged, so series already updated in this tick keep their point while the
                    // later ones skip this second.
                    if (!string.IsNullOrEmpty(pageYJModel.CpuWenDu.DataValue))
                    {
                        value = Convert.ToDouble(pageYJModel.CpuWenDu.DataValue);
                    }
                    cpuTemperature.Add(new TemperaturePoint(currentSecond, value));
                }

                //温度（CPU核心温度）
                {
                    double value = 0;
                    if (!string.IsNullOrEmpty(pageYJModel.CpuHxWenDu.DataValue))
                    {
                        value = Convert.ToDouble(pageYJModel.CpuHxWenDu.DataValue);
                    }
                    cpuHXTemperature.Add(new TemperaturePoint(currentSecond, value));
                }

                //CPU负载（CPU利用率）
                {
                    double value = 0;
                    if (!string.IsNullOrEmpty(pageYJModel.CpuFuZai.DataValue))
                    {
                        value = Convert.ToDouble(pageYJModel.CpuFuZai.DataValue);
                    }
                    cpuLoadData.Add(new TemperaturePoint(currentSecond, value));
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }



        /// <summary>
        /// Copies all thirteen shared readings into pageYJModel. It runs from the constructor and
        /// again on each LanguageChange message, and the tick reads its values through these model
        /// properties.
        /// </summary>
        public void GetData()
        {
            pageYJModel.CpuType = App.shareData.CpuType;
            pageYJModel.CpuSpeed = App.shareData.CpuSpeed;
            pageYJModel.Voltage = App.shareData.Voltage;
            pageYJModel.CpuWenDu = App.shareData.CpuWenDu;
            pageYJModel.CpuHxWenDu = App.shareData.CpuHxWenDu;
            pageYJModel.CpuFuZai = App.shareData.CpuFuZai;
            pageYJModel.CpuPower = App.shareData.CpuPower;
            pageYJModel.CpuFszs = App.shareData.CpuFszs;
            pageYJModel.Memory = App.shareData.Memory;
            pageYJModel.CurrentPlayFiles = App.shareData.CurrentPlayFiles;

            pageYJModel.CpuSpe = App.shareData.CpuSpe;
            pageYJModel.CpuSbzs = App.shareData.CpuSbzs;
            pageYJModel.CpuJxfs = App.shareData.CpuJxfs;
        }

        public ICommand GridMainVideoLoadCommand { get; set; }
        public void GridMainVideoLoad(ImageVideo imageVideo)
        {
            try
            {
                // Stores the control in the static YJIV so the change handlers can reach it. It is
                // then sized to 250 by 250 with a corner radius of half that, and its warning
                // value is set to 80.
                YJIV = imageVideo;
                imageVideo.CornerRadius = 125;
                imageVideo.MyWidth = 250;
                imageVideo.MyHeight = 250;
                imageVideo.CPUWarnValue = 80;
                // For files ending in mp4 or avi (case-sensitive), playback resumes at
                // App.CurrentTimSpan, which is then reset to zero so the saved position is used
                // once.
                if (App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.EndsWith("mp4") || App.shareData.CurrentPlayFiles.CurrentFile.FileUrl.EndsWith("avi"))
                {
                    imageVideo.MyVideo.Position = App.CurrentTimSpan;
                    App.CurrentTimSpan = new TimeSpan(0, 0, 0);
                }
                App.CurrentPage = "PageYJ";
                App.CheckImageVideoType(imageVideo, false);
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex.Message);
            }
        }

        public ICommand MainLoadCommand { get; set; }
        public void MainLoad()
        {
        }
    }
}
