/*
 * Routes the wrapped toolbar subject's three button events (a change of one button, a change of
 * several, and a click) to the matching handlers of this wrapper.
 */
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public partial class ToolbarSubjectWrap
    {
        /// <summary>
        /// 订阅被包装的工具栏主题的按钮事件
        /// </summary>
        private void initevents()
        {
            _tlbSubject.ButtonChangeEx += new __ToolbarSubject_ButtonChangeExEventHandler(ToolbarSubjectWrap_ButtonChangeEx);
            _tlbSubject.ButtonsChangeEx += new __ToolbarSubject_ButtonsChangeExEventHandler(ToolbarSubjectWrap_ButtonsChangeEx);
            _tlbSubject.ButtonClick += new __ToolbarSubject_ButtonClickEventHandler(ToolbarSubjectWrap_ButtonClick);
        }
    }
}
