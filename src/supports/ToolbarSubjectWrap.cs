/*
 * Exposes a portal toolbar subject to COM through the _Subject interface and relays toolbar events
 * back as .NET events. Attach, detach, notify, debug and add calls are forwarded to the wrapped
 * subject, while its button change events are mapped from VB change types to portal change types
 * before being raised again. A click is raised again and then all observers are notified; clicks
 * coming from COM are delivered as a window message to the button's dispatcher window.
 */
using System;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

using System.Windows.Forms;
using UFIDA.U8.Portal.Toolbar;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public partial class ToolbarSubjectWrap: _Subject
    {
        /// <summary>
        /// Set once by the constructor; every forwarded call goes to it.
        /// </summary>
        private ToolbarSubject _tlbSubject;
        public ToolbarSubjectWrap(ToolbarSubject subject)
        {
            _tlbSubject = subject;
            initevents();
        }

        #region _Subject members 
        public ToolbarSubject ToolbarSubject
        {
            get
            {
                return _tlbSubject;
            }
        }
        public object debugResult(ref System.String sFlag,ref System.Boolean bDeal)
        {
            return _tlbSubject.debugResult(ref sFlag,ref bDeal);
        }

        public void attach(ref _Observer ober)
        {
            _tlbSubject.attach(ref ober);
        }

        public int notify()
        {
            return _tlbSubject.notify();

        }

        public void dettach(ref _Observer ober)
        {
            _tlbSubject.dettach(ref ober);

        }

        /// <summary>
        /// Reads the count from the wrapped subject's ButtonCount property.
        /// </summary>
        public int get_ButtonCount()
        {
            return _tlbSubject.ButtonCount;
        }

        public Object get_State()
        {
            return null;

        }

        public void AddListener(ref Listener listener)
        {

        }

        #endregion

        #region _ToolbarSubject Members

        public event ButtonChangeEx ButtonChangeEx;
        public event ButtonsChange ButtonsChange;
        public event __ToolbarSubject_ButtonClickEventHandler ButtonClick;

        /// <summary>
        /// Maps each VB change type to the portal type of the same name, and any value outside the
        /// four known cases becomes Any. Nothing is mapped or raised when no handler is subscribed.
        /// </summary>
        private void ToolbarSubjectWrap_ButtonChangeEx(VBButtonChangeType changeType, ButtonInfo btnInfo)
        {
            if (ButtonChangeEx != null)
            {
                ButtonChangeType portalChangeType = ButtonChangeType.Any;
                switch (changeType)
                {
                    case VBButtonChangeType.vbButtonChangeTypeAny:
                        portalChangeType = ButtonChangeType.Any;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeAdd:
                        portalChangeType = ButtonChangeType.Add;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeModify:
                        portalChangeType = ButtonChangeType.Modify;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeRemove:
                        portalChangeType = ButtonChangeType.Remove;
                        break;
                    default:
                        portalChangeType = ButtonChangeType.Any;
                        break;

                }
                ButtonChangeEx(portalChangeType, btnInfo);
            }

        }

        /// <summary>
        /// Observers are notified only after every click handler has returned, and also when no
        /// handler is subscribed.
        /// </summary>
        private void ToolbarSubjectWrap_ButtonClick(ButtonInfo btnInfo)
        {
            if (ButtonClick != null)
            {
                ButtonClick(btnInfo);
            }
            notify();

        }

        /// <summary>
        /// Uses the same mapping as the single-button handler; the COM button list is wrapped in a
        /// ButtonInfoCollection before ButtonsChange is raised.
        /// </summary>
        private void ToolbarSubjectWrap_ButtonsChangeEx(VBButtonChangeType changeType, ButtonInfos btnInfos)
        {
            if (ButtonsChange != null)
            {
                ButtonChangeType portalChangeType = ButtonChangeType.Any;
                switch (changeType)
                {
                    case VBButtonChangeType.vbButtonChangeTypeAny:
                        portalChangeType = ButtonChangeType.Any;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeAdd:
                        portalChangeType = ButtonChangeType.Add;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeModify:
                        portalChangeType = ButtonChangeType.Modify;
                        break;
                    case VBButtonChangeType.vbButtonChangeTypeRemove:
                        portalChangeType = ButtonChangeType.Remove;
                        break;
                    default:
                        portalChangeType = ButtonChangeType.Any;
                        break;

                }
                ButtonsChange(portalChangeType, new ButtonInfoCollection(btnInfos));
            }

        }

        /// <summary>
        /// Sends message 100 with the button key to the button's MsgDispatcherHandle window instead
        /// of calling the wrapped subject, and always returns 0.
        /// </summary>
        public int RaiseButtonClickEvent(ref ButtonInfo btnInfo)
        {
            WinMessageUtil.SendMessage(btnInfo.MsgDispatcherHandle, 100, btnInfo.Key);
            return 0;
        }

        public int addButton(ref ButtonInfo btnInfo)
        {
            return _tlbSubject.addButton(ref btnInfo);
 
        }



        public void Initialize(ref _Subject s)
        {

        }

        public int removeButton(ref ButtonInfo btnInfo)
        {
            return 0;
        }

        public void set_Buttons(ref int index, ref ButtonInfo btnInfo)
        {
            
        }

        public ButtonInfo get_Buttons(ref int index)
        {
            return _tlbSubject.get_Buttons(ref index);
        }



        #endregion



    }
}
