/*
 * Wraps a WindowManager and forwards ShowFormInEditor to it, with debug logging. Any exception is
 * shown in a message box and turned into a return value of 0. The inner window manager's
 * ShowFormInEditor callback is relayed to _showInEditor subscribers.
 */
using System;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using System.Windows.Forms;

namespace UFIDA.U8.Portal.Proxy.supports
{
	public partial class WindowManagerWrap:WindowManager
	{
		private WindowManager _windowManager;
		/// <summary>
		/// Logger named "PortalLogger", shared with other code that asks for the same name.
		/// </summary>
		private log4net.ILog log = log4net.LogManager.GetLogger("PortalLogger");
		public WindowManagerWrap(WindowManager windowManager)
		{
			_windowManager = windowManager;
			initEvent();
		}

		public int ShowFormInEditor(string editorID, ref object objForm)
		{
			try
			{
                log.Debug("ShowFormInEditor 1.0");
                return _windowManager.ShowFormInEditor(editorID, ref objForm);
            }
			catch (Exception ex)
			{
                // The error is reported to the user rather than thrown, and 0 stands for failure.
                MessageBox.Show(ex.Message + ex.StackTrace);
                return 0;
            }
		}

		public event __WindowManager_ShowFormInEditorEventEventHandler ShowFormInEditorEvent;

		public event ShowInEditorEx _showInEditor;
		/// <summary>
		/// At least one handler must be attached to _showInEditor before this fires. Because
		/// editorHandle is passed by ref, a handle set by a subscriber flows back to the inner
		/// caller.
		/// </summary>
		private void _windowManager_ShowFormInEditorEvent(string editorID, ref int editorHandle)
		{
            log.Debug("_windowManager_ShowFormInEditorEvent 1.0");
            _showInEditor(editorID, ref editorHandle);
            log.Debug("_windowManager_ShowFormInEditorEvent 2.0");
		}
	}
}
