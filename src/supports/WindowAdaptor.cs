/*
 * Win32 helpers that take a window and embed it into another window or resize it to fill one, plus
 * small wrappers for sending copy-data strings and for querying window state. All native calls go
 * through the OS class.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using UFIDA.U8.Portal.Common;
using UFIDA.U8.Portal.Common.Core;

namespace UFIDA.U8.Portal.Proxy.supports
{
	public class WindowAdaptor
	{
		/// <summary>
		/// Indexes and style bits used with the SetWindowLong and SetWindowPos calls below.
		/// </summary>
		private const int GWL_STYLE = (-16); //'Sets a new window style.
		private const int GWL_EXSTYLE = (-20);
		private const long WS_CHILD = 0x40000000;
		private const long WS_VISIBLE = 0x10000000;
		private const long WS_CLIPSIBLINGS = 0x04000000;
		private const long WS_CLIPCHILDREN = 0x02000000;
		private const long WS_EX_CLIENTEDGE = 0x00000200;
		private const long WS_EX_APPWINDOW = 0x00040000;
		private const long WS_EX_NOPARENTNOTIFY = 0x00000004;
		private const uint WM_CHANGEUISTATE = 0x0127;
		private const uint WM_COPYDATA = 0x004A;
		private const uint SWP_NOZORDER = 0x0004; // '{ Retains the current Z order (ignores the hWndInsertAfter parameter).}
		private const uint SWP_NOACTIVATE = 0x0010;
		/// <summary>
		/// SWP_ASYNCWINDOWPOS lets SetWindowPos post the request when another thread owns the
		/// window, so the caller does not wait.
		/// </summary>
		private const uint SWP_ASYNCWINDOWPOS = 0x4000;

		/// <summary>
		/// LoWord overlays bytes 0–1 and HiWord bytes 2–3 of LongValue, so writing both halves
		/// composes a 32-bit value on little-endian Windows.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct DWord
		{
			[FieldOffset(0)]
			public Int32 LongValue;
			[FieldOffset(0)]
			public Int16 LoWord;
			[FieldOffset(2)]
			public Int16 HiWord;
		}

		/// <summary>
		/// Shared static scratch space that makeLong overwrites on each call.
		/// </summary>
		public static WindowAdaptor.DWord _dword;

		//逻辑上低位和高位转成为长整型
		private static int makeLong(Int16 lowVal, Int16 highVal)
		{
			// For example, makeLong(2, 2) gives 2 + 2 × 65536 = 131074, which is 0x00020002.
			_dword.LoWord = lowVal;
			_dword.HiWord = highVal;
			return _dword.LongValue;
		}


		/// <summary>
		/// 把 子窗口 显示到父窗口中
		/// </summary>
		/// <param name="hChildHandle"></param>
		/// <param name="hParentHandle"></param>
		public static void ShowIn(int hChildHandle, int hParentHandle)
		{
			// Replaces the whole style rather than OR-ing, so earlier bits such as caption or
			// border are dropped.
			OS.SetWindowLongA(new IntPtr(hChildHandle), GWL_STYLE, WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN); //设置为可见的子窗口风格
			// The extended style is read first and OR-ed, so existing extended bits survive.
			long lOldStyle = OS.GetWindowLongA(new IntPtr(hChildHandle), GWL_EXSTYLE);
			//ms-help://MS.VSCC.2003/MS.MSDNQTR.2003FEB.2052/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/setwindowlongptr.htm
			OS.SetWindowLongA(new IntPtr(hChildHandle), GWL_EXSTYLE, lOldStyle | WS_EX_CLIENTEDGE | (WS_EX_APPWINDOW | WS_EX_NOPARENTNOTIFY));
			// The child style is set before reparenting.
			OS.SetParent(new IntPtr(hChildHandle), new IntPtr(hParentHandle));
			OS.SendMessageA(new IntPtr(hParentHandle), WM_CHANGEUISTATE,
				new IntPtr(makeLong(2, 2)), IntPtr.Zero);
			// The child is placed at 0,0 and sized to the parent's full window rectangle. For
			// example, left 100 and right 900 give a width of 800.
			OS.RECT rect = new OS.RECT(); //获取窗体rect
			OS.GetWindowRect(new IntPtr(hParentHandle), ref rect);
			OS.SetWindowPos(new IntPtr(hChildHandle), IntPtr.Zero, 0, 0, rect.right - rect.left, rect.bottom - rect.top,
										SWP_NOZORDER | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS);
		}

		/// <summary>
		/// 把 子窗口 显示到父窗口中
		/// </summary>
		/// <param name="hChildHandle"></param>
		/// <param name="hParentHandle"></param>
		public static void ShowIn(IntPtr hChildHandle, IntPtr hParentHandle)
		{
			// Same steps as the int overload; a change to one overload needs the same change in
			// the other.
			OS.SetWindowLongA(hChildHandle, GWL_STYLE, WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN); //设置为可见的子窗口风格
			long lOldStyle = OS.GetWindowLongA(hChildHandle, GWL_EXSTYLE);
			//ms-help://MS.VSCC.2003/MS.MSDNQTR.2003FEB.2052/winui/winui/windowsuserinterface/windowing/windows/windowreference/windowfunctions/setwindowlongptr.htm
			OS.SetWindowLongA(hChildHandle, GWL_EXSTYLE, lOldStyle | WS_EX_CLIENTEDGE | (WS_EX_APPWINDOW | WS_EX_NOPARENTNOTIFY));
			OS.SetParent(hChildHandle, hParentHandle);
			OS.SendMessageA(hParentHandle, WM_CHANGEUISTATE,
				new IntPtr(makeLong(2, 2)), IntPtr.Zero);
			OS.RECT rect = new OS.RECT(); //获取窗体rect
			OS.GetWindowRect(hParentHandle, ref rect);
			OS.SetWindowPos(hChildHandle, IntPtr.Zero, 0, 0, rect.right - rect.left, rect.bottom - rect.top,
										SWP_NOZORDER | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS);
		}

		public static void sendData(IntPtr hWnd, string sData)
		{
			OS.COPYDATASTRUCT cds;
			// dwData is fixed at 100 for every string sent this way.
			cds.dwData = new IntPtr(100);
			cds.lpData = sData;
			// Byte count in the default code page plus one for the null terminator. A null sData
			// throws from GetBytes.
			cds.cbData = System.Text.Encoding.Default.GetBytes(sData).Length + 1;
			OS.CopyDataSendMessage(hWnd, WM_COPYDATA, 0, ref cds);
		}

		public static void DockWindow(int clildHwnd, int parentHwnd)
		{
			DockWindow(new IntPtr(clildHwnd), new IntPtr(parentHwnd));
		}
		/// <summary>
		/// 将子窗口停靠到父窗口
		/// </summary>
		/// <param name="clildHwnd"></param>
		/// <param name="parentHwnd"></param>
		public static void DockWindow(IntPtr clildHwnd, IntPtr parentHwnd)
		{
			OS.RECT rect = new OS.RECT();
			OS.GetWindowRect(parentHwnd, ref rect);
			OS.SetWindowPos(clildHwnd, IntPtr.Zero, 0, 0, rect.right - rect.left, rect.bottom - rect.top,
									SWP_NOZORDER | SWP_NOACTIVATE | SWP_ASYNCWINDOWPOS);
		}

		public static void SetWindowTop(IntPtr hwnd)
		{
			// Windows that no longer exist are skipped silently.
			if (OS.IsWindow(hwnd))
				OS.SetForegroundWindow(hwnd);
		}

		public static IntPtr GetProp(IntPtr hwnd, string lpString)
		{
			// Returns IntPtr.Zero when the handle is not a window, so callers cannot tell that
			// case apart from a missing property.
			if (OS.IsWindow(hwnd))
				return new IntPtr(OS.GetProp(hwnd, lpString));
			else
				return IntPtr.Zero;
		}

		public static bool IsWindowVisible(IntPtr hwnd)
		{
			// Converts the native nonzero result into a bool.
			if (OS.IsWindowVisible(hwnd) != 0)
				return true;
			else
				return false;
		}
	}

}
