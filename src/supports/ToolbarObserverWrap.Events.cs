/*
 * Connects the wrapped toolbar observer's button click to this wrapper's handler, so that clicks
 * reach the wrapper.
 */
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public partial class ToolbarObserverWrap
    {
        /// <summary>
        /// 订阅被包装的观察者的按钮点击事件
        /// </summary>
        private void initEvent()
        {
            _Toolbarobserver.ButtonClick += new __ToolbarObserver_ButtonClickEventHandler(_Toolbarobserver_ButtonClick);
        }
    }
}
