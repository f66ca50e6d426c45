/*
 * Stores licence text, the machine key and the server mode in one XML file in the 32-bit Program
 * Files common folder. The class is itself an XmlDocument. Its constructor writes an empty
 * DBManage skeleton if the file is missing and then loads the file into the instance. Write
 * methods change nodes found by XPath under DBManage and save at once; read methods query the
 * loaded copy. An instance reads the file only when it is constructed, so it sees only changes
 * saved before that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORBELOR.Common;
using System.Xml;
using System.IO;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// Callers create a fresh instance for each operation, which re-reads the file.
    /// </summary>
    internal class ManagerLicenseInfo : XmlDocument 
    {
        public ManagerLicenseInfo()
        {
            Init(tXMLPath);
        }

        /// <summary>
        /// A fixed file path; every instance reads and saves the same file.
        /// </summary>
        private string tXMLPath
        {
            get
            {
                return Path.Combine(PublicFunction.ProgramFilesx86, @"Common Files\TORBELOR\", "ODKV60" + ".sdh");
            }
        }

        /// <summary>
        /// The default skeleton includes an empty licence list and a User element whose ID and Pwd
        /// come from SymmetricMethod.Decrypt. XmlResolver is set to null before Load so that
        /// external resources referenced in the file are not fetched.
        /// </summary>
        private void Init(string FileNameAll)
        {
            if (!File.Exists(FileNameAll))
            {
                XmlDocument wXmlDocument = new XmlDocument();
                wXmlDocument.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?> \r\n" +
                    "<DBManage> \r\n" +
                    "<DBGroup></DBGroup>\r\n" +
                    "<DBInfo></DBInfo>\r\n" +
                    "<UserInfo >\r\n" +
                    "<User ID='" + SymmetricMethod.Decrypt("admin") + "' Pwd='" + SymmetricMethod.Decrypt("admin") + "' />\r\n" +
                    "</UserInfo>\r\n" +
                    "<LicenseList>\r\n" +
                    "</LicenseList>\r\n" +
                    "<MacCodeInfo></MacCodeInfo>\r\n" +
                    "<ServerMode></ServerMode>\r\n" +
                    "</DBManage>");
                wXmlDocument.Save(FileNameAll);
            }
            this.XmlResolver = null;
            this.Load(FileNameAll);
        }

        /// <summary>
        /// Writes the mode, the machine key and the licence, then saves once. wMacID arrives
        /// already encrypted from SecurityManage.WriteLicenseInfo.
        /// </summary>
        public void WriteLicenseInfo(string wLicenseInfo, string wMacID, string wCustomerName, string wMode)
        {
            WriteMode(wMode);
            WriteMacID(wMacID);
            WriteLicense(wLicenseInfo, wCustomerName);
            Save(tXMLPath);
        }

        public void WriteModeInfo(string wMode)
        {
            WriteMode(wMode);
            Save(tXMLPath);
        }

        /// <summary>
        /// Returns every child of LicenseList as its inner XML plus its CustomerName attribute,
        /// with an empty name when the attribute is missing; returns an empty list when the list
        /// node is absent or empty.
        /// </summary>
        public List<tagLicenseString> GetLocalSystemLicenseInfo()
        {
            List<tagLicenseString> wList = new List<tagLicenseString>();
            XmlNode wLicenseNode = FindNode("DBManage/LicenseList");
            if (wLicenseNode != null)
            {
                if (wLicenseNode.HasChildNodes)
                {
                    for (int i = 0; i < wLicenseNode.ChildNodes.Count; i++)
                    {
                        XmlAttribute attr = wLicenseNode.ChildNodes[i].Attributes["CustomerName"];
                        string CuInfo = "";
                        if (attr != null)
                        {
                            CuInfo = attr.InnerXml;
                        }
                        tagLicenseString wString = new tagLicenseString() { LiInfo = wLicenseNode.ChildNodes[i].InnerXml, CuInfo = CuInfo };
                        wList.Add(wString);
                    }
                }
            }

            return wList;
        }

        /// <summary>
        /// Creates ServerMode under DBManage if it is missing, otherwise overwrites it. Assigning
        /// InnerXml parses the value as markup rather than storing it as plain text.
        /// </summary>
        private void WriteMode(string mode)
        {
            XmlNode wModeNode = FindNode("DBManage/ServerMode");
            if (wModeNode == null)
            {
                XmlNode wParaNode = FindNode("DBManage");
                CreateNode(wParaNode, "ServerMode", mode);
            }
            else
            {
                wModeNode.InnerXml = mode;
            }
        }


        /// <summary>
        /// Same create-or-overwrite rule as WriteMode, applied to MacCodeInfo.
        /// </summary>
        private void WriteMacID(string wMacID)
        {
            XmlNode wMacCodeInfoNode = FindNode("DBManage/MacCodeInfo");
            if (wMacCodeInfoNode == null)
            {
                XmlNode wParaNode = FindNode("DBManage");
                CreateNode(wParaNode, "MacCodeInfo", wMacID);
            }
            else
            {
                wMacCodeInfoNode.InnerXml = wMacID;
            }
        }

        /// <summary>
        /// The licence always goes into a single element named after KeyInfo, so writing again
        /// replaces both its text and its CustomerName instead of adding a second entry.
        /// </summary>
        private void WriteLicense(string wLicenseInfo, string wCustomerName)
        {
            string KeyInfo = "TORBELOR";
            if (FindNode("DBManage/LicenseList") == null)
            {
                XmlNode wPara = FindNode("DBManage");
                CreateNode(wPara, "LicenseList", "");
            }
            XmlNode wLicenseInfoNode = FindNode("DBManage/LicenseList/" + KeyInfo);
            if (wLicenseInfoNode == null)
            {
                XmlNode wPara = FindNode("DBManage/LicenseList");
                XmlNode wNode = CreateNode(wPara, KeyInfo, wLicenseInfo);
                XmlAttribute wAttr = CreateAttribute("CustomerName");
                wAttr.InnerXml = wCustomerName;
                wNode.Attributes.Append(wAttr);
            }
            else
            {
                wLicenseInfoNode.InnerXml = wLicenseInfo;
                XmlAttribute wAttr = wLicenseInfoNode.Attributes["CustomerName"];
                if (wAttr == null)
                {
                    wAttr = CreateAttribute("CustomerName");
                    wAttr.InnerXml = wCustomerName;
                    wLicenseInfoNode.Attributes.Append(wAttr);
                }
                else
                {
                    wAttr.InnerXml = wCustomerName;
                }
            }
        }


        /// <summary>
        /// A value of "2" means mode 2; anything else, including a missing or empty node, means
        /// mode 1.
        /// </summary>
        public int GetServerMode()
        {
            XmlNode wModeNode = FindNode("DBManage/ServerMode");
            if (wModeNode == null)
            {
                return 1;
            }
            else if (TypeExtend.ToStringEx(wModeNode.InnerXml).Equals("2"))
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        public string GetMacID()
        {
            XmlNode wMacCodeInfoNode = FindNode("DBManage/MacCodeInfo");
            if (wMacCodeInfoNode == null)
            {
                return "";
            }
            else
            {
                return wMacCodeInfoNode.InnerXml;
            }
        }

        /// <summary>
        /// Appends the new element as the last child of ParaNode and returns it so that callers can
        /// add attributes.
        /// </summary>
        private XmlNode CreateNode(XmlNode ParaNode, string Name, string Value)
        {
            XmlNode wXmlNode = CreateElement(Name);
            wXmlNode.InnerXml = Value;
            ParaNode.AppendChild(wXmlNode);
            return wXmlNode;
        }

        /// <summary>
        /// SelectSingleNode returns the first match or null, so callers check for null before use.
        /// </summary>
        private XmlNode FindNode(string xPath)
        {
            return SelectSingleNode(xPath);
        }
    }

    /// <summary>
    /// Raw stored strings for one licence entry: the encrypted licence text and the customer name
    /// attribute.
    /// </summary>
    internal class tagLicenseString
    {
        public string LiInfo { get; set; }
        public string CuInfo { get; set; }
    }
}
