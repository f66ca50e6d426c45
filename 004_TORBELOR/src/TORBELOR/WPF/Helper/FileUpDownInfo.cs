/*
 * Carries the details of one file transfer: source and target locations, a content chunk with its
 * offset and first and last flags, the transfer kind, server credentials, and an error result.
 * DownloadErr is an event-args object that reports whether a transfer failed or was cancelled,
 * together with the message and the paths involved.
 */
using System.IO;
using System;

namespace TORBELOR.WPF.Helper
{
    /// <summary>
    /// 上传下载类定义
    /// </summary>
    public class FileUpDownInfo
    {
        /// <summary>
        /// Defaults to the WebService transfer kind with Credentials on and all path parts empty,
        /// so the full-path getters combine empty strings instead of failing on null.
        /// </summary>
        public FileUpDownInfo()
        {
            UpType = UpOrDownType.WebService;
            Credentials = true;
            TargetFileName = "";
            TargetFilePath = "";
            SourceFilePath = "";
            SourceFileName = "";
        }
        public string TargetFileName { get; set; }
        public string TargetFilePath { get; set; }

        public string SourceFilePath { get; set; }
        public string SourceFileName { get; set; }

        /// <summary>
        /// The getter joins folder and file name, and the setter splits a full path back into them;
        /// e.g. "C:\data\a.txt" sets SourceFilePath "C:\data" and SourceFileName "a.txt". A null,
        /// empty or whitespace value is ignored and leaves both parts unchanged.
        /// </summary>
        public string SourceFullPath
        {

            get
            {
                return Path.Combine(SourceFilePath, SourceFileName);
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SourceFilePath = Path.GetDirectoryName(value);
                    SourceFileName = Path.GetFileName(value);

                }
            }
        }

        /// <summary>
        /// Same split-and-join rule as SourceFullPath, applied to the target folder and name.
        /// </summary>
        public string TargetFullPath
        {
            get
            {
                return Path.Combine(TargetFilePath, TargetFileName);
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    TargetFilePath = Path.GetDirectoryName(value);
                    TargetFileName = Path.GetFileName(value);
                }
            }
        }


        public bool IsFirst { get; set; }

        public bool IsLast { get; set; }

        public byte[] FileContent { get; set; }

        public long Offset { get; set; }

        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool HasErr { get; set; }

        /// <summary>
        /// 错误内容
        /// </summary>
        public string Err { get; set; }

        /// <summary>
        /// 传输类型
        /// </summary>
        public UpOrDownType UpType { get; set; }

        /// <summary>
        /// ftp服务器IP
        /// </summary>
        public string ServerIP { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 具备证书
        /// </summary>
        public bool Credentials { get; set; }
    }

    /// <summary>
    /// 下载错误类
    /// </summary>
    public class DownloadErr : EventArgs
    {
        /// <summary>
        /// Starts as a successful, uncancelled result with an empty message; the two paths stay
        /// null until set.
        /// </summary>
        public DownloadErr()
        {
            HasErr= false;
            Err = "";
            IsCancel = false;
        }
        /// <summary>
        /// 是否有错误
        /// </summary>
        public bool HasErr { get; set; }
        /// <summary>
        /// 错误内容
        /// </summary>
        public string Err { get; set; }
        /// <summary>
        /// 是否取消
        /// </summary>
        public bool IsCancel { get; set; }
        /// <summary>
        /// 上传文件路径
        /// </summary>
        public string UpFilePath { get; set; }
        /// <summary>
        /// 源文件路径
        /// </summary>
        public string SourceFilePath { get; set; }
    }
}
