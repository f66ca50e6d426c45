/*
 * Derives a machine key from WMI hardware and network data, DES-encrypts and decrypts strings with
 * a fixed key and IV, and decodes product keys made by LicenseFunction.GetProductKey into
 * LicenseInfo. GetCustomerKey picks its source from the server mode stored by ManagerLicenseInfo.
 * It folds each character into a 36-symbol alphabet and formats 24 symbols as four groups joined
 * by dashes. GetLicenseInfo removes the inserted characters in reverse order using the same
 * machine-key characters as positions, and fills SerialNumber only when the embedded key matches.
 * The WMI helpers and the DES methods catch exceptions and return a fallback value instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;

namespace TORBELOR.WPF.Helper
{
    internal static class SecurityManage
    {
        /// <summary>
        /// Shared key for every DES call in this class, covering both the stored machine key and
        /// the licence text.
        /// </summary>
        private static string _lkey = "CHANGEME";
        /// <summary>
        /// Alphabet for GetCustomerKey: each character code modulo 36 picks one symbol.
        /// </summary>
        private static string strKeyList = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        /// <summary>
        /// Used as the IV for both encryption and decryption.
        /// </summary>
        static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        #region 获取硬盘卷标号
        /// <summary> 
        /// 获取硬盘卷标号 
        /// </summary> 
        private static string GetDiskVolumeSerialNumber()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"d:\"");
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }
        #endregion

        #region 获取CPU的序列号
        /// <summary> 
        /// 获取CPU的序列号 
        /// </summary> 
        private static String getCpu(bool isServer)
        {
            String strCpu = string.Empty;
            String strOE = string.Empty;
            try
            {
                if (isServer)
                {
                    ManagementClass mClass = new ManagementClass("win32_Processor");
                    foreach (ManagementObject mObject in mClass.GetInstances())
                    {
                        strOE = mObject.ToString();
                        strCpu = mObject.Properties["Processorid"].Value.ToString();
                        break;
                    }
                }
                else
                {
                    strCpu = getPCSystem();
                }
            }
            catch
            {
                strCpu = strOE + GetIP();
            }
            return strCpu;
        }
        #endregion

        #region 获取pcsystem

        /// <summary>
        /// The IP and MAC helpers catch their own errors, so this result may contain "unknow" in
        /// the middle.
        /// </summary>
        private static String getPCSystem()
        {
            try
            {
                return Environment.MachineName + GetIP() + GetMacAddress();
            }
            catch
            {
                return "unknow";
            }
        }
        #endregion

        #region 获取硬盘ID
        /// <summary> 
        /// 获取硬盘ID 
        /// </summary> 
        public static String GetDiskID()
        {
            try
            {
                String HDid = "";
                ManagementClass cimobject1 = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc1 = cimobject1.GetInstances();
                foreach (ManagementObject mo in moc1)
                {
                    HDid = (string)mo.Properties["Model"].Value;
                }
                return HDid;
            }
            catch
            {
                return "unknow";
            }
        }
        #endregion

        #region 获取IP地址
        /// <summary> 
        /// 获取IP地址 
        /// </summary> 
        public static string GetIP()
        {
            try
            {
                string strIP = "";
                ManagementClass cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        strIP = ((Array)(mo.Properties["IpAddress"].Value)).GetValue(0).ToString();
                        break;
                    }
                }
                return strIP;
            }
            catch
            {
                return "unknow";
            }
        }
        #endregion

        #region 获取Mac地址
        /// <summary> 
        /// 获取Mac地址 
        /// </summary> 
        public static string GetMacAddress()
        {
            try
            {
                string strMac = "";

                ManagementClass cimobject = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        strMac = mo["MacAddress"].ToString();
                        break;
                    }
                }
                return strMac;
            }
            catch
            {
                return "unknow";
            }
        }
        #endregion

        /// <summary>
        /// For a source string of length n, the first loop fills slots 0 to n-1. The second loop
        /// writes slots 2n-2 down to n-1, so slot n-1 ends up holding wKey[0]'s value. Slot 2n-1 is
        /// never written and stays 0, the symbol 'A'. For example, 'A' (65) at index 0 gives 65 %
        /// 36 = 29, which is '3'. The source needs at least 12 characters; with fewer, Substring
        /// throws.
        /// </summary>
        public static string GetCustomerKey()
        {
            string wKey = getCpu(GetServerMode() == 1);

            string wHash = "";
            int[] keyCode = new int[wKey.Length * 2];
            for (int i = 0; i < wKey.Length; i++)
            {
                keyCode[i] = (wKey[i] + i) % strKeyList.Length;
            }
            for (int i = wKey.Length - 1; i >= 0; i--)
            {
                keyCode[wKey.Length + i - 1] = (wKey[i] + i) % strKeyList.Length;
            }

            for (int i = 0; i < keyCode.Length; i++)
            {
                wHash += strKeyList[keyCode[i]].ToString();
            }
            return wHash.Substring(0, 6) + "-" + wHash.Substring(6, 6) + "-" + wHash.Substring(12, 6) + "-" + wHash.Substring(18, 6);
        }

        /// <summary>
        /// Returns the stored MacCodeInfo after DES decryption; if the stored text is not valid
        /// Base64 it comes back as stored.
        /// </summary>
        public static string GetLocalCustomerKey(string ProID)
        {
            ManagerLicenseInfo wLicenseMag = new ManagerLicenseInfo();
            string wMacID = wLicenseMag.GetMacID();
            return DecryptDES(wMacID, SecurityManage._lkey);
        }
        #region DES加密

        /// <summary>
        /// DES加密
        /// </summary>
        public static string EncryptDES(string encryptString, string encryptKey)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = SecurityManage.Keys;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }
        #endregion

        #region DES解密

        /// <summary>
        /// DES解密
        /// </summary>
        public static string DecryptDES(string decryptString, string decryptKey)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
                byte[] rgbIV = SecurityManage.Keys;
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                System.Security.Cryptography.DESCryptoServiceProvider dcsp = new DESCryptoServiceProvider();
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cStream = new System.Security.Cryptography.CryptoStream(mStream,
                    dcsp.CreateDecryptor(rgbKey, rgbIV), System.Security.Cryptography.CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }
        #endregion

        #region License 明码转LicenseInfo
        /// <summary>
        /// With no machine key given, decodes against the current machine's key without dashes.
        /// </summary>
        public static LicenseInfo GetLicenseInfo(string strLicense)
        {
            string strMAC = GetCustomerKey().Replace("-", "");
            return GetLicenseInfo(strLicense, strMAC, "");
        }

        public static LicenseInfo GetLicenseInfo(string strLicense, string strMAC)
        {
            return GetLicenseInfo(strLicense, strMAC, "");
        }

        /// <summary>
        /// Decrypts the licence, then takes the blocks out in the reverse of their insertion order:
        /// user count (5 characters), expiry (8), version (4), issue date (8), machine key and
        /// product ID (3). An exception, such as a too-short string or an invalid date, leaves
        /// SerialNumber empty; fields read before the failure keep their values.
        /// </summary>
        public static LicenseInfo GetLicenseInfo(string strLicense, string strMAC, string wCustomerName)
        {
            if (string.IsNullOrEmpty(strMAC)) strMAC = GetCustomerKey().Replace("-", "");
            string ss = "";

            LicenseInfo wInfo = new LicenseInfo();

            StringBuilder strLicenseBuilder = new StringBuilder();
            strLicense = DecryptDES(strLicense, SecurityManage._lkey);
            strLicenseBuilder.Append(strLicense);

            try
            {
                wInfo.CustomerName = string.IsNullOrEmpty(wCustomerName) ? "" : DecryptDES(wCustomerName, SecurityManage._lkey);

                // Matches the encoder's final Index: the total length minus one.
                int nIndex = strLicense.Length - 1;

                ss = "";
                for (int i = 4; i >= 0; i--)
                {
                    // Using the same key character and the same length as the matching insert
                    // makes this Remove undo exactly that insert.
                    int index = strMAC[i] % nIndex;

                    ss = strLicenseBuilder[index].ToString() + ss;
                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }
                try
                {
                    if (string.IsNullOrEmpty(ss))
                    {
                        wInfo.MaxUsers = 0;
                    }
                    else
                    {
                        wInfo.MaxUsers = Convert.ToInt16(ss);
                    }
                }
                catch (Exception ex)
                {
                    wInfo.MaxUsers = 0;
                }

                ss = "";
                for (int i = 7; i >= 0; i--)
                {
                    int index = strMAC[i] % nIndex;

                    ss = GetKeyChar(strLicenseBuilder[index].ToString()) + ss;

                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }

                wInfo.LicenseDays = new DateTime(int.Parse(ss.Substring(0, 4)),
                    int.Parse(ss.Substring(4, 2)), int.Parse(ss.Substring(6, 2)));

                ss = "";
                // The four version characters are removed only so that the positions of the blocks
                // that follow stay aligned.
                for (int i = 3; i >= 0; i--)
                {
                    int index = strMAC[i] % nIndex;

                    ss = GetKeyChar(strLicenseBuilder[index].ToString()) + ss;

                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }


                ss = "";
                for (int i = 7; i >= 0; i--)
                {
                    int index = strMAC[i] % nIndex;

                    ss = GetKeyChar(strLicenseBuilder[index].ToString()) + ss;

                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }

                wInfo.SerialDate = new DateTime(int.Parse(ss.Substring(0, 4)), int.Parse(ss.Substring(4, 2)), int.Parse(ss.Substring(6, 2)));

                ss = "";
                for (int i = strMAC.Length - 1; i >= 0; i--)
                {
                    int index = strMAC[i] % nIndex;

                    ss = strLicenseBuilder[index].ToString() + ss;

                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }
                // Formatting needs at least 24 characters; a shorter matching key throws here and
                // ends in the catch.
                if (ss == strMAC)
                {
                    ss = ss.Substring(0, 6) + "-" + ss.Substring(6, 6) + "-" + ss.Substring(12, 6) + "-" + ss.Substring(18, 6);
                    wInfo.SerialNumber = ss;
                }
                else
                {
                    wInfo.SerialNumber = "";
                }

                ss = "";
                // The three product-ID characters inserted first come out last.
                for (int i = 2; i >= 0; i--)
                {
                    int index = strMAC[i] % nIndex;

                    ss = strLicenseBuilder[index].ToString() + ss;

                    strLicenseBuilder.Remove(index, 1);
                    nIndex--;
                }
                wInfo.SoftMode = ss;
            }
            catch (Exception ex)
            {
                wInfo.SerialNumber = "";
            }

            return wInfo;
        }

        /// <summary>
        /// Reverses LicenseFunction's letter bands using ASCII codes (A = 65, Z = 90); for example
        /// 'G', 'H' or 'I' give "3". Any other character gives "0".
        /// </summary>
        private static string GetKeyChar(string key)
        {
            int wKey = key[0];
            string wValue = "0";
            if (wKey >= 65 && wKey <= 66)
            {
                return "0";
            }
            if (wKey >= 67 && wKey <= 68)
            {
                return "1";
            }
            if (wKey >= 69 && wKey <= 70)
            {
                return "2";
            }
            if (wKey >= 71 && wKey <= 73)
            {
                return "3";
            }
            if (wKey >= 74 && wKey <= 76)
            {
                return "4";
            }
            if (wKey >= 77 && wKey <= 79)
            {
                return "5";
            }
            if (wKey >= 80 && wKey <= 82)
            {
                return "6";
            }
            if (wKey >= 83 && wKey <= 85)
            {
                return "7";
            }
            if (wKey >= 86 && wKey <= 88)
            {
                return "8";
            }
            if (wKey >= 89 && wKey <= 90)
            {
                return "9";
            }
            return wValue;
        }
        #endregion

        #region 获取当前系统许可信息
        /// <summary>
        /// Keeps only the stored licences whose decoded SerialNumber equals wMacID. Because
        /// SerialNumber has dashes, wMacID must be in the dashed form that GetCustomerKey returns.
        /// The stored text passes through DecryptDES here and again inside GetLicenseInfo.
        /// </summary>
        public static List<LicenseInfo> GetLocalSystemLicenseInfo(string wMacID)
        {
            if (string.IsNullOrEmpty(wMacID)) wMacID = GetCustomerKey();
            string CustomerKey = wMacID.Replace("-", "");
            List<LicenseInfo> wList = new List<LicenseInfo>();
            ManagerLicenseInfo wLicenseMag = new ManagerLicenseInfo();
            List<tagLicenseString> wListString = wLicenseMag.GetLocalSystemLicenseInfo();
            //先检查是否于本机匹配
            foreach (tagLicenseString sLicense in wListString)
            {
                string license = DecryptDES(sLicense.LiInfo, SecurityManage._lkey);
                string wCuInfo = sLicense.CuInfo;
                LicenseInfo info = GetLicenseInfo(license, CustomerKey, wCuInfo);
                if (info.SerialNumber == wMacID)
                {
                    wList.Add(info);
                }
            }
            return wList;
        }
        #endregion

        /// <summary>
        /// Only the machine key is encrypted here; the licence and customer name are stored exactly
        /// as given.
        /// </summary>
        public static void WriteLicenseInfo(string wLicenseInfo, string wMacID, string wCustomerName, string wMode)
        {
            wMacID = EncryptDES(wMacID, SecurityManage._lkey);
            ManagerLicenseInfo wLicenseMag = new ManagerLicenseInfo();
            wLicenseMag.WriteLicenseInfo(wLicenseInfo, wMacID, wCustomerName, wMode);
        }

        /// <summary>
        /// 获得机器安装运营模式(1:单机版,2:分布式)
        /// </summary>
        public static int GetServerMode()
        {
            ManagerLicenseInfo wLicensenfo = new ManagerLicenseInfo();
            return wLicensenfo.GetServerMode();
        }

        /// <summary>
        /// 设定机器安装运营模式(1:单机版,2:分布式)
        /// </summary>
        public static string WriteServerMode(string wMode)
        {
            ManagerLicenseInfo wLicensenfo = new ManagerLicenseInfo();
            wLicensenfo.WriteModeInfo(wMode);
            return GetCustomerKey();
        }
    }
}
