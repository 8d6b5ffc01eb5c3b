/*
 * Stand-in for the type library of the COM proxy server (UFPortalProxy): the interfaces, delegates and enums
 * that the portal library uses, in the interop style of interfaces beside ...Class classes (BusinessProxy.cs).
 */
using System;

namespace UFIDA.U8.Portal.Proxy.UFPortalProxy
{
    public enum VBButtonChangeType
    {
        vbButtonChangeTypeAny, vbButtonChangeTypeAdd, vbButtonChangeTypeModify, vbButtonChangeTypeRemove,
        vbUnknown, vbButtonAdded, vbButtonChanged, vbButtonDeleted
    }

    public enum ToolButtonSyle { Default, Separator }

    public enum VbCallTypeEx { }

    public interface Listener { }

    public interface RunSupport { }

    public interface IControlManager { }

    public class VBFormDescriptor
    {
        public string Title { get; set; }
        public int Handle { get; set; }
        public string Name { get; set; }
    }

    public interface ILoginable
    {
        bool Login();
        bool LogOff();
        object CallFunction(string cMenuId, string cMenuName, string cAuthId, string cCmdLine);
    }

    public delegate void __ButtonInfo_PropertyChangedEventHandler(string propertyName);

    public interface _ButtonInfo
    {
        string Image { get; }
        short Index { get; }
        int MsgDispatcherHandle { get; }
        string Key { get; }
        bool Visible { get; }
        string ID { get; }
        string Tag { get; }
        string Caption { get; }
        string Tooltip { get; }
        bool Enabled { get; }
        ToolButtonSyle Style { get; }
    }

    public interface ButtonInfo : _ButtonInfo
    {
        event __ButtonInfo_PropertyChangedEventHandler PropertyChanged;
    }

    public interface _Subject
    {
        void attach(ref _Observer ober);
        void dettach(ref _Observer ober);
        int notify();
    }

    public interface _Observer
    {
        string toGuid();
        object debugResult(ref string sFlag);
        void Initialize(ref _Subject s);
        void update();
    }

    public delegate void __ToolbarSubject_ButtonChangeExEventHandler(VBButtonChangeType changeType, ButtonInfo btnInfo);
    public delegate void __ToolbarSubject_ButtonsChangeExEventHandler(VBButtonChangeType changeType, ButtonInfos btnInfos);
    public delegate void __ToolbarSubject_ButtonClickEventHandler(ButtonInfo btnInfo);

    public interface _ToolbarSubject : _Subject
    {
        object debugResult(ref string sFlag, ref bool bDeal);
        int ButtonCount { get; }
        int addButton(ref ButtonInfo btnInfo);
        ButtonInfo get_Buttons(ref int index);
    }

    public interface ToolbarSubject : _ToolbarSubject
    {
        event __ToolbarSubject_ButtonChangeExEventHandler ButtonChangeEx;
        event __ToolbarSubject_ButtonsChangeExEventHandler ButtonsChangeEx;
        event __ToolbarSubject_ButtonClickEventHandler ButtonClick;
    }

    public delegate void __ToolbarObserver_ButtonClickEventHandler(ref ButtonInfo btnInfo);

    public interface ToolbarObserver : _Observer
    {
        void change(ref string sKey, ref object vVal);
        int RaiseButtonClickEvent(ref ButtonInfo btnInfo);
        int addButton(ref ButtonInfo btnInfo);
        int removeButton(ref ButtonInfo btnInfo);
        int changeButton(ref string btnKey, ref ButtonInfo btnInfo);
        event __ToolbarObserver_ButtonClickEventHandler ButtonClick;
    }

    public delegate void __WindowManager_ShowFormInEditorEventEventHandler(string editorID, ref int editorHandle);

    public interface WindowManager
    {
        int ShowFormInEditor(string editorID, ref object objForm);
        event __WindowManager_ShowFormInEditorEventEventHandler ShowFormInEditorEvent;
    }

    public delegate void __Business_CreateFormEnvEventEventHandler(string sKey, ref VBFormDescriptor vfd);
    public delegate void __Business_RegisterFormEventEventHandler(string sKey, ref VBFormDescriptor vfd);
    public delegate void __Business_AttachFormEventEventHandler(string sKey, ref VBFormDescriptor vfd);
    public delegate void __Business_ShowInEditorEventEventHandler(string sKey, string sEditorID);
    public delegate void __Business_AfterCallFunctionEventHandler();
    public delegate void __Business_BeforeCallFunctionEventHandler();
    public delegate void __Business_ShowInNewEditorEventHandler();
    public delegate void __Business_AfterShowEventHandler();
    public delegate void __Business_BeforeShowEventHandler();

    public interface _Business
    {
        VBFormDescriptor RegisterForm(ref string sKey, ref object formObj, ref VBFormDescriptor vfd);
        VBFormDescriptor CreateFormEnv(string sKey, ref object formObj);
        object GetVBclsLogin();
        object CloseForm(string sKey, object obj);
        object SetFormActive(string sKey, object obj);
        string CreatePortalToolbarTag(ref string Image, ref string actionSet, ref string toolbarType);
        ILoginable GetLoginObject(string sKey);
        bool SettoolbarSubject(ref ToolbarSubject ts);
        int PortalHwnd { get; set; }
        object RunArgs { get; }
        void ShowModelessMdi(int lpHwnd);
        object run2(string oKeyID, string sFncName);
        object RegisterObject(string keyID, ref object obj);
        ToolbarSubject GetToolbarSubject();
        object run(string oKeyID, string sFncName);
        void ShowModal();
        int FireCommandEvent(int Handle);
        void ShowModaless();
        object runEx(ref RunSupport runObj);
        object Show(int lpHwnd);
        object CallFunction(ref object oLoginable, string cMenuId, string cMenuName, string cAuthId, string cCmdLine);
        object GetRunObject(string sKey);
        object GetRegisterObject(string keyID);
    }

    public interface Business : _Business
    {
        event __Business_CreateFormEnvEventEventHandler CreateFormEnvEvent;
        event __Business_RegisterFormEventEventHandler RegisterFormEvent;
        event __Business_ShowInEditorEventEventHandler ShowInEditorEvent;
        event __Business_AttachFormEventEventHandler AttachFormEvent;
    }

    public interface BusinessProxy
    {
        Business GetNewBusiness();
        ToolbarSubject GetNewToolbarSubject();
        object LoginEx(string userToken, string sReserved, object loginInfo, object subLoginInfo);
        bool SubSysLogin(string subSysID, string sUser, string sPassword, object logonState, object subLogonState);
        void CloseForm(int hwnd, ref short cancel, ref short fromModify);
    }
}
