/*
 * Connects the wrapped window manager's request to show a form in an editor to this wrapper's
 * handler.
 */
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports
{
	public partial class WindowManagerWrap
	{
		/// <summary>
		/// 订阅被包装的窗口管理器的显示事件
		/// </summary>
		private void initEvent()
		{
			_windowManager.ShowFormInEditorEvent += new __WindowManager_ShowFormInEditorEventEventHandler(_windowManager_ShowFormInEditorEvent);
		}
	}
}
