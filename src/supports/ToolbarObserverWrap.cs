/*
 * Wraps a COM toolbar observer so .NET code can use it through the _Observer interface, forwarding
 * button add, remove, change and click calls to the wrapped object. Each constructor stores or
 * creates the wrapped observer and then calls initEvent; the third also initializes the observer
 * with a subject first.
 */
using System;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public partial class ToolbarObserverWrap:_Observer
    {
        /// <summary>
        /// The wrapped COM observer; every forwarded call goes to it.
        /// </summary>
        private ToolbarObserver _Toolbarobserver;

        #region _Observer 成员
        public ToolbarObserverWrap()
        {
            _Toolbarobserver = new UFIDA.U8.Portal.Proxy.UFPortalProxy.ToolbarObserverClass();
            initEvent();
        }

        public ToolbarObserverWrap(ref ToolbarObserver observer)
        {
            _Toolbarobserver = observer;
            initEvent();
        }

        public ToolbarObserverWrap(ref ToolbarObserver observer, ref _Subject s)
        {

            _Toolbarobserver = observer;
            _Toolbarobserver.Initialize(ref s);
            initEvent();
        }

        public string toGuid()
        {
            return _Toolbarobserver.toGuid();
        }

        public object debugResult(ref System.String sFlag)
        {
            return _Toolbarobserver.debugResult(ref sFlag);

        }


        public void Initialize(ref _Subject s)
        {
            try
            {
                _Toolbarobserver.Initialize(ref s);
            }
            catch (Exception)
            {
            	
            }
        }


        public void update()
        {
       
        }

        /// <summary>
        /// Key and value are passed by reference, so changes the wrapped observer makes to them are
        /// visible to the caller.
        /// </summary>
        public void change(ref string sKey, ref object vVal)
        {
            _Toolbarobserver.change(ref sKey, ref vVal);
        }

        #endregion

        #region _ToolbarObserver 成员

        public event __ToolbarObserver_ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// A click that the wrapped observer raises while no ButtonClick subscriber is attached is
        /// dropped.
        /// </summary>
        private void _Toolbarobserver_ButtonClick(ref ButtonInfo btnInfo)
        {
            if (ButtonClick != null)
            {
                ButtonClick(ref btnInfo);
            }
        }

        public int RaiseButtonClickEvent(ref ButtonInfo btnInfo)
        {
            return _Toolbarobserver.RaiseButtonClickEvent(ref btnInfo);
        }

        public int addButton(ref ButtonInfo btnInfo)
        {
            return _Toolbarobserver.addButton(ref btnInfo);
        }

        public int removeButton(ref ButtonInfo btnInfo)
        {
            return _Toolbarobserver.removeButton(ref btnInfo);
        }

        public int changeButton(ref string btnKey, ref ButtonInfo btnInfo)
        {
            return _Toolbarobserver.changeButton(ref btnKey, ref btnInfo);
        }

        /// <summary>
        /// Always reports the Any change type, whatever change took place.
        /// </summary>
        public VBButtonChangeType GetButtonChangeType()
        {
            return VBButtonChangeType.vbButtonChangeTypeAny;
        }

        #endregion


    }
}
