/*
 * Gathers static helpers for the WPF client and adds two plain data classes for report templates
 * and login security settings. The helpers build SQL fragments that depend on
 * TORBELORContext.Backend, show message boxes titled from TORBELORContext.LanguageType, and
 * convert between JSON, DataTable and DataSet. Other helpers set and test bits in 128-byte
 * permission maps, send SMTP mail, copy DataRow columns or object properties, and parse default
 * values. The rest load images into WPF, find week boundary dates and write a decimal amount in
 * Chinese capital numerals. Most methods are independent; the SQL helpers read the shared backend
 * setting, and the bit helpers all pass their input through ConvertByte first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TORBELOR.Windows.Controls;
using Newtonsoft.Json;
using System.Data;
using System.Diagnostics;
using Newtonsoft.Json.Converters;
using System.ComponentModel;
using System.Net.Mail;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Drawing;
using System.Windows.Controls;
using System.Net;
using System.Text;
using System.Windows.Interop;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// Stateless helper methods; several are extension methods on IList, DataTable, DataSet,
    /// string, DataRow and object.
    /// </summary>
    public static class PublicFunction
    {
        /// <summary>
        /// 组合的查询列表字符串转换成combox的数据源,
        /// 如果没有用=匹配key value,那默认key从序号开始赋值到1000后.
        /// </summary>
        /// <param name="wWinSelectSource">格式特定(AAA=0001;BBB=002;...)</param>
        /// <returns></returns>
        public static List<KeyName> GetItemSource(string wWinSelectSource)
        {
            // Always returned, even when parsing fails part way, so callers get the items parsed
            // before the error.
            List<KeyName> result = new List<KeyName>();
            List<string> data;
            List<string> keyValue;
            // Counts every item, keyed or not, so an unkeyed item gets its 1-based position:
            // "AAA=0001;BBB" gives keys "AAA" and "2".
            int keyIndex = 1;
            try
            {
                // A null source throws here; the catch shows the message and an empty list is
                // returned. An empty string yields one item with key "1" and an empty value.
                data = wWinSelectSource.Split(';').ToList<string>();
                foreach (string item in data)
                {
                    keyValue = item.Split('=').ToList();
                    // Only the first two '=' parts are used, so "A=B=C" becomes key "A" and value
                    // "B".
                    result.Add(new KeyName(keyValue.Count > 1 ? keyValue[0] : keyIndex.ToString(), keyValue.Count > 1 ? keyValue[1] : keyValue[0]));
                    keyIndex += 1;
                }
            }
            catch (Exception exp)
            {
                // The error is shown to the user rather than rethrown, so callers cannot tell a
                // failure from a short list.
                ShowErrMessage(exp.Message);
            }
            return result;
        }

        /// <summary>
        /// isnull函数扩展(使用不同的数据库)
        /// </summary>
        /// <param name="strBody">执行sql命令语句</param>
        /// <returns>sql命令</returns>
        public static string ISNULL(string strBody)
        {
            // strBody must already hold both arguments, for example "qty,0", because only the
            // function name changes per backend.
            switch (TORBELORContext.Backend)
            {
                case Backend.MsSql:
                    return string.Format(" ISNULL({0})", strBody);
                case Backend.MySql:
                    return string.Format(" IFNULL({0})", strBody);
                case Backend.Oracle:
                    return string.Format(" NVL({0})", strBody);
                default:
                    return string.Format(" ISNULL({0})", strBody);
            }
        }

        /// <summary>
        /// 自动生成IList的一条新的记录
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static object AddNew(this System.Collections.IList list)
        {
            // The queryable wrapper is used only to read the element type; the list itself is not
            // changed.
            var source = System.Linq.Queryable.AsQueryable(list);
            if (source != null)
            {
                // Needs a public parameterless constructor on the element type. The new object is
                // returned but not added to the list.
                return Activator.CreateInstance(source.ElementType);
            }
            return null;
        }

        /// <summary>
        /// 多个字段组合条件共用
        /// </summary>
        /// <param name="KeyList"></param>
        /// <param name="ValueList"></param>
        /// <param name="flg_Type"></param>
        /// <returns>查找新的记录主键值</returns>
        public static string GetWhereSql(string KeyList, string ValueList, string flg_Type)
        {
            // An empty key list gives an always-true condition, so the result can still follow
            // WHERE.
            if (KeyList.Trim() == "")
            {
                return " 1=1 ";
            }
            string[] KeyArray, ValueArray, tp_KeyArray, tp_KeyType;

            string flg = "";
            string indstrsql = "";
            if (flg_Type != "")
            {
                flg = flg_Type;
            }
            else
            {
                // With no operator given, every key is compared with ">=".
                flg = ">=";
            }

            KeyArray = KeyList.Split(',');
            ValueArray = ValueList.Split(',');
            tp_KeyArray = new string[KeyArray.GetLength(0)];
            tp_KeyType = new string[KeyArray.GetLength(0)];
            for (int i = 0; i < KeyArray.GetLength(0); i++)
            {
                string item = KeyArray[i];
                // A key written as "NAME(T)" has its last three characters removed to get the
                // column name, and the character before ')' is kept as the type. Plain keys count
                // as type "C".
                if (item.Length >= 3 && item.IndexOf('(') >= 0)
                {
                    tp_KeyArray[i] = item.Substring(0, item.Length - 3);
                    tp_KeyType[i] = item.Substring(item.Length - 2, 1);
                }
                else
                {
                    tp_KeyArray[i] = item;
                    tp_KeyType[i] = "C";
                }
            }

            // Stops at the shorter list, so extra keys or extra values are ignored.
            for (int i = 0; i < KeyArray.GetLength(0) && i < ValueArray.GetLength(0); i++)
            {
                if (i == 0)
                {
                    // Types C and D are quoted and escaped; any other type is inserted without
                    // quotes. Example: keys "CODE,QTY(N)", values "A01,5", empty operator gives "
                    // CODE>='A01'  and QTY>=5 ".
                    if (TypeExtend.ToUpperEx(tp_KeyType[i]) == "C" || TypeExtend.ToUpperEx(tp_KeyType[i]) == "D")
                    {
                        indstrsql = " " + tp_KeyArray[i] + flg + "'" + EscapeSqlLiteral(ValueArray[i]) + "' ";
                    }
                    else
                    {
                        indstrsql = " " + tp_KeyArray[i] + flg + ValueArray[i] + " ";
                    }
                }
                else
                {
                    if (TypeExtend.ToUpperEx(tp_KeyType[i]) == "C" || TypeExtend.ToUpperEx(tp_KeyType[i]) == "D")
                    {
                        indstrsql = indstrsql + " and " + tp_KeyArray[i] + flg + "'" + EscapeSqlLiteral(ValueArray[i]) + "' ";
                    }
                    else
                    {
                        indstrsql = indstrsql + " and " + tp_KeyArray[i] + flg + ValueArray[i] + " ";
                    }
                }
            }
            return indstrsql;
        }

        /// <summary>
        /// Makes a value usable inside single quotes: O'Brien becomes O''Brien. On MySQL
        /// backslashes are doubled first, because MySQL treats a backslash as an escape character
        /// inside string literals by default.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            string escaped = value;
            if (TORBELORContext.Backend == Backend.MySql)
            {
                // Must run before the quote doubling, or the quotes added there would be affected.
                escaped = escaped.Replace("\\", "\\\\");
            }
            return escaped.Replace("'", "''");
        }

        #region Json Convert
        /// <summary>
        /// Wraps JSON in a JSONP call: "{...}" becomes "callback({...})".
        /// </summary>
        public static string ToJsonp(this string Json, string CallbackName = "callback")
        {
            return String.Format("{0}({1})", CallbackName, Json);
        }

        public static string ToJson(this DataTable dt)
        {
            return JsonConvert.SerializeObject(dt, new DataTableConverter());
        }
        public static string ToJson(this DataSet dt)
        {
            return JsonConvert.SerializeObject(dt, new DataSetConverter());
        }
        /// <summary>
        /// Parses JSON produced by the DataSet ToJson above back into a DataSet.
        /// </summary>
        public static DataSet ToDataSet(this string str)
        {
            return JsonConvert.DeserializeObject<DataSet>(str, new DataSetConverter());
        }
        #endregion

        #region ShowMessageBox
        /// <summary>
        /// Every message box here takes its title from getMsg, so the title follows the current
        /// language setting.
        /// </summary>
        public static MessageBoxResult ShowErrMessage(string ErrMessage)
        {
            var msgLang = TORBELORContext.LanguageType;
            return MessageBox.Show(ErrMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult ShowErrMessage(Exception ex, Window owner)
        {
            var ErrMessage = ex.Message;
            // Shows the inner exception's message when there is one, but only one level deep.
            if (ex.InnerException != null)
            {
                ErrMessage = ex.InnerException.Message;
            }
            var msgLang = TORBELORContext.LanguageType;
            // With an owner the box is modal to that window; without one it has no owner window.
            if (owner != null)
            {
                return MessageBox.Show(owner, ErrMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return MessageBox.Show(ErrMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult ShowErrMessage(Exception ex)
        {
            var ErrMessage = ex.Message;
            if (ex.InnerException != null)
            {
                ErrMessage = ex.InnerException.Message;
            }
            var msgLang = TORBELORContext.LanguageType;

            return MessageBox.Show(ErrMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static MessageBoxResult ShowWarningMessage(string WarningMessage,Window owner)
        {
            var msgLang = TORBELORContext.LanguageType;
            if (owner != null)
            {
                return MessageBox.Show(owner,WarningMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return MessageBox.Show(WarningMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public static MessageBoxResult ShowWarningMessage(string WarningMessage)
        {
            // Passing null takes the ownerless branch of the overload above.
            return ShowWarningMessage(WarningMessage, null);
        }

        public static MessageBoxResult ShowInformationMessage(string InformationMessage)
        {
            var msgLang = TORBELORContext.LanguageType;
            return MessageBox.Show(InformationMessage, getMsg(), MessageBoxButton.OK, MessageBoxImage.Information);
        }
        
        public static MessageBoxResult ShowYNMessage(string YNMessage)
        {
            var msgLang = TORBELORContext.LanguageType;
            // Callers compare the result with MessageBoxResult.Yes or No.
            return MessageBox.Show(YNMessage, getMsg(), MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult ShowYNMessage(string YNMessage, MessageBoxResult defaultButton)
        {
            var msgLang = TORBELORContext.LanguageType;
            // defaultButton chooses the preselected answer, for example No for destructive
            // actions.
            return MessageBox.Show(YNMessage, getMsg(), MessageBoxButton.YesNo, MessageBoxImage.Question, defaultButton);
        }

        public static string getMsg()
        {
            // Only English gets an English title; every other language gets the Chinese title.
            if (TORBELORContext.LanguageType == Language_type.English)
            {
                return "Notification of system";
            }
            return "系统提示";
        }
        #endregion

        #region OPENFORM

        #region open normal form

        /// <summary>
        /// 显示任意网页
        /// </summary>
        /// <param name="url"></param>
        public static void ShowWebUrl(string url)
        {
            string ErrorMessage = string.Empty;
            try
            {
                // Process.Start hands the URL to the shell, so it opens with whatever program is
                // registered for that kind of link.
                System.Diagnostics.Process.Start(url);
            }
            catch (Win32Exception win32Exception)
            {
                // A Win32Exception with this particular error code is reported; a Win32Exception
                // with any other code is swallowed and the method returns normally.
                if (win32Exception.ErrorCode == -2147467259)
                {
                    ErrorMessage = win32Exception.Message;
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            if (!ErrorMessage.IsNullOrEmpty())
            {
                // Errors are rethrown as a plain Exception carrying only the message; the original
                // exception type is lost.
                throw new Exception(ErrorMessage);
            }
        }
        #endregion open normal form

        #endregion OPENFORM

        #region Json Serializes

        /// <summary>
        /// 将指定的对象序列化成 JSON 数据
        /// </summary>
        /// <param name="obj">要序列化的对象</param>
        /// <returns>序列化后的JSON数据</returns>
        public static string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
        /// <summary>
        /// 将 JSON 数据反序列化成相应的对象
        /// </summary>
        /// <typeparam name="T">要转换的类型</typeparam>
        /// <param name="value">JSON 字符串</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string value)
        {
            // Throws JsonException on malformed input; it does not return null for bad text.
            return JsonConvert.DeserializeObject<T>(value);
        }

        #endregion Json Serializes

        #region X64,X86系统

        public static string ProgramFilesx86
        {
            get
            {
                string PFFilesx86 = "";
                // True for a 64-bit process, or for a 32-bit process on 64-bit Windows, where
                // PROCESSOR_ARCHITEW6432 is set.
                if (8 == System.IntPtr.Size
                || (!String.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432"))))
                {
                    return System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                }
                // Otherwise the 32-bit folder variable is tried first, and ProgramFiles is used
                // when it is absent, as on 32-bit Windows.
                PFFilesx86 = System.Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                if (string.IsNullOrEmpty(PFFilesx86))
                {
                    return System.Environment.GetEnvironmentVariable("ProgramFiles");
                }
                return PFFilesx86;
            }
        }
        #endregion X64,X86系统

        #region 赋值，清除权限

        /// <summary>
        /// Sets one permission bit in a fresh 128-byte copy and returns the copy, so the caller
        /// must use the return value. Bit numbers 0 to 7 map to byte 0; higher bit numbers map to
        /// byte (BitCount / 8) * 2. Example: bit 19 gives index 2 and bit 3, so byte 4 gets OR
        /// 0x08.
        /// </summary>
        public static byte[] StdLongSet(byte[] ProMap, int BitCount)
        {
            int index;
            // ConvertByte pads shorter input with zeros and cuts longer input to 128 bytes, so
            // every bit helper works on the same length.
            ProMap = ConvertByte(ProMap);
            // A negative bit number leaves the map unchanged.
            if (BitCount < 0) { return ProMap; }
            index = BitCount / 8;
            BitCount = BitCount % 8;
            if (index == 0)
                ProMap[0] |= (byte)(1 << BitCount);
            else
                ProMap[index * 2] |= (byte)(1 << BitCount);
            return ProMap;
        }

        /// <summary>
        /// Clears a bit with the same byte mapping as StdLongSet. Bit numbers up to 511 fit; a
        /// higher number throws IndexOutOfRangeException because (BitCount / 8) * 2 passes byte
        /// 127.
        /// </summary>
        public static byte[] StdLongClear(byte[] ProMap, int BitCount)
        {
            int index;
            ProMap = ConvertByte(ProMap);
            if (BitCount < 0) { return ProMap; }
            index = BitCount / 8;
            BitCount = BitCount % 8;
            if (index == 0)
                ProMap[0] &= (byte)~(1 << BitCount);
            else
                ProMap[index * 2] &= (byte)~(1 << BitCount);
            return ProMap;
        }

        /// <summary>
        /// Merges two permission maps by OR on each byte. The result is 128 bytes long, because
        /// ConvertByte replaces the 32-byte array.
        /// </summary>
        public static byte[] AddLong(byte[] ProMap, byte[] ProMap1)
        {
            byte[] tp_byte, byte_line;
            byte[] rtn_value = new byte[32];
            tp_byte = ConvertByte(ProMap);
            byte_line = ConvertByte(ProMap1);
            rtn_value = ConvertByte(rtn_value);
            for (int i = 0; i < tp_byte.Length; i++)
            {
                rtn_value[i] = (byte)(tp_byte[i] | byte_line[i]);
            }
            return rtn_value;
        }

        /// <summary>
        /// Reads a bit with the same mapping as StdLongSet; negative bit numbers return false.
        /// </summary>
        public static bool StdLongCheck(byte[] ProMap, int BitCount)
        {
            int index;
            ProMap = ConvertByte(ProMap);
            if (BitCount < 0)
            {
                return false;
            }
            index = BitCount / 8;
            BitCount = BitCount % 8;
            if (index == 0)
            {
                if ((ProMap[0] & (1 << BitCount)) != 0) return true;
                else return false;
            }
            if ((ProMap[index * 2] & (1 << BitCount)) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The database value must be a byte[]; DBNull or any other type throws
        /// InvalidCastException. The bytes are copied into a new array of the same length.
        /// </summary>
        public static byte[] GetByteFormDataBase(object DataBaseValue)
        {
            byte[] tp_byte = (byte[])DataBaseValue;
            byte[] rtn_byte = new byte[tp_byte.Length];
            for (int i = 0; i < rtn_byte.Length; i++)
            {
                rtn_byte[i] = tp_byte[i];
            }
            return rtn_byte;
        }

        /// <summary>
        /// Always returns a new 128-byte array and never changes the input.
        /// </summary>
        public static byte[] ConvertByte(byte[] bytes)
        {
            byte[] rtn_data = new byte[128];
            for (int i = 0; i < rtn_data.Length && i < bytes.Length; i++)
            {
                rtn_data[i] = bytes[i];
            }
            return rtn_data;
        }

        #endregion 赋值，清除权限

        #region 发送邮件

        /// <summary>
        /// Shortest overload: plain-text body, Encoding.Default, no CC and no BCC. All overloads
        /// lead to the full one below.
        /// </summary>
        public static void SendMailByPlainFormat(string toAddr, string content, string subject, string attach, string MailForm, string UserID, string PassWord, string ServerName, int Port)
        {
            SendMailByPlainFormat(toAddr, content, subject, attach, MailForm, UserID, PassWord, ServerName, Port, false, Encoding.Default, "");
        }

        public static void SendMailByPlainFormat(string toAddr, string content, string subject,
            string attach, string MailForm, string UserID, string PassWord, string ServerName, int Port, bool IsBodyHtml, Encoding BodyEncoding)
        {
            SendMailByPlainFormat(toAddr, content, subject, attach, MailForm, UserID, PassWord, ServerName, Port, IsBodyHtml, BodyEncoding, "", "");
        }

        public static void SendMailByPlainFormat(string toAddr, string content, string subject,
            string attach, string MailForm, string UserID, string PassWord, string ServerName, int Port, bool IsBodyHtml, Encoding BodyEncoding, string ccAddr)
        {
            SendMailByPlainFormat(toAddr, content, subject, attach, MailForm, UserID, PassWord, ServerName, Port, IsBodyHtml, BodyEncoding, ccAddr, "");
        }

        public static void SendMailByPlainFormat(string toAddr, string content, string subject, 
            string attach, string MailForm, string UserID, string PassWord, string ServerName, int Port, bool IsBodyHtml, Encoding BodyEncoding, string ccAddr, string bccAddr)
        {
            string[] toname = toAddr.Split(';');
            string[] ccname = ccAddr.Split(';');
            string[] bccname = bccAddr.Split(';');
            string[] attachname;
            attachname = attach.Split(';');
            MailMessage mailmsg = new MailMessage();
            mailmsg.IsBodyHtml = false;
            mailmsg.Subject = subject;
            mailmsg.From = new MailAddress(MailForm);

            for (int i = 0; i < toname.Length; i++)
            {
                if (toname[i].CompareTo("") != 0)
                {
                    mailmsg.To.Add(toname[i]);
                }
            }
            for (int i = 0; i < ccname.Length; i++)
            {
                if (ccname[i].CompareTo("") != 0)
                {
                    mailmsg.CC.Add(ccname[i]);
                }
            }
            for (int i = 0; i < bccname.Length; i++)
            {
                if (bccname[i].CompareTo("") != 0)
                {
                    mailmsg.Bcc.Add(bccname[i]);
                }
            }
            for (int i = 0; i < attachname.Length; i++)
            {
                string FileName = attachname[i];
                // Attachment paths that do not exist are skipped silently and do not cause an
                // error.
                if (FileName != "" && System.IO.File.Exists(FileName))
                {
                    mailmsg.Attachments.Add(new Attachment(FileName));
                }
            }

            mailmsg.Priority = MailPriority.Normal;

            mailmsg.Body = content;
            // Replaces the false value set earlier, so the caller's IsBodyHtml decides the body
            // format.
            mailmsg.IsBodyHtml = IsBodyHtml;
            mailmsg.BodyEncoding = BodyEncoding;
            SmtpClient smtpClient = new SmtpClient();
            smtpClient.Host = ServerName;
            smtpClient.Port = Port;
            // Always logs in with the given user ID and password; there is no anonymous path.
            smtpClient.Credentials = new NetworkCredential(UserID, PassWord);
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Send(mailmsg);
            if (mailmsg.Attachments.Count > 0)
            {
                // Disposing the attachments releases their open file handles once the mail has
                // been sent.
                foreach (Attachment attached in mailmsg.Attachments)
                {
                    attached.Dispose();
                }
            }
        }

        #endregion  发送邮件

        #region DataTable,DataRow 数据复制操作

        /// <summary>
        /// DataTable方法，将当前行数据复制到其他DataTable中,按照其他DataTable的顺序复制,
        /// </summary>
        public static void CopyTo(this DataRow SourceRow, DataRow TargetRow)
        {
            // Only columns of the target table that also exist in the source are copied, in the
            // target's column order.
            string ColName = "";
            for (int index = 0; index < TargetRow.Table.Columns.Count; index++)
            {
                ColName = TargetRow.Table.Columns[index].ColumnName;
                if (SourceRow.Table.Columns.Contains(ColName))
                {
                    // These six columns are never copied. The names are compared in lower case, so
                    // "C_USER" is also skipped.
                    if (ColName.ToLower() != "c_ymd" && ColName.ToLower() != "c_user" && ColName.ToLower() != "c_time" &&
                        ColName.ToLower() != "m_ymd" && ColName.ToLower() != "m_user" && ColName.ToLower() != "m_time")
                    {
                        TargetRow[ColName] = SourceRow[ColName];
                    }
                }
            }
        }

        /// <summary>
        /// DataTable方法，将其他行的数据复制到当前DataRow中,按照当前的DataTable顺序复制
        /// </summary>
        public static void CopyFrom(this DataRow TargetRow, DataRow SourceRow)
        {
            // Same copy as CopyTo, called on the target row instead of the source row.
            string ColName = "";
            for (int index = 0; index < TargetRow.Table.Columns.Count; index++)
            {
                ColName = TargetRow.Table.Columns[index].ColumnName;
                if (SourceRow.Table.Columns.Contains(ColName))
                {
                    if (ColName.ToLower() != "c_ymd" && ColName.ToLower() != "c_user" && ColName.ToLower() != "c_time" &&
                        ColName.ToLower() != "m_ymd" && ColName.ToLower() != "m_user" && ColName.ToLower() != "m_time")
                    {
                        TargetRow[ColName] = SourceRow[ColName];
                    }
                }
            }
        }

        /// <summary>
        /// CopyTo方法，将当前对象的属性赋值给其他对象属性
        /// </summary>
        public static void CopyToEx(this object source, Object target)  //从对象拷贝，反射，非DataTable类型
        {
            // Shallow reflection copy by property name: references are shared, not cloned, and a
            // source value of the wrong type throws from SetValue.
            Type targettype = target.GetType();
            Type sourcetype = source.GetType();

            foreach (PropertyInfo propertyInfo in targettype.GetProperties())
            {
                switch (propertyInfo.Name)
                {
                    case "Errors":
                        continue;
                    case "Error":
                        continue;
                    case "HasChanges":
                        continue;
                    case "OpenWin":
                        continue;
                    case "MainGrid":
                        continue;
                    case "ViewModel":
                        continue;
                    case "NoData":
                        continue;
                    // Skipping Item also excludes indexers, which would need index arguments to
                    // read or write.
                    case "Item":
                        continue;
                    case "IsLoadData":
                        continue;
                }
                PropertyInfo sourceProperty = sourcetype.GetProperty(propertyInfo.Name);
                if (sourceProperty != null)
                {
                    // A target property without a setter, or a source property without a getter,
                    // is left unchanged.
                    if (propertyInfo.CanWrite && sourceProperty.CanRead)
                    {
                        var sourcevalue = sourceProperty.GetValue(source, null);
                        propertyInfo.SetValue(target, sourcevalue, null);
                    }
                }
            }
        }
        #endregion DataTable,DataRow 数据复制操作

        #region 默认值转换
        public static DateTime? DefaultValueToDateTime(string DefaultValue)
        {
            try
            {
                // An empty default gives null, so the value stays unset instead of becoming a
                // date.
                if (DefaultValue.ToStringEx() != "")
                {
                    // The keywords are matched after ToUpperEx, so "DateTime.Now" and
                    // "datetime.now()" both give the current time, and the TODAY forms give
                    // midnight of the current day.
                    switch (TypeExtend.ToUpperEx(DefaultValue.ToStringEx()))
                    {
                        case "DATETIME.NOW()":
                            return DateTime.Now;
                        case "DATETIME.NOW":
                            return DateTime.Now;
                        case "DATETIME.TODAY":
                            return DateTime.Today;
                        case "DATETIME.TODAY()":
                            return DateTime.Today;
                        default:
                            // Any other text is parsed with the current culture; text that is not
                            // a date falls to the catch and gives null.
                            return Convert.ToDateTime(DefaultValue);
                    }
                }
                else
                {
                    DateTime? a = null;
                    return a;
                }
            }
            catch
            {
                DateTime? a = null;
                return a;
            }
            finally { }
        }

        public static bool DefaultValueToBoolean(string DefaultValue)
        {
            try
            {
                // Only "Y", "TRUE" or "1" give true after ToUpperEx; every other value, including
                // empty, gives false.
                string tdstr = TypeExtend.ToUpperEx(DefaultValue.ToStringEx());
                if (tdstr == "Y" || tdstr == "TRUE" || tdstr == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally { }
        }

        #endregion 默认值转换

        #region 图片处理函数
        // GetHbitmap hands over a GDI bitmap that only DeleteObject frees.
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// 读取图片文件
        /// </summary>
        /// <param name="image"></param>
        /// <param name="fileName"></param>
        public static void SetSource(System.Windows.Controls.Image image, string fileName)
        {
            int imageWidth, imageHeight;
            // Image.FromFile keeps the file open until Dispose, so the disposes below release the
            // file for other uses.
            System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(fileName);
            // The bitmap is resized to the control's size as it is now laid out; aspect ratio is
            // not kept.
            InitializeImageSize(sourceImage, image, out imageWidth, out imageHeight);

            Bitmap bitmap = new Bitmap(sourceImage, imageWidth, imageHeight);
            IntPtr hBitmap = bitmap.GetHbitmap();
            // Turns the GDI bitmap into a WPF BitmapSource through an HBITMAP handle. Deleting the
            // handle right after the copy keeps GDI handles from piling up.
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            // Freezing makes the source read-only, so it can be used from other threads.
            bitmapSource.Freeze();

            var writeableBitmap = new WriteableBitmap(bitmapSource);
            sourceImage.Dispose();
            bitmap.Dispose();
            image.Source = writeableBitmap;
        }
        /// <summary>
        /// 读取图片文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>返回图片锁的控件</returns>
        public static ImageSource GetImageSource(string fileName)
        {
            int imageWidth, imageHeight;
            // Keeps the picture's original size; otherwise the same conversion as SetSource.
            System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(fileName);
            imageWidth = sourceImage.Width;
            imageHeight = sourceImage.Height;

            Bitmap bitmap = new Bitmap(sourceImage, imageWidth, imageHeight);
            IntPtr hBitmap = bitmap.GetHbitmap();
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(hBitmap);
            bitmapSource.Freeze();

            var writeableBitmap = new WriteableBitmap(bitmapSource);
            sourceImage.Dispose();
            bitmap.Dispose();
            return writeableBitmap;
        }

        /// <summary>
        /// 获得图片的宽，高
        /// </summary>
        /// <param name="sourceImage"></param>
        /// <param name="image"></param>
        /// <param name="imageWidth"></param>
        /// <param name="imageHeight"></param>
        private static void InitializeImageSize(System.Drawing.Image sourceImage, System.Windows.Controls.Image image,
                                                 out int imageWidth, out int imageHeight)
        {
            int sourceWidth = sourceImage.Width;
            int sourceHeigth = sourceImage.Height;

            // ActualHeight and ActualWidth are 0 before the control has been laid out; in that
            // case the file's own size is used. Example: a laid-out 200×150 control and an 800×600
            // file give 200×150.
            if (image.ActualHeight > 0)
            {
                imageHeight = System.Convert.ToInt32(image.ActualHeight);
            }
            else
            {
                imageHeight = sourceHeigth;
            }

            if (image.ActualWidth > 0)
            {
                imageWidth = System.Convert.ToInt32(image.ActualWidth);
            }
            else
            {
                imageWidth = sourceWidth;
            }
        }
        #endregion 图片处理函数


        #region -获得一周第一天和最后一天的日期
        /// <summary>
        /// -获得一周第一天星期天的日期
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekFirstDaySun(DateTime datetime)
        {
            // DayOfWeek counts Sunday as 0, so going back that many days reaches Sunday: a
            // Wednesday (3) goes back 3 days.
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            int daydiff = -1 * weeknow;
            // Formatting the date as text and parsing it back removes the time of day, leaving
            // midnight.
            return Convert.ToDateTime(datetime.AddDays(daydiff).ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// -获得一周第一天星期一的日期
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekFirstDayMon(DateTime datetime)
        {
            //星期一为第一天  
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);

            //因为是以星期一为第一天，所以要判断weeknow等于0时，要向前推6天。  
            weeknow = (weeknow == 0 ? (7 - 1) : (weeknow - 1));
            // Monday gives 0 and Sunday gives -6, so a Sunday maps to the Monday six days earlier.
            int daydiff = (-1) * weeknow;
            // The date goes through ToStringEx("YMD") and back through Convert.ToDateTime, which
            // makes this result depend on that format.
            return Convert.ToDateTime(datetime.AddDays(daydiff).ToStringEx("YMD"));
        }

        /// <summary>
        /// -获得一周最后一天星期六的日期
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekLastDaySat(DateTime datetime)
        {
            // The gap is 6 - DayOfWeek: Saturday (6) gives 0, Wednesday (3) gives 3.
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            //因为是以星期六为最后一天，所以要判断weeknow等于0时，要向后推6天。
            int daydiff = (7 - weeknow) - 1;
            return Convert.ToDateTime(datetime.AddDays(daydiff).ToStringEx("YMD"));
        }

        /// <summary>
        /// -获得一周最后一天星期日的日期
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static DateTime GetWeekLastDaySun(DateTime datetime)
        {
            //星期一为第一天  
            int weeknow = Convert.ToInt32(datetime.DayOfWeek);
            //因为是以星期日为最后一天，所以weeknow等于0时当作7，即当天。
            weeknow = weeknow == 0 ? 7 : weeknow;
            // Sunday counts as 7 and gives 0; Monday (1) gives 6, moving forward to the coming
            // Sunday.
            int daydiff = 7 - weeknow;
            return Convert.ToDateTime(datetime.AddDays(daydiff).ToStringEx("YMD"));
        }
        #endregion -获得一周第一天和最后一天的日期

        #region -数据库不同的取制顶第几行的语句
        /// <summary>
        /// Wraps a query as derived table "a", adds the filter and sort, and limits rows in the way
        /// each backend supports. A MaxRow of 0 or less means no limit.
        /// </summary>
        public static string GetLastSQL(Backend DBType, string SQL, int MaxRow, string FilterExpression = "", string SortExpression = "")
        {
            string result = "";
            if (MaxRow > 0)
            {
                switch (DBType)
                {
                    case Backend.MsSql:
                    default:
                        // SQL Server and any unlisted backend use TOP on the outer select.
                        result = String.Format(" select top {0} * from \r\n ({1}) as a ", MaxRow, SQL);
                        result += string.IsNullOrEmpty(FilterExpression) ? "" : " where " + FilterExpression;
                        result += string.IsNullOrEmpty(SortExpression) ? "" : " order by  " + SortExpression;
                        break;
                    case Backend.MySql:
                        result = String.Format(" select * from \r\n ({0}) as a ", SQL);
                        result += string.IsNullOrEmpty(FilterExpression) ? "" : " where " + FilterExpression;
                        result += string.IsNullOrEmpty(SortExpression) ? "" : " order by  " + SortExpression;
                        // MySQL adds "limit 0, n" at the end, after the ORDER BY.
                        result = String.Format("{0} {1} ", result, " limit 0, " + MaxRow.ToString());
                        break;
                    case Backend.Oracle:
                        result = String.Format(" select * from \r\n ({0}) a ", SQL);
                        result += string.IsNullOrEmpty(FilterExpression) ? "" : " where ( " + FilterExpression + " )";
                        result += string.IsNullOrEmpty(SortExpression) ? "" : " order by  " + SortExpression;
                        // Oracle sorts inside and wraps once more, so ROWNUM is applied after the
                        // ORDER BY; filtering with ROWNUM at the same level would take rows before
                        // sorting.
                        result = String.Format(" select * from ({0}) b where ROWNUM<={1} ", result, MaxRow);
                        break;
                }
            }
            else
            {
                result = String.Format(" select * from \r\n ({0}) a ", SQL);
                result += string.IsNullOrEmpty(FilterExpression) ? "" : " where " + FilterExpression;
                result += string.IsNullOrEmpty(SortExpression) ? "" : " order by " + SortExpression;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// C#金额转化金额数据--人民币
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public static string NumTrans(decimal Number)
        {
            // Writes an amount in Chinese capital numerals. Example: 105.5 gives "壹佰零伍元伍角" and 100
            // gives "壹佰元整".
            string result = "";
            string unit = "";
            string digit = "";
            int i = 0;

            // Unit for each place counted from the right: place 0 is 元, 4 is 万, 8 is 亿. Values
            // with more integer digits than this string has units throw.
            string NumUnit = "元拾佰仟万拾佰仟亿拾佰仟万拾佰仟亿";
            string NumDigit = "零壹贰叁肆伍陆柒捌玖";
            string DecimalUnit = "角分";
            // Rounded to 2 decimals with halves away from zero. The "#" format drops trailing
            // zeros, so 100.50 splits into "100" and "5", and 100.00 into "100" only.
            string[] NumType = Math.Round(Number, 2, MidpointRounding.AwayFromZero).ToString("0.#####################").Split('.');
            for (int n = NumType[0].Length - 1; n >= 0; n--)
            {
                i = Convert.ToInt32(NumType[0].ToString().Substring(NumType[0].Length - n - 1, 1));
                // A zero digit gets a unit only at the 元, 万 and 亿 places, so those markers stay in
                // the text even when their digit is 0.
                if (i != 0)
                    unit = NumUnit.Substring(n, 1);
                else if (n == 0 || n == 4 || n == 8 || n == 12 || n == 16)
                    unit = NumUnit.Substring(n, 1);
                else
                    unit = "";

                if (n != 0)
                    digit = NumDigit.Substring(i, 1);
                else
                    digit = NumDigit.Substring(i, 1);
                result = result + digit + unit;

                digit = "";
                unit = "";
            }

            // Collapses runs of zeros: 100 first builds "壹佰零零元", which becomes "壹佰零元".
            do
            {
                result = result.Replace("零零", "零");
            }
            while (result.IndexOf("零零") > 0);

            if (result.LastIndexOf("零") == result.Length - 1)
            {
                result = result.Substring(0, result.Length - 1);
            }
            // Removes zeros in front of the big units and the "亿万" pair: "壹佰零元" becomes "壹佰元".
            result = result.Replace("零亿", "亿").Replace("零万", "万").Replace("亿万", "亿").Replace("零元", "元");
            if (result == "元")
            {
                // A zero integer part with a fraction leaves nothing before the fraction (0.5
                // gives "伍角"); exactly zero gives "零元" and then "整".
                result = NumType.Length == 2 ? "" : "零元";
            }

            if (NumType.Length == 2)
            {
                if (NumType[1].Length > 0 && NumType[1].ToString() != "00")
                {
                    for (int n = 0; n < NumType[1].Length; n++)
                    {
                        // Each fraction digit gets 角 or 分 by position. A zero 角 adds "零" only
                        // after an integer part: 1.05 gives "壹元零伍分", 0.05 gives "伍分".
                        i = Convert.ToInt32(NumType[1].ToString().Substring(n, 1));
                        if (i != 0)
                        {
                            unit = DecimalUnit.Substring(n, 1);
                            digit = NumDigit.Substring(i, 1);
                            result = result + digit + unit;
                        }
                        else if (result.Length > 0)
                        {
                            result = result + "零";
                        }
                    }
                }
                else
                {
                    result = result + "整";
                }
            }
            else
            {
                // A whole amount ends with 整, meaning no 角 or 分.
                result = result + "整";
            }

            return result;
        }
    }

    /// <summary>
    /// 报表模板实体类
    /// </summary>
    public class ReportTemplate
    {
        /// <summary>
        /// Sets IsPDF to false, which is also the default value of a bool.
        /// </summary>
        public ReportTemplate()
        {
            IsPDF = false;
        }
        /// <summary>
        /// 单据类型
        /// </summary>
        public string FType { get; set; }
        /// <summary>
        /// 主键
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 序号
        /// </summary>
        public Int32 FEntryID { get; set; }
        /// <summary>
        /// 编码
        /// </summary>
        public string FNumber { get; set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string FName { get; set; }
        /// <summary>
        /// 是否默认
        /// </summary>
        public bool FIsDefault { get; set; }

        public string FStrWhere { get; set; }
        /// <summary>
        /// 模板
        /// </summary>
        public byte[] Template { get; set; }
        /// <summary>
        /// 是否转成PDF
        /// </summary>
        public bool IsPDF { get; set; }

        /// <summary>
        /// Item controls that show objects through ToString display the template name.
        /// </summary>
        public override string ToString()
        {
            return this.FName;
        }
    }
    
    /// <summary>
    /// 安全策略
    /// </summary>
    public class SecurityStrategy
    {
        /// <summary>
        /// 是否启用登录信息安全设置
        /// </summary>
        public bool FENABLED { get; set; }

        /// <summary>
        /// 口令最小长度
        /// </summary>
        public int FPLENGHT { get; set; }

        /// <summary>
        /// 口令重复时间
        /// </summary>
        public int FPREPETITIONTIME { get; set; }

        /// <summary>
        /// 修改口令周期
        /// </summary>
        public int FCPDAYS { get; set; }

        /// <summary>
        /// 自动退出时间
        /// </summary>
        public int FLOGOUTMINUTES { get; set; }

        /// <summary>
        /// 用户最后修改口令日期
        /// </summary>
        public DateTime USERCHANGEPWDAY { get; set; }

        /// <summary>
        /// 登录失败锁定帐户(从0开始)
        /// </summary>
        public bool FENABLEADMIN { get; set; }

        /// <summary>
        /// 口令提醒(从0开始)
        /// </summary>
        public int FREMINDERDAYS { get; set; }

        /// <summary>
        /// 登录错误次数限制
        /// </summary>
        public int FERRORLIMIT { get; set; }

        /// <summary>
        /// 自动解锁时间
        /// </summary>
        public int FAUTOUNLOCKMINS { get; set; }

        /// <summary>
        /// 口令中必须含有
        /// </summary>
        public string FPCOMBINATION { get; set; } = string.Empty;

        /// <summary>
        /// 口令列表
        /// </summary>
        public List<string> PASSWORDLIST { get; set; } = new List<string>();
    }
}
