/*
 * Stand-in for the COM proxy server's classes. The server is a separate program in production; here it runs in
 * the portal's process. The business raises its form events on the portal's UI thread, as COM marshalling would.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace UFIDA.U8.Portal.Proxy.UFPortalProxy
{
    public class BusinessProxyClass : BusinessProxy
    {
        /// <summary>The subsystem of the last SubSysLogin that came with a logon state; null when none did.</summary>
        public string SubSysID { get; private set; }

        public Business GetNewBusiness()
        {
            return new BusinessClass(this);
        }

        public ToolbarSubject GetNewToolbarSubject()
        {
            return new ToolbarSubjectClass();
        }

        /// <summary>The logged-in session is the login information of a signed-in user token; else none.</summary>
        public object LoginEx(string userToken, string sReserved, object loginInfo, object subLoginInfo)
        {
            return string.IsNullOrEmpty(userToken) ? null : loginInfo;
        }

        public bool SubSysLogin(string subSysID, string sUser, string sPassword, object logonState, object subLogonState)
        {
            SubSysID = string.IsNullOrEmpty(subSysID) || logonState == null ? null : subSysID;
            return SubSysID != null;
        }

        /// <summary>Asks the form with that window handle to close; cancel is set when the form refused.</summary>
        public void CloseForm(int hwnd, ref short cancel, ref short fromModify)
        {
            Form form = Control.FromHandle(new IntPtr(hwnd)) as Form;
            if (form == null)
                return;
            form.Close();
            cancel = (short)(form.IsDisposed ? 0 : 1);
        }
    }

    public class BusinessClass : Business
    {
        public BusinessClass(BusinessProxyClass proxy)
        {
            Proxy = proxy;
        }

        public BusinessProxyClass Proxy { get; }
        public int PortalHwnd { get; set; }
        public object RunArgs { get; set; }

        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();
        private Form _form;

        /// <summary>The toolbar subject that the portal handed in for the form being set up.</summary>
        public ToolbarSubject ToolbarSubject { get; private set; }

        public event __Business_CreateFormEnvEventEventHandler CreateFormEnvEvent;
        public event __Business_RegisterFormEventEventHandler RegisterFormEvent;
        public event __Business_ShowInEditorEventEventHandler ShowInEditorEvent;
        public event __Business_AttachFormEventEventHandler AttachFormEvent;

        /// <summary>Runs a call from a module on the portal's UI thread (the window PortalHwnd).</summary>
        public void OnPortalThread(MethodInvoker call)
        {
            Control portal = Control.FromHandle(new IntPtr(PortalHwnd));
            if (portal != null && portal.InvokeRequired)
                portal.Invoke(call);
            else
                call();
        }

        /// <summary>The run object whose ProgId or full class name is the key, made for this business; none for
        /// an unknown key.</summary>
        public ILoginable GetLoginObject(string sKey)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(sKey)).FirstOrDefault(t => t != null)
                ?? GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Any(a => ((ProgIdAttribute)a).Value == sKey));
            if (type == null || !typeof(ILoginable).IsAssignableFrom(type))
                return null;
            return (ILoginable)Activator.CreateInstance(type, this);
        }

        public bool SettoolbarSubject(ref ToolbarSubject ts)
        {
            ToolbarSubject = ts;
            return true;
        }

        public VBFormDescriptor CreateFormEnv(string sKey, ref object formObj)
        {
            Form form = _form = (Form)formObj;
            VBFormDescriptor vfd = new VBFormDescriptor { Title = form.Text, Handle = form.Handle.ToInt32(), Name = form.Name };
            CreateFormEnvEvent?.Invoke(sKey, ref vfd);
            return vfd;
        }

        public VBFormDescriptor RegisterForm(ref string sKey, ref object formObj, ref VBFormDescriptor vfd)
        {
            RegisterFormEvent?.Invoke(sKey, ref vfd);
            return vfd;
        }

        public object ShowInEditor(ref string sKey, ref string sEditorID)
        {
            ShowInEditorEvent?.Invoke(sKey, sEditorID);
            return null;
        }

        public object RegisterObject(string keyID, ref object obj)
        {
            _objects[keyID] = obj;
            return obj;
        }

        public object GetRegisterObject(string keyID)
        {
            return _objects.TryGetValue(keyID, out object obj) ? obj : null;
        }

        /// <summary>Calls the public method of that name, with no arguments, on the object kept under the key.</summary>
        public object run(string oKeyID, string sFncName)
        {
            object obj = GetRegisterObject(oKeyID);
            return obj.GetType().InvokeMember(sFncName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod, null, obj, null);
        }

        public object run2(string oKeyID, string sFncName) => run(oKeyID, sFncName);
        public object GetRunObject(string sKey) => GetLoginObject(sKey);
        public ToolbarSubject GetToolbarSubject() => ToolbarSubject;

        public object CallFunction(ref object oLoginable, string cMenuId, string cMenuName, string cAuthId, string cCmdLine)
        {
            return ((ILoginable)oLoginable).CallFunction(cMenuId, cMenuName, cAuthId, cCmdLine);
        }

        /// <summary>Shows the form last made through CreateFormEnv, owned by the window lpHwnd.</summary>
        public object Show(int lpHwnd)
        {
            _form.Show(Control.FromHandle(new IntPtr(lpHwnd)));
            return _form;
        }

        public void ShowModelessMdi(int lpHwnd) => Show(lpHwnd);
        public void ShowModaless() => _form.Show();
        public void ShowModal() => _form.ShowDialog();

        // Nothing tells what FireCommandEvent and runEx do, and VBBusinessWrap answers GetVBclsLogin, CloseForm,
        // SetFormActive and CreatePortalToolbarTag itself: these stay unsupported.
        public object GetVBclsLogin() => throw new NotSupportedException();
        public object CloseForm(string sKey, object obj) => throw new NotSupportedException();
        public object SetFormActive(string sKey, object obj) => throw new NotSupportedException();
        public string CreatePortalToolbarTag(ref string Image, ref string actionSet, ref string toolbarType) => throw new NotSupportedException();
        public int FireCommandEvent(int Handle) => throw new NotSupportedException();
        public object runEx(ref RunSupport runObj) => throw new NotSupportedException();
    }

    /// <summary>A toolbar button; a change of one of its values raises PropertyChanged.</summary>
    public class ButtonInfoClass : ButtonInfo
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event __ButtonInfo_PropertyChangedEventHandler PropertyChanged;

        public string Image { get => Get(""); set => Set(value); }
        public short Index { get => Get((short)0); set => Set(value); }
        public int MsgDispatcherHandle { get => Get(0); set => Set(value); }
        public string Key { get => Get(""); set => Set(value); }
        public bool Visible { get => Get(true); set => Set(value); }
        public string ID { get => Get(""); set => Set(value); }
        public string Tag { get => Get(""); set => Set(value); }
        public string Caption { get => Get(""); set => Set(value); }
        public string Tooltip { get => Get(""); set => Set(value); }
        public bool Enabled { get => Get(true); set => Set(value); }
        public ToolButtonSyle Style { get => Get(ToolButtonSyle.Default); set => Set(value); }

        private T Get<T>(T empty, [CallerMemberName] string name = null)
        {
            return _values.TryGetValue(name, out object value) ? (T)value : empty;
        }

        private void Set(object value, [CallerMemberName] string name = null)
        {
            _values[name] = value;
            PropertyChanged?.Invoke(name);
        }
    }

    /// <summary>A list of buttons, indexed from 1.</summary>
    public class ButtonInfos
    {
        private readonly ButtonInfo[] _buttons;

        public ButtonInfos(params ButtonInfo[] buttons)
        {
            _buttons = buttons;
        }

        public int Count => _buttons.Length;

        public ButtonInfo get_ButtonInfos(short index)
        {
            return _buttons[index - 1];
        }
    }

    /// <summary>A form's toolbar: an added button raises ButtonsChangeEx (Add), a change of an added button
    /// raises ButtonChangeEx (Modify).</summary>
    public class ToolbarSubjectClass : ToolbarSubject
    {
        private readonly List<ButtonInfo> _buttons = new List<ButtonInfo>();
        private readonly List<_Observer> _observers = new List<_Observer>();

        public event __ToolbarSubject_ButtonChangeExEventHandler ButtonChangeEx;
        public event __ToolbarSubject_ButtonsChangeExEventHandler ButtonsChangeEx;
        public event __ToolbarSubject_ButtonClickEventHandler ButtonClick;

        public int ButtonCount => _buttons.Count;

        public void attach(ref _Observer ober)
        {
            _observers.Add(ober);
        }

        public void dettach(ref _Observer ober)
        {
            _observers.Remove(ober);
        }

        public int notify()
        {
            foreach (_Observer observer in _observers.ToArray())
                observer.update();
            return _observers.Count;
        }

        public object debugResult(ref string sFlag, ref bool bDeal)
        {
            bDeal = sFlag.ToLower() == "buttoncount";
            return bDeal ? (object)_buttons.Count : null;
        }

        public int addButton(ref ButtonInfo btnInfo)
        {
            ButtonInfo button = btnInfo;
            _buttons.Add(button);
            button.PropertyChanged += name => ButtonChangeEx?.Invoke(VBButtonChangeType.vbButtonChangeTypeModify, button);
            ButtonsChangeEx?.Invoke(VBButtonChangeType.vbButtonChangeTypeAdd, new ButtonInfos(button));
            return _buttons.Count;
        }

        public ButtonInfo get_Buttons(ref int index)
        {
            return index >= 1 && index <= _buttons.Count ? _buttons[index - 1] : null;
        }
    }

    /// <summary>An observer of a toolbar subject that keeps its own buttons by key.</summary>
    public class ToolbarObserverClass : ToolbarObserver
    {
        private readonly Guid _guid = Guid.NewGuid();
        private readonly Hashtable _buttons = new Hashtable();
        private readonly Hashtable _values = new Hashtable();

        public event __ToolbarObserver_ButtonClickEventHandler ButtonClick;

        public string toGuid()
        {
            return _guid.ToString();
        }

        public object debugResult(ref string sFlag)
        {
            return sFlag.ToLower() == "buttoncount" ? (object)_buttons.Count : null;
        }

        public void Initialize(ref _Subject s)
        {
            _Observer observer = this;
            s.attach(ref observer);
        }

        /// <summary>The observer keeps no copy of the subject's state, so a notification has nothing to refresh.</summary>
        public void update()
        {
        }

        public void change(ref string sKey, ref object vVal)
        {
            _values[sKey] = vVal;
        }

        public int RaiseButtonClickEvent(ref ButtonInfo btnInfo)
        {
            ButtonClick?.Invoke(ref btnInfo);
            return 0;
        }

        public int addButton(ref ButtonInfo btnInfo)
        {
            _buttons[btnInfo.Key] = btnInfo;
            return _buttons.Count;
        }

        public int removeButton(ref ButtonInfo btnInfo)
        {
            _buttons.Remove(btnInfo.Key);
            return _buttons.Count;
        }

        public int changeButton(ref string btnKey, ref ButtonInfo btnInfo)
        {
            _buttons.Remove(btnKey);
            return addButton(ref btnInfo);
        }
    }

    /// <summary>Shows a form in a portal editor: the portal answers the event with the editor's window, and the
    /// form is docked in it.</summary>
    public class WindowManagerClass : WindowManager
    {
        public event __WindowManager_ShowFormInEditorEventEventHandler ShowFormInEditorEvent;

        public int ShowFormInEditor(string editorID, ref object objForm)
        {
            int editorHandle = 0;
            ShowFormInEditorEvent?.Invoke(editorID, ref editorHandle);
            if (editorHandle != 0)
                Common.Core.OS.SetParent(((Form)objForm).Handle, new IntPtr(editorHandle));
            return editorHandle;
        }
    }
}
