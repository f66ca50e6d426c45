/*
 * Builds licence product keys and the URLs used to open the kanban pages. GetProductKey starts
 * from a random uppercase GUID. It then inserts, one character at a time, a product ID, a computer
 * ID, today's date, a version tag, an expiry date and a user count. Each insert position is a
 * computer-ID character modulo the current length, so SecurityManage.GetLicenseInfo can remove
 * them in reverse order with the same positions. Dates and the version are turned from digits into
 * letters by GetKeyChar. BuildRequestToken keeps one server token in a static field shared by all
 * calls: it refreshes that token when one is held and logs in for a new one when none is.
 */
using TORBELOR.Common;
using System;
using System.Linq;
using System.Text;

namespace TORBELOR.WPF.Helper
{
    internal static class LicenseFunction
    {
        /// <summary>
        /// Token shared by every BuildRequestToken call; empty means the next call logs in with
        /// credentials instead of refreshing, and a refresh that reports an error sets it back to
        /// empty.
        /// </summary>
        private static string TempToken = string.Empty;

        /// <summary>
        /// Each number is padded to two digits and each digit becomes a letter from its band,
        /// giving four letters. For example, GetVer(7, 0) works on "07" and "00": digit 0 always
        /// gives 'A' and digit 7 gives 'S' or 'T'. For numbers above 99 only the first two digits
        /// are used.
        /// </summary>
        public static string GetVer(int Ver1, int Ver2)
        {
            string str1 = Ver1.ToString().PadLeft(2, '0');
            string str2 = Ver2.ToString().PadLeft(2, '0');

            string ver = "";
            ver += GetKeyChar(str1.Substring(0, 1));
            ver += GetKeyChar(str1.Substring(1, 1));
            ver += GetKeyChar(str2.Substring(0, 1));
            ver += GetKeyChar(str2.Substring(1, 1));

            return ver;
        }

        /// <summary>
        /// Keys A, B and C set the date one, two or three years after today, F sets a fixed far
        /// date, and any other key keeps the wPDate passed in. The result is eight digits: a
        /// four-digit year, then month and day padded to two digits each, so month 3 becomes "03".
        /// </summary>
        public static string GetDays(string wKey, DateTime wPDate)
        {
            DateTime wNow = DateTime.Today;
            switch (wKey)
            {
                case "A":
                    wPDate = wNow.AddYears(1);
                    break;
                case "B":
                    wPDate = wNow.AddYears(2);
                    break;
                case "C":
                    wPDate = wNow.AddYears(3);
                    break;
                case "F":
                    wPDate = new DateTime(2099, 12, 31);
                    break;
            }


            string wDay = wPDate.Year.ToString().PadLeft(4, '0') + wPDate.Month.ToString().PadLeft(2, '0') + wPDate.Day.ToString().PadLeft(2, '0');

            return wDay;
        }

        /// <summary>
        /// Maps a digit to a random letter inside that digit's band; SecurityManage.GetKeyChar maps
        /// every letter of a band back to the digit. Random.Next excludes its upper bound, so '0'
        /// always gives 'A' and '3' gives 'G' or 'H', both of which decode to 3. Input that is not
        /// a single digit keeps the starting 'A'.
        /// </summary>
        private static string GetKeyChar(string key)
        {
            int wKey = 'A';
            switch (key)
            {
                case "0":
                    wKey = GetSeed('A', 'B');
                    break;
                case "1":
                    wKey = GetSeed('C', 'D');
                    break;
                case "2":
                    wKey = GetSeed('E', 'F');
                    break;
                case "3":
                    wKey = GetSeed('G', 'I');
                    break;
                case "4":
                    wKey = GetSeed('J', 'L');
                    break;
                case "5":
                    wKey = GetSeed('M', 'O');
                    break;
                case "6":
                    wKey = GetSeed('P', 'R');
                    break;
                case "7":
                    wKey = GetSeed('S', 'U');
                    break;
                case "8":
                    wKey = GetSeed('V', 'X');
                    break;
                case "9":
                    wKey = GetSeed('Y', 'Z');
                    break;

            }
            return ((char)wKey).ToString();
        }

        /// <summary>
        /// Creates a new Random seeded with the current millisecond on every call, so calls within
        /// the same millisecond return the same value. The result lies in [fromN, toN).
        /// </summary>
        private static int GetSeed(int fromN, int toN)
        {
            DateTime dt = new DateTime();
            dt = DateTime.Now;
            return new System.Random(dt.Millisecond).Next(fromN, toN);
        }

        /// <summary>
        /// computerID (MacKey without dashes) must have at least as many characters as ProID, as
        /// Days and as the eight date digits; otherwise computerID[i] throws. The result has 36 +
        /// ProID + computerID + 8 + 4 + Days + 5 characters. Decoding only works when the same
        /// dash-free key is given to GetLicenseInfo as strMAC.
        /// </summary>
        public static string GetProductKey(string ProID, string Days, string MacKey, int MaxUsers)
        {
            string ver = GetVer(7, 0);

            string computerID = MacKey.Replace("-", "");

            string GUIDString = Guid.NewGuid().ToString().ToUpper();
            StringBuilder sb = new StringBuilder();
            sb.Append(GUIDString);
            // Index always equals the builder's length before the next insert, so every Inv is a
            // valid position from 0 to the length. After the last insert it equals total length
            // minus one, which is where GetLicenseInfo's nIndex starts.
            int Index = GUIDString.Length;

            for (int i = 0; i < ProID.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, ProID[i]);
                Index++;

            }
            for (int i = 0; i < computerID.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, computerID[i]);
                Index++;
            }
            //产品开发日期
            string newPoDate = DateTime.Now.Year.ToString().PadLeft(4, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0');
            // Today's eight date digits, encoded as letters; the decoder reads them back into
            // LicenseInfo.SerialDate.
            for (int i = 0; i < newPoDate.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, LicenseFunction.GetKeyChar(newPoDate[i].ToString()));
                Index++;
            }

            for (int i = 0; i < ver.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, ver[i]);
                Index++;
            }
            // Days is expected to be the eight-digit form from GetDays; the decoder parses it into
            // LicenseInfo.LicenseDays.
            for (int i = 0; i < Days.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, GetKeyChar(Days[i].ToString()));
                Index++;
            }
            // The user count is padded to five digits, so 25 becomes "00025". These digits are
            // inserted as plain digits, not letters. On decoding, Convert.ToInt16 turns any value
            // above 32767 into a caught overflow and MaxUsers becomes 0.
            string newMaxUsers = MaxUsers.ToString().PadLeft(5, '0').Left(5);
            for (int i = 0; i < newMaxUsers.Length; i++)
            {
                int Inv = computerID[i] % Index;
                sb.Insert(Inv, newMaxUsers[i]);
                Index++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns either the kanban URL carrying the token, or a message starting with "Error:";
        /// callers tell the two apart by the text alone.
        /// </summary>
        public static string BuildRequestToken(string baseUrl, string passwrd, string billNo)
        {
            string wApPath = string.Empty;
            string wTokenUrl = string.Empty;
            string wMsg = string.Empty;
            // With no baseUrl, the page address is built from the context's server, port and path,
            // with "/KanBan" appended.
            wApPath = baseUrl.IsNullOrEmpty() ? string.Format("http://{0}:{1}/{2}/KanBan", TORBELORContext.APServer, TORBELORContext.APPPort, TORBELORContext.APPath) : baseUrl;
            string result = string.Empty;
            try
            {
                if (!TempToken.IsNullOrEmpty())
                {
                    // Everything after the last '/' of wApPath is replaced with the API path, so
                    // the page segment becomes the authentication endpoint on the same host.
                    wTokenUrl = wApPath.Substring(0, wApPath.LastIndexOf("/") + 1) + "TORBELORApi/O3/v1/Authentication/RefreshToken";
                    result = HttpPostHelper.Post(wTokenUrl, PublicFunction.SerializeObject(TempToken), "application/json;charset=UTF-8");
                    Newtonsoft.Json.Linq.JObject wObj = PublicFunction.DeserializeObject<Newtonsoft.Json.Linq.JObject>(result);
                    // A call counts as success only when ErrCode exists and converts to 0. A
                    // failed refresh clears the token but does not log in again here; the next
                    // call does that.
                    if (wObj.Property("ErrCode") != null && TypeExtend.ToInt(wObj["ErrCode"]) == 0)
                    {
                        TempToken = wObj["Data"]["token"].ToStringEx();
                        if (!TempToken.IsNullOrEmpty())
                        {
                            return billNo.IsNullOrEmpty() ? wApPath + "/" + "?token=" + TempToken : wApPath + "/" + "pre?token=" + TempToken + "&billNo=" + billNo;
                        }
                    }
                    else
                    {
                        TempToken = string.Empty;
                    }
                }
                else
                {
                    wTokenUrl = wApPath.Substring(0, wApPath.LastIndexOf("/") + 1) + "TORBELORApi/O3/v1/Authentication/RequestToken";
                    // The login body takes the user and account set from TORBELORContext; the
                    // password goes through MD5Help.MD5Encrypt before it is sent.
                    string body = new Newtonsoft.Json.Linq.JObject(new Newtonsoft.Json.Linq.JProperty("UserID", TORBELORContext.UserID),
                          new Newtonsoft.Json.Linq.JProperty("UserName", TORBELORContext.UserName),
                          new Newtonsoft.Json.Linq.JProperty("Password", MD5Help.MD5Encrypt(passwrd, "MD5_SALT_PLACEHOLDER")),
                          new Newtonsoft.Json.Linq.JProperty("DBAias", TORBELORContext.DBAias),
                          new Newtonsoft.Json.Linq.JProperty("LoginType", "TORBELOR")
                          ).ToString();
                    result = HttpPostHelper.Post(wTokenUrl, body, "application/json;charset=UTF-8");

                    Newtonsoft.Json.Linq.JObject wObj2 = PublicFunction.DeserializeObject<Newtonsoft.Json.Linq.JObject>(result);
                    if (wObj2.Property("ErrCode") != null && TypeExtend.ToInt(wObj2["ErrCode"]) == 0)
                    {
                        TempToken = wObj2["Data"]["token"].ToStringEx();
                        if (!TempToken.IsNullOrEmpty())
                        {
                            return billNo.IsNullOrEmpty() ? wApPath + "/" + "?token=" + TempToken : wApPath + "/" + "pre?token=" + TempToken + "&billNo=" + billNo;
                        }
                    }
                }

                // Reached when ErrCode is missing or not 0, or when the returned token is empty.
                wMsg = "Error:获取看板Token失败,Url:[" + wTokenUrl + "],Err:[" + result + "]";
            }
            catch (Exception ex)
            {
                // Covers failures of the post, the JSON parse, or a missing Data or token member.
                wMsg = "Error:获取看板Token失败,Url:[" + wTokenUrl + "],Err:[" + ex.Message + "]";
            }
            return wMsg;
        }
    }
}
