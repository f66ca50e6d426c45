/*
 * Collects identifying details of the local machine through WMI queries and one environment
 * variable, and keeps them as public string fields. The static field builds a shared instance when
 * the class is first used. The constructor then fills every field by calling each Get method in
 * turn, so all the queries run at that point. Each Get method catches its own exceptions and
 * returns "unknow", so one failed query leaves only that field as "unknow" and does not stop
 * construction.
 */
using System;
using System.Management;

namespace TORBELOR.WPF.Helper.Common
{
    public   class Computer
    {
        /// <summary>
        /// Created eagerly by the static initializer. The constructor is public, so code can still
        /// create more instances, and each new instance runs every query again.
        /// </summary>
        private static readonly Computer _instance = new Computer();
        public static Computer Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Receives the disk model string, because GetCpuID returns whatever GetDiskID returns.
        /// </summary>
        public String CpuID;

        public String MacAddress;

        public String DiskID;

        public String IpAddress;

        public String LoginUserName;

        public String ComputerName;

        public String SystemType;

        public String TotalPhysicalMemory;
        /// <summary>
        /// No Get method reads another field, so the order of these calls does not change the
        /// results. The Win32_DiskDrive query runs twice here, once for MacAddress's neighbour
        /// CpuID through GetDiskID and once for DiskID itself.
        /// </summary>
        public  Computer()
        {
            MacAddress =GetMacAddress();
            CpuID = GetCpuID();
            DiskID = GetDiskID();
            IpAddress = GetIPAddress();
            LoginUserName = GetUserName();
            SystemType = GetSystemType();
            TotalPhysicalMemory = GetTotalPhysicalMemory();
            ComputerName = GetComputerName();
        }

        /// <summary>
        /// 功能：获取本机标识（取硬盘型号）
        /// </summary>
        /// <returns></returns>
        public String GetCpuID()
        {
            try
            {
                // GetDiskID handles its own exceptions, so this returns that method's value
                // unchanged, including its empty, null or "unknow" results.
                return GetDiskID();
            }
            catch ( Exception  )
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 获取本机MAC地址
        /// </summary>
        /// <returns></returns>
        public String GetMacAddress()
        {
            try
            {
                // Stays empty when no adapter reports IPEnabled as true. An empty result means no
                // match was found, while "unknow" means the query threw.
                string mac = "";
                #region    WMI
                using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    // The cast throws if IPEnabled has no value, and the catch turns that into
                    // "unknow". Because of the break, the first enabled adapter in enumeration
                    // order wins.
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        mac = mo["MacAddress"].ToString();
                        break;
                    }
                }
                #endregion
                return mac;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 获取本地IP地址
        /// </summary>
        /// <returns></returns>
        public String GetIPAddress()
        {
            try
            {
                string st = "";
                #region    WMI
                using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        // IpAddress is an array, and only element 0 of the first enabled adapter
                        // is kept, so any further addresses are ignored. A null array throws here
                        // and the method returns "unknow".
                        st = ((Array)mo.Properties["IpAddress"].Value).GetValue(0).ToString();
                        break;
                    }
                }
                #endregion
                return st;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }


        ///<summary>
        /// 获取硬盘ID
        /// </summary>
        ///<returns>String</returns>
        public String GetDiskID()
        {
            try
            {
                string HDid = "";
                #region    WMI
                using (ManagementClass mc = new ManagementClass("Win32_DiskDrive"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    // There is no break, so every drive is visited and the last drive's Model
                    // overwrites the earlier ones. With no drives the result is empty, and a drive
                    // with no Model value gives null.
                    HDid = (string)mo.Properties["Model"].Value;
                }
                #endregion
                return HDid;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }

        /// <summary>
        /// 当前登录用户名
        /// </summary>
        /// <returns></returns>
        public String GetUserName()
        {
            try
            {
                string st = "";
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    // Both branches assign the same UserName value, so the result is the same
                    // whichever branch runs. A null UserName makes ToString throw, and the method
                    // then returns "unknow".
                    if (TypeExtend.ToStringEx(mo).Contains("Win32_ComputerSystem.Name"))
                    {
                        st = mo["UserName"].ToString();
                    }
                    else
                    {
                        st = mo["UserName"].ToString();
                    }
                }
                return st;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }

        public String GetSystemType()
        {
            try
            {
                string st = "";
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    // Overwritten for each Win32_ComputerSystem instance, so the last instance
                    // wins. The result is empty if the query returns no instances.
                    st = mo["SystemType"].ToString();
                }
                return st;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }

        public String GetTotalPhysicalMemory()
        {
            try
            {
                string st = "";
                using (ManagementClass mc = new ManagementClass("Win32_ComputerSystem"))
                using (ManagementObjectCollection moc = mc.GetInstances())
                foreach (ManagementObject mo in moc)
                using (mo)
                {
                    // The numeric WMI value is stored as text, so callers must parse it before
                    // doing any arithmetic.
                    st = mo["TotalPhysicalMemory"].ToString();
                }
                return st;
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }

        public String GetComputerName()
        {
            try
            {
                // Environment.GetEnvironmentVariable returns null when the variable is not set, so
                // this field can be null rather than "unknow".
                return System.Environment.GetEnvironmentVariable("ComputerName");
            }
            catch (Exception e)
            {
                return "unknow";
            }
        }



    }
}
