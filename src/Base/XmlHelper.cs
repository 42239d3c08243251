using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Linq;

namespace WFanManager.Base
{
    public class XmlHelper
    {
        /// <summary>
        /// 读取XML文件内容
        /// </summary>
        public static string ReadInfo(string filePath, string nodeName)
        {
            // Stays empty when the file is missing, nodeName is empty, or no entry has a matching
            // key.
            string str = "";
            if ((File.Exists(filePath) == true) && (nodeName != ""))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                // GetElementsByTagName matches "sys" elements at any depth, not only direct
                // children of the root.
                XmlNodeList nl = doc.GetElementsByTagName("sys");

                // The loop does not stop at a match, so duplicate keys resolve to the last one:
                // entries "Language"="en" then "Language"="zh" return "zh".
                for (int i = 0; i < nl.Count; i++)
                {
                    if (nodeName == nl[i].Attributes["key"].Value)
                    {
                        str = nl[i].Attributes["value"].Value;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// 读取视频播放文件路径XML文件内容
        /// </summary>
        public static List<string> ReadPlayFileInfo(string filePath, string nodeName)
        {
            List<string> str = new List<string>();
            if ((File.Exists(filePath) == true) && (nodeName != ""))
            {

                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNodeList nl = doc.GetElementsByTagName("sys");

                for (int i = 0; i < nl.Count; i++)
                {
                    // Every matching entry is added in document order, and duplicates are kept.
                    if (nodeName == nl[i].Attributes["key"].Value)
                    {
                        str.Add(nl[i].Attributes["value"].Value);
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// The new element is created with nodeName as its tag, while the dedupe, the size limit
        /// and ReadPlayFileInfo all count only elements tagged "sys".
        /// </summary>
        public static void WritePlayFileInfo(string filePath, string nodeName, string nodeValue)
        {
            if ((File.Exists(filePath) == true) && (nodeName != ""))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                // On the document node this selects the root element only if it is named System;
                // RemoveChild below works only on nodes that are its direct children.
                XmlNode systemNode = doc.SelectSingleNode("System");
                XmlNodeList nl = doc.GetElementsByTagName("sys");

                for (int i = nl.Count - 1; i >= 0; i--)            //向后循环，因为删除之后，总节点数会变化。
                {
                    // Entries are matched on value alone, whatever their key, so adding a path
                    // that is already listed moves it to the end instead of duplicating it.
                    if (nl.Item(i).Attributes.GetNamedItem("value").Value == nodeValue)
                    {
                        systemNode.RemoveChild(nl.Item(i));     //实际的删除语句
                    }
                }

                // The oldest entries are dropped before the append, so at most 10 remain after it.
                while (nl.Count >= 10) //限制历史播放文件最多10个
                {
                    // The first child of System is the oldest entry because new ones are appended;
                    // with 12 entries three are removed, leaving 9, and the append brings it to
                    // 10.
                    systemNode.RemoveChild(systemNode.ChildNodes[0]);
                }

                XmlElement pName = doc.CreateElement(nodeName);
                pName.SetAttribute("key", "Files");
                pName.SetAttribute("value", nodeValue);
                systemNode.AppendChild(pName);

                // Save rewrites the file in place with the whole modified document.
                doc.Save(filePath);
            }
        }

        /// <summary>
        /// Uses the same removal by value as WritePlayFileInfo but neither trims nor appends;
        /// nodeName is only checked for being non-empty.
        /// </summary>
        public static void DeletePlayFileInfo(string filePath, string nodeName, string nodeValue)
        {
            if ((File.Exists(filePath) == true) && (nodeName != ""))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNode systemNode = doc.SelectSingleNode("System");
                XmlNodeList nl = doc.GetElementsByTagName("sys");

                for (int i = nl.Count - 1; i >= 0; i--)            //向后循环，因为删除之后，总节点数会变化。
                {
                    if (nl.Item(i).Attributes.GetNamedItem("value").Value == nodeValue)
                    {
                        systemNode.RemoveChild(nl.Item(i));     //实际的删除语句
                    }
                }
                // The file is saved even when no entry matched, so it is rewritten on every call
                // that passes the checks.
                doc.Save(filePath);
            }
        }

        /// <summary>
        /// 写入XML文件内容
        /// </summary>
        public static void WriteInfo(string filePath, string nodeName, string nodeValue)
        {
            // Only existing keys are updated, and every duplicate is changed; an unknown key adds
            // nothing, yet the file is still saved.
            if ((File.Exists(filePath) == true) && (nodeName != ""))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                XmlNodeList nl = doc.GetElementsByTagName("sys");

                for (int i = 0; i < nl.Count; i++)
                {
                    if (nodeName == nl[i].Attributes["key"].Value)
                    {
                        nl[i].Attributes["value"].Value = nodeValue;
                    }
                }

                doc.Save(filePath);
            }
        }

        /// <summary>
        /// The path is the startup folder concatenated directly with App.config_Info.SysInfo_File,
        /// with no separator added here; the getters below differ only in the key they pass.
        /// </summary>
        public static string SysName()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "SysName");
        }

        public static string IsMinOrClose()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "IsMinOrClose");
        }

        public static string IsOpenStart()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "IsOpenStart");
        }

        public static string TemperatureUnit()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "TemperatureUnit");
        }

        public static string Language()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "Language");
        }
        public static string SoftwareUpdate()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "SoftwareUpdate");
        }
        public static string SoftwareVersion()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "SoftwareVersion");
        }
        public static string WebSiteUrl()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "WebSiteUrl");
        }

        public static string QualityAssurance()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "QualityAssurance");
        }
        public static string Telphone()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "Telphone");
        }
        public static string QrCode()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "QrCode");
        }
        public static string IsCloseOrShow()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "IsCloseOrShow");
        }
        public static string PlayType()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "PlayType");
        }
        public static string PlayMode()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "PlayMode");
        }
        public static string PlayModeFile()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "PlayModeFile");
        }
        public static string GetCurveTime()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "CurveTime");
        }
        public static string GetServerPort()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "ServerPort");
        }
        public static string GetClientPort()
        {
            return XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "ClientPort");
        }
        public static int GetBrightness()
        {
            // int.Parse throws FormatException when ReadInfo returns an empty string for a missing
            // file or key, or returns text that is not a whole number.
            return int.Parse(XmlHelper.ReadInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.SysInfo_File, "Brightness"));
        }

        public static List<string> GetPlayFiles()
        {
            return XmlHelper.ReadPlayFileInfo(System.Windows.Forms.Application.StartupPath + App.config_Info.PlayFiles_File, "Files");
        }

        /// <summary>
        /// A missing update file returns an empty string without logging.
        /// </summary>
        public static string ReadFanVersion()
        {
            string str = "";
            try
            {
                string fName = System.Windows.Forms.Application.StartupPath + "\\DownLoadFiles\\update.xml";
                if (File.Exists(fName))
                {
                    XDocument XDoc = XDocument.Load(fName);
                    // If the root is not UpdateInfo or FanVersion is absent, Element returns null
                    // and reading Value throws; the catch below logs it and returns an empty
                    // string.
                    str = XDoc.Element("UpdateInfo").Element("FanVersion").Value;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex.Message);
            }

            return str;
        }
        public static string ReadOTAVersion()
        {
            string str = "";
            try
            {
                string fName = System.Windows.Forms.Application.StartupPath + "\\DownLoadFiles\\update.xml";
                if (File.Exists(fName))
                {
                    XDocument XDoc = XDocument.Load(fName);
                    // Same lookup as ReadFanVersion but for the OTAVersion element, with the same
                    // empty result when it is missing.
                    str = XDoc.Element("UpdateInfo").Element("OTAVersion").Value;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Error(ex.Message);
            }

            return str;
        }
    }
}
