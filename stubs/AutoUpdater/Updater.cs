// Stand-in for the program's separate updater library, which no registry here serves and whose
// update server can't be reached. It reads the update information that lies beside the program in
// DownLoadFiles\update.xml and starts AutoUpdater.exe there when that names a newer version.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace AutoUpdater.Base
{
    public static class Updater
    {
        /// <summary>
        /// The newer version that the update information names; "0" when it is not newer than the
        /// running program, "" when it can't be read.
        /// </summary>
        public static string CheckUpdate()
        {
            try
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory;
                string offered = XDocument.Load(Path.Combine(folder, "DownLoadFiles", "update.xml"))
                    .Element("UpdateInfo").Element("SoftwareVersion").Value.Trim();
                string running = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductVersion;
                return new Version(offered) > new Version(running) ? offered : "0";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Starts AutoUpdater.exe beside the program when a newer version is offered.
        /// </summary>
        public static void CheckUpdateStatus()
        {
            string updater = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoUpdater.exe");
            string version = CheckUpdate();
            if (version != "" && version != "0" && File.Exists(updater))
                Process.Start(updater);
        }
    }
}
