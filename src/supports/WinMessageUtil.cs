/*
 * Passes a string to another window through a synchronous WM_COPYDATA message and reads such a
 * string back out of a received Message. The sender tags each string with a caller-chosen ID so
 * the receiver can tell messages apart.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace UFIDA.U8.Portal.Proxy.supports
{
    /// <summary>
    /// 进程间通讯类
    /// </summary>
    public class WinMessageUtil
    {

        /// <summary>
        /// Standard Win32 message ID for WM_COPYDATA.
        /// </summary>
        public const int WM_COPYDATA = 0X4A;

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(int hWnd, int Msg, int wParam, ref CopyDataStruct lParam);

        [DllImport("User32.dll", EntryPoint = "PostMessage")]
        private static extern int PostMessage(int hWnd, int Msg, int wParam, ref CopyDataStruct lParam);

        /// <summary>
        /// A null string returns at once, and a zero handle sends nothing. Otherwise the call
        /// blocks until the target window has processed the message.
        /// </summary>
        public static void SendMessage(int dstHandle, int msgID, string strMsg)
        {
            if (strMsg == null)
                return;

            if (dstHandle != 0)
            {
                CopyDataStruct cds;
                // The caller's message ID travels in dwData.
                cds.dwData = (System.IntPtr)msgID;
                cds.lpData = strMsg;
                // Byte count in the system default code page plus one for the terminating null;
                // for example, "abc" gives 3 + 1 = 4.
                cds.cbData = System.Text.Encoding.Default.GetBytes(strMsg).Length + 1;
                SendMessage(dstHandle, WM_COPYDATA, 0, ref cds);
            }
        }

        public static string ReceiveMessage(ref Message m)
        {
            // Reads the CopyDataStruct out of LParam and returns its string. It is meaningful only
            // while a WM_COPYDATA message is being handled, because Windows keeps the sender's
            // data valid only for the length of the call.
            return ((CopyDataStruct)m.GetLParam(typeof(CopyDataStruct))).lpData;
        }

    }
}
