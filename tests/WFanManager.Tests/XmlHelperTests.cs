/*
 * Runs the settings helpers against a throwaway XML file; xUnit makes a new instance per test and
 * disposes it afterwards, so each test gets its own file. WriteFile builds a System root of sys
 * elements holding key and value attributes, and History reads back the Files values in document
 * order. The tests expect a write to a missing key to add nothing, a missing key or missing file
 * to read as an empty string, and a re-added history entry to move to the end. They also expect a
 * full history of ten to drop its oldest entry and a delete to remove every copy. The last test
 * checks the shipped Xml/SysInfo.xml beside the test binaries instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WFanManager.Base;
using Xunit;

namespace WFanManager.Tests
{
    /// <summary>
    /// The settings file and the play history, read and written as the pages do.
    /// </summary>
    public class XmlHelperTests : IDisposable
    {
        /// <summary>
        /// A GUID name per instance keeps tests that run at the same time off each other's files;
        /// the "N" format drops the hyphens.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // File.Delete does nothing for a file that doesn't exist, so a test that never wrote
            // one still disposes without error.
            File.Delete(file);
        }

        private void WriteFile(params string[] entries)
        {
            // Entries go in as raw attribute text without escaping, so key="Files" value="/a.jpg"
            // becomes <sys key="Files" value="/a.jpg" />.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><System>"
                + string.Concat(entries.Select(e => "<sys " + e + " />")) + "</System>");
        }

        private List<string> History()
        {
            return XmlHelper.ReadPlayFileInfo(file, "Files");
        }

        [Fact]
        public void WriteInfoChangesAKnownSettingAndAddsNoNewOne()
        {
            WriteFile("key=\"Language\" value=\"简体中文\"");

            XmlHelper.WriteInfo(file, "Language", "English");
            // Missing is not in the file, so this write must not append an element, and the read
            // below gets an empty string.
            XmlHelper.WriteInfo(file, "Missing", "1");

            Assert.Equal("English", XmlHelper.ReadInfo(file, "Language"));
            Assert.Equal("", XmlHelper.ReadInfo(file, "Missing"));
            Assert.Equal("", XmlHelper.ReadInfo(file + ".none", "Language"));
        }

        [Fact]
        public void ReAddingAFileMovesItToTheEndOfTheHistory()
        {
            WriteFile("key=\"Files\" value=\"/LocalVideo/a.jpg\"", "key=\"Files\" value=\"/LocalVideo/b.jpg\"");

            // Before the write the history is a, b; writing a again drops its first entry and
            // appends it, which gives b, a.
            XmlHelper.WritePlayFileInfo(file, "sys", "/LocalVideo/a.jpg");

            Assert.Equal(new[] { "/LocalVideo/b.jpg", "/LocalVideo/a.jpg" }, History());
        }

        [Fact]
        public void AFullHistoryDropsItsOldestEntry()
        {
            WriteFile(Enumerable.Range(1, 10).Select(i => "key=\"Files\" value=\"/LocalVideo/" + i + ".jpg\"").ToArray());

            // The history holds 1 through 10; adding new drops 1, leaving 2 through 10 plus new,
            // ten in all.
            XmlHelper.WritePlayFileInfo(file, "sys", "/LocalVideo/new.jpg");

            List<string> history = History();
            Assert.Equal(10, history.Count);
            Assert.Equal("/LocalVideo/2.jpg", history.First());
            Assert.Equal("/LocalVideo/new.jpg", history.Last());
        }

        [Fact]
        public void DeletingAFileRemovesEveryEntryOfIt()
        {
            WriteFile("key=\"Files\" value=\"/LocalVideo/a.jpg\"", "key=\"Files\" value=\"/LocalVideo/b.jpg\"",
                "key=\"Files\" value=\"/LocalVideo/a.jpg\"");

            // a appears twice, and both copies must go, leaving b alone.
            XmlHelper.DeletePlayFileInfo(file, "sys", "/LocalVideo/a.jpg");

            Assert.Equal(new[] { "/LocalVideo/b.jpg" }, History());
        }

        [Fact]
        public void TheShippedSettingsHoldEveryKeyWithAValueItsReaderTakes()
        {
            string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xml", "SysInfo.xml");
            Func<string, string> read = key => XmlHelper.ReadInfo(settings, key);

            foreach (string key in new[] { "SysName", "SoftwareVersion", "QualityAssurance", "Telphone", "QrCode", "PlayModeFile" })
                Assert.NotEqual("", read(key));
            // int.Parse throws on an empty or non-numeric value, which fails the test, so it needs
            // no Assert.
            foreach (string key in new[] { "CurveTime", "ServerPort", "ClientPort", "Brightness" })
                int.Parse(read(key));
            foreach (string key in new[] { "IsMinOrClose", "IsOpenStart", "IsCloseOrShow" })
                Assert.Contains(read(key), new[] { "0", "1" });
            Assert.Contains(read("TemperatureUnit"), new[] { "摄氏度/℃", "华氏度/℉", "Centigrade/℃", "Fahrenheit/℉" });
            Assert.Contains(read("Language"), new[] { "简体中文", "English" });
            Assert.Contains(read("SoftwareUpdate"), new[] { "手动更新", "自动更新", "Manual Update", "Automatic Update" });
            Assert.Contains(read("PlayType"), new[] { "循环播放", "随机播放", "自动循环播放", "关闭" });
            Assert.Contains(read("PlayMode"), new[] { "默认设置", "自定义模式" });
            Assert.True(new Uri(read("WebSiteUrl")).IsAbsoluteUri);
            // The stored path starts with a slash, and Path.Combine returns a rooted second part
            // alone, so trimming the slash is what joins it to the base directory.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, read("PlayModeFile").TrimStart('/'))));
        }
    }
}
