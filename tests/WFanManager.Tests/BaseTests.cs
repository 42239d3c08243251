/*
 * Runs the program's non-WPF helpers against the real machine: a log file under the test's base
 * directory, the shared message bus singleton, the current user's Run registry key, the fan
 * readers, and the built assembly's version resource. These tests touch state that outlives them,
 * since nothing unsubscribes from the bus and the log file and registry value stay behind.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WFanManager.Base;
using Xunit;

namespace WFanManager.Tests
{
    /// <summary>
    /// The program's own helpers that load without WPF: the log, the message bus, start with
    /// Windows, the fan readers, and the version that the settings page shows and the updater
    /// compares.
    /// </summary>
    public class BaseTests
    {
        [Fact]
        public void AnErrorIsLoggedWithTimeLevelAndExceptionInTodaysFile()
        {
            LogHelper.Error("发送数据到设备发生错误", new InvalidOperationException("no device"));

            // The test expects Log/yyyy-MM-dd.log under the base directory, dated by the current
            // clock; if that file is absent, ReadAllText throws and the test fails.
            string log = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
            // The pattern wants a date, a time to the millisecond, the level in brackets and the
            // message verbatim; the exception text only has to appear somewhere.
            Assert.Matches(@"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[ERROR\] 发送数据到设备发生错误", log);
            Assert.Contains("no device", log);
        }

        [Fact]
        public void APublishedMessageReachesOnlyItsSubscribers()
        {
            List<object> received = new List<object>();
            // The bus is a shared instance, so the topics end in .Test and no handler here is
            // removed afterwards.
            MessageBus.Instance.Subscribe("LanguageChange.Test", data => received.Add(data));
            MessageBus.Instance.Subscribe("Other.Test", data => received.Add("other"));

            MessageBus.Instance.Publish("LanguageChange.Test", 1);
            // A topic with no subscriber must neither throw nor reach either handler; a wrong
            // delivery would add 2 or "other".
            MessageBus.Instance.Publish("Nobody.Test", 2);

            Assert.Equal(new object[] { 1 }, received);
        }

        [Fact]
        public void StartWithWindowsIsSetAndClearedInTheUsersRunKey()
        {
            const string run = @"Software\Microsoft\Windows\CurrentVersion\Run";

            // This writes the real current user's key, and the clear below leaves no WFanManager
            // value, even if one was there before the test.
            SystemOperate.SetAutoRun(true);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(run))
                Assert.NotNull(key.GetValue("WFanManager"));

            SystemOperate.SetAutoRun(false);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(run))
                Assert.Null(key.GetValue("WFanManager"));
        }

        [Fact]
        public void AStoppedFanWhoseCountReadsZeroHasZeroRpm()
        {
            // Without the driver every port reads 0, the count of a fan that stands still.
            FanByWinRing fans = new FanByWinRing();
            fans.Initialize();

            Assert.Equal(new[] { 0, 0, 0, 0, 0 },
                new[] { fans.GetFanRpm(), fans.GetFan2Rpm(), fans.GetFan3Rpm(), fans.GetFanRpm11(), fans.GetSysFanRpm() });
        }

        [Fact]
        public void TheProgramsProductVersionIsAPlainVersionForTheUpdaterToCompare()
        {
            string version = FileVersionInfo.GetVersionInfo(typeof(XmlHelper).Assembly.Location).ProductVersion;

            Assert.Equal(version, new Version(version).ToString());
        }
    }
}
