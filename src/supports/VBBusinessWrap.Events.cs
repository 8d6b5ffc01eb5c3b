/*
 * Forwards the inner business's four form events to this wrapper's handlers, and exposes the inner
 * business's portal window handle and run arguments through the _Business interface.
 */
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public partial class VBBusinessWrap
    {
        /// <summary>
        /// 订阅内部业务对象的窗体事件
        /// </summary>
        private void initEvents()
        {
            _business.CreateFormEnvEvent += new __Business_CreateFormEnvEventEventHandler(_business_CreateFormEnvEvent);
            _business.RegisterFormEvent += new __Business_RegisterFormEventEventHandler(_business_RegisterFormEvent);
            _business.ShowInEditorEvent += new __Business_ShowInEditorEventEventHandler(_business_ShowInEditorEvent);
            _business.AttachFormEvent += new __Business_AttachFormEventEventHandler(_business_AttachFormEvent);
        }

        /// <summary>
        /// hwnd is taken by ref but only read; the value is written straight to the inner business.
        /// </summary>
        public void set_PortalHwnd(ref int hwnd)
        {
            _business.PortalHwnd = hwnd;
        }

        /// <summary>
        /// Explicit implementation: it is reachable only through a _Business reference, and both
        /// get and set go straight to the inner business, with no copy kept here.
        /// </summary>
        int _Business.PortalHwnd
        {
            get { return _business.PortalHwnd; }
            set { _business.PortalHwnd = value; }
        }

        /// <summary>
        /// Read-only through the interface; each read asks the inner business again.
        /// </summary>
        object _Business.RunArgs
        {
            get { return _business.RunArgs; }
        }
    }
}
