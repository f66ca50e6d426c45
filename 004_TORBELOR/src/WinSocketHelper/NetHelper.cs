using System.Data;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace WinSocketHelper
{
    public enum CommandType : byte
    {
        Start = 0,
        Working = 1,
        End = 2,
        StartAndEnd = 3
    }
    public delegate void ReceiveDataEventHandler(object sender, ReceiveDataEventArgs e);

    public enum SocketCommand : byte
    {
        /// <summary>
        /// 发送文件
        /// </summary>
        SendFile = 0,

        /// <summary>
        /// 发送消息
        /// </summary>
        SendMessage = 1,

        /// <summary>
        /// 获取文件列表
        /// </summary>
        GetFileList = 2,

        GetFileSize = 3,
        GetFileByteArray = 4,

        /// <summary>
        /// 退出而已
        /// </summary>
        LoginOut = 5,

        /// <summary>
        /// 发送工作中心标识
        /// </summary>
        SendWorkCenter = 6,

        /// <summary>
        /// 获取工作中心列表
        /// </summary>
        GetWorkCenter = 7,

        LoginIn = 8
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SocketMessage
    {
        /// <summary>
        /// 发送过来的命令
        /// </summary>
        public SocketCommand Command;

        /// <summary>
        /// 命令类型
        /// </summary>
        public CommandType CommandType;

        /// <summary>
        /// 数据长度
        /// </summary>
        public int Length;

        /// <summary>
        /// 接受的数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5000)]
        public byte[] Data;
    }
}
