/*
 * Stand-in for the message delivery of Windows' user32: registers the callback of libUser32.so (User32.c) and
 * delivers a message to the window with that handle, through its WndProc on its own UI thread.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stubs
{
    public static class User32
    {
        private delegate int SendMessageCallback(int hwnd, int msg, int wParam, IntPtr lParam);

        private static readonly SendMessageCallback callback = (hwnd, msg, wParam, lParam) => Deliver(new IntPtr(hwnd), msg, new IntPtr(wParam), lParam);
        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

        [DllImport("User32.dll")]
        private static extern void RegisterSendMessage(SendMessageCallback f);

        /// <summary>Lets SendMessage of libUser32.so reach this program's windows.</summary>
        public static void Register()
        {
            RegisterSendMessage(callback);
        }

        public static int Deliver(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            Control control = Control.FromHandle(hwnd);
            if (control == null)
                return 0;
            object[] args = { Message.Create(hwnd, msg, wParam, lParam) };
            MethodInvoker call = () => wndProc.Invoke(control, args);
            if (control.InvokeRequired)
                control.Invoke(call);
            else
                call();
            return ((Message)args[0]).Result.ToInt32();
        }
    }
}
