/*
 * Backs the settings page by exposing MVVM Light relay commands whose handlers act on the shared
 * PageSZModel. Most handlers write the changed setting into SysInfo.xml under the application's
 * Xml folder through XmlHelper.WriteInfo, and some also apply it at once through SystemOperate,
 * App, MessageBus or ADBFileHelper. The constructor builds the commands, then runs LoadConfig,
 * which reads the stored settings through XmlHelper into the model so the page opens showing them,
 * and reapplies language and brightness. Flags are stored as "1"/"0" and combo box choices as
 * their displayed text, which LoadConfig maps back to list indexes. Each non-empty handler catches
 * and logs its own exceptions.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using WFanManager.Base;
using WFanManager.Model;
using AutoUpdater.Base;
using AduSkin.Controls.Metro;
using Panuon.UI.Silver;
using Panuon.UI;

namespace WFanManager.ViewModel
{
    public class PageSZViewModel
    {
        /// <summary>
        /// Shared state for the page: LoadConfig fills it at construction, and the IsOpenStart and
        /// IsMinOrClose handlers read their flags from it rather than from a command parameter.
        /// </summary>
        public PageSZModel pageSZModel { get; set; }

        public System.Windows.Input.ICommand IsOpenCommand { get; set; }

        public System.Windows.Input.ICommand IsMinOrCloseCommand { get; set; }

        public System.Windows.Input.ICommand LanguageSelectCommand { get; set; }

        public System.Windows.Input.ICommand TemperatureUnitSelectCommand { get; set; }

        public System.Windows.Input.ICommand UpdateWaySelectCommand { get; set; }

        public System.Windows.Input.ICommand CheckUpdateClickCommand { get; set; }

        public System.Windows.Input.ICommand Brightness_Confirm_ClickCommand { get; set; }
       

        public System.Windows.Input.ICommand MainLoadCommand { get; set; }

        /// <summary>
        /// Settings file path that every WriteInfo call here targets.
        /// </summary>
        private String strUrl = System.AppDomain.CurrentDomain.BaseDirectory + "\\Xml" + "\\SysInfo.xml";

        /// <summary>
        /// Commands are created before LoadConfig runs, so construction also performs the
        /// configuration reads and the ADBFileHelper language and brightness calls synchronously.
        /// </summary>
        public PageSZViewModel()
        {
            pageSZModel = new PageSZModel();

            IsOpenCommand = new GalaSoft.MvvmLight.Command.RelayCommand(IsOpenStart);

            IsMinOrCloseCommand = new GalaSoft.MvvmLight.Command.RelayCommand(IsMinOrClose);

            // Typed commands expect the control itself as the parameter; a null parameter makes
            // SelectedValue access throw, which the handler catches and logs.
            LanguageSelectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PUComboBox>(LanguageSelect);

            TemperatureUnitSelectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PUComboBox>(TemperatureUnitSelect);

            UpdateWaySelectCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PUComboBox>(UpdateWaySelect);

            CheckUpdateClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PUButton>(CheckUpdateClick);

            Brightness_Confirm_ClickCommand = new GalaSoft.MvvmLight.Command.RelayCommand<PUButton>(Brightness_Confirm_Click);

            MainLoadCommand = new GalaSoft.MvvmLight.Command.RelayCommand(MainLoad);

            LoadConfig();
        }

        /// <summary>
        /// 开机启动
        /// </summary>
        public void IsOpenStart()
        {
            try
            {
                string strValue = "0";
                // Acts on the model's current value, so the autorun registration and the stored
                // flag always agree with each other.
                if (pageSZModel.IsOpenStart == true)
                {
                    strValue = "1";
                    SystemOperate.SetAutoRun(true);
                }
                else
                {
                    strValue = "0";
                    SystemOperate.SetAutoRun(false);
                }
                // Stored as "1"/"0", the same encoding LoadConfig turns back into a bool by
                // comparing the trimmed text with "1".
                XmlHelper.WriteInfo(strUrl, "IsOpenStart", strValue);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-97:" + ex.Message);
            }
        }

        /// <summary>
        /// 点关闭按钮/最小化按钮
        /// </summary>
        public void IsMinOrClose()
        {
            try
            {
                // false is stored as "0"; true, and also null if the property is nullable, is
                // stored as "1".
                string strValue = pageSZModel.IsMinOrClose == false ? "0" : "1";
                XmlHelper.WriteInfo(strUrl, "IsMinOrClose", strValue);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-118:" + ex.Message);
            }
        }

        /// <summary>
        /// 设置界面语言
        /// </summary>
        public void LanguageSelect(PUComboBox PUCom)
        {
            try
            {
                string StrValue = PUCom.SelectedValue.ToString();
                // The selection is compared with the current localized text of the Chinese entry,
                // so the match works whichever UI language is active; any other selection is
                // stored as "English".
                if (StrValue == (string)Application.Current.FindResource("Txt_中文"))
                {
                    StrValue = "简体中文";
                }
                else
                {
                    StrValue = "English";
                }
                // The file is written before Set_SystemLanguage and the LanguageChange message, so
                // the stored value is already updated when they run.
                XmlHelper.WriteInfo(strUrl, "Language", StrValue);
                App.Set_SystemLanguage();
                MessageBus.Instance.Publish("LanguageChange", null);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-155:" + ex.Message);
            }
        }

        /// <summary>
        /// 温度单位转换
        /// </summary>
        public void TemperatureUnitSelect(PUComboBox PUCom)
        {
            try
            {
                String StrValue = PUCom.SelectedValue.ToString();
                // The raw display text is stored, so the file may hold either language's wording;
                // LoadConfig accepts both Celsius spellings.
                XmlHelper.WriteInfo(strUrl, "TemperatureUnit", StrValue);
                
                // For example, choosing "Centigrade/℃" stores "Centigrade/℃" but sets
                // App.Temperature to "摄氏度/℃"; any non-Celsius text sets the Fahrenheit value.
                if (StrValue == "摄氏度/℃" || StrValue == "Centigrade/℃")
                {
                    App.Temperature = "摄氏度/℃";
                }
                else
                {
                    App.Temperature = "华氏度/℉";
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-178:" + ex.Message);
            }
        }

        /// <summary>
        /// 软件更新模式
        /// </summary>
        public void UpdateWaySelect(PUComboBox PUCom)
        {
            try
            {
                String StrValue = PUCom.SelectedValue.ToString();
                // Stores the display text as is; LoadConfig maps it back to index 0 for manual
                // update and 1 for anything else.
                XmlHelper.WriteInfo(strUrl, "SoftwareUpdate", StrValue);
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-193:" + ex.Message);
            }
        }

        /// <summary>
        /// 检查软件更新
        /// </summary>
        public async void CheckUpdateClick(PUButton bt)
        {
            try
            {
                string strResult = "";

                var handler = PendingBox.Show((string)Application.Current.FindResource("Txt_请稍后正在检查更新"), (string)Application.Current.FindResource("Txt_检查更新"));
                // The update check runs on a thread-pool task so the pending box stays responsive;
                // strResult is filled through the closure and read only after the await.
                var task = new Task(() =>
                {
                    strResult = Updater.CheckUpdate();
                });
                task.Start();
                await task;
                // After the await, execution resumes on the UI thread, so closing the pending box
                // and showing message boxes here is on the UI thread.
                handler.Close();
                // Result meanings: a version string means a newer release, "0" means already
                // current, and an empty string means the update configuration could not be
                // fetched.
                if (strResult != "" && strResult != "0")
                {
                    if (AduMessageBox.ShowYesNo((string)Application.Current.FindResource("Txt_发现新版本") + strResult + "," + (string)Application.Current.FindResource("Txt_是否现在更新") + "？", (string)Application.Current.FindResource("Txt_检查更新"), (string)Application.Current.FindResource("Txt_是"), (string)Application.Current.FindResource("Txt_否")) == MessageBoxResult.Yes)
                    {
                        // The update is started only if the user answers Yes; No leaves everything
                        // unchanged.
                        Updater.CheckUpdateStatus();
                    }
                }
                else
                {
                    if (strResult == "0")
                    {
                        AduMessageBox.Show((string)Application.Current.FindResource("Txt_已经是最新版本无需更新"), (string)Application.Current.FindResource("Txt_检查更新"), MessageBoxButton.OK);
                    }
                    else
                    {
                        AduMessageBox.Show((string)Application.Current.FindResource("Txt_获取更新配置文件失败请稍后再试"), (string)Application.Current.FindResource("Txt_检查更新"), MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-254:" + ex.Message);
            }
        }

        /// <summary>
        /// 亮度设置
        /// </summary>
        /// <param name="bt"></param>
        public void Brightness_Confirm_Click(PUButton bt)
        {
            try
            {
                // The button parameter is unused; the brightness is re-read from the stored
                // configuration, the same call LoadConfig makes at startup.
                ADBFileHelper.Set_Brightness(XmlHelper.GetBrightness());
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-254:" + ex.Message);
            }
        }

        /// <summary>
        /// One try block covers every step, so an exception at any point skips all later fields and
        /// the brightness call.
        /// </summary>
        private void LoadConfig()
        {
            try
            {
                String strIsMinOrClose = XmlHelper.IsMinOrClose();
                String strIsOpenStart = XmlHelper.IsOpenStart();
                String strTemperatureUnit = XmlHelper.TemperatureUnit();
                String strSoftwareUpdate = XmlHelper.SoftwareUpdate();
                // The version shown comes from the entry assembly's file ProductVersion, not from
                // the configuration.
                String strSoftwareVersion = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;

                String strWebSiteUrl = XmlHelper.WebSiteUrl();
                String strQualityAssurance = XmlHelper.QualityAssurance();
                String strTelphone = XmlHelper.Telphone();
                String strQrCode = XmlHelper.QrCode();

                // Only a trimmed "1" counts as enabled; empty or any other text gives false.
                if (strIsMinOrClose.Trim() == "1")
                {
                    pageSZModel.IsMinOrClose = true;
                }
                else
                {
                    pageSZModel.IsMinOrClose = false;
                }

                if (strIsOpenStart.Trim() == "1")
                {
                    pageSZModel.IsOpenStart = true;
                }
                else
                {
                    pageSZModel.IsOpenStart = false;
                }

                // Empty values leave the model's defaults untouched; otherwise the text is kept
                // and the combo index is set: 0 for either Celsius spelling, 1 for anything else.
                if (strTemperatureUnit.Trim() != "")
                {
                    pageSZModel.TemperatureUnit = strTemperatureUnit;
                    if (strTemperatureUnit.Trim() == "摄氏度/℃" || strTemperatureUnit.Trim() == "Centigrade/℃")
                    {
                        pageSZModel.TemperatureUnitIndex = 0;
                    }
                    else
                    {
                        pageSZModel.TemperatureUnitIndex = 1;
                    }
                }

                // Exactly "简体中文" selects index 0, and any other value, including empty, selects 1;
                // the same index is passed to ADBFileHelper.Set_Language.
                if (XmlHelper.Language() == "简体中文")
                {
                    pageSZModel.LanguageIndex = 0;
                    ADBFileHelper.Set_Language(0);
                }
                else
                {
                    pageSZModel.LanguageIndex = 1;
                    ADBFileHelper.Set_Language(1);
                }

                if (strSoftwareUpdate.Trim() != "")
                {
                    pageSZModel.SoftwareUpdate = strSoftwareUpdate;
                    // Index 0 matches either the enum member's name or the English "Manual Update"
                    // text that UpdateWaySelect may have stored.
                    if (strSoftwareUpdate.Trim() == PageSZModel.SoftwareUpdateValue.手动更新.ToString() || strSoftwareUpdate.Trim() == "Manual Update")
                    {
                        pageSZModel.UpdateIndex = 0;
                    }
                    else
                    {
                        pageSZModel.UpdateIndex = 1;
                    }
                }

                if (strSoftwareVersion.Trim() != "")
                {
                    pageSZModel.SoftwareVersion = strSoftwareVersion;
                }

                if (strWebSiteUrl.Trim() != "")
                {
                    // Text that is not an absolute URI makes the Uri constructor throw, and the
                    // shared catch then skips every later field and the brightness call.
                    pageSZModel.WebSiteUri = new Uri(strWebSiteUrl);
                    pageSZModel.WebSiteUrl = strWebSiteUrl;
                }

                if (strQualityAssurance.Trim() != "")
                {
                    pageSZModel.QualityAssurance = strQualityAssurance;
                }

                if (strTelphone.Trim() != "")
                {
                    pageSZModel.Telphone = strTelphone;
                }

                if (strQrCode.Trim() != "")
                {
                    pageSZModel.QrCode = new BitmapImage(new Uri("Pack://application:,,," + strQrCode, UriKind.RelativeOrAbsolute));
                }

                ADBFileHelper.Set_Brightness(XmlHelper.GetBrightness());

            }
            catch (Exception ex)
            {
                LogHelper.Error("Error:PageSZViewModel-396:" + ex.Message);
            }
        }

        /// <summary>
        /// Target of MainLoadCommand; the body is empty, so the command has no effect, and loading
        /// happens only in the constructor.
        /// </summary>
        public void MainLoad()
        {
            
        }
    }
}
