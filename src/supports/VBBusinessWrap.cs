/*
 * Wraps an existing Business object so that callers get event notifications carrying wrapped form
 * descriptors. Most calls are forwarded to the inner business. Several _Business members instead
 * return null, an empty string or their argument without touching it. The inner RegisterForm,
 * CreateFormEnv and AttachForm callbacks each wrap the incoming VBFormDescriptor, stamp it with
 * the key and raise the matching "Ex" event with this wrapper as sender. The RegisterForm callback
 * also keeps Input pointing at a VBFormInput built from the most recent form.
 */
using System;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports.vb;
using System.Windows.Forms;

namespace UFIDA.U8.Portal.Proxy.supports
{
    /// <summary>
    /// 用于对 8.5 的 VBBusiness 进行 wrap，对后续的调用者提供通知式的调用
    /// </summary>
    public partial class VBBusinessWrap : Business
    {
        /// <summary>
        /// Inner business that every forwarding member calls; the constructor stores it without a
        /// null check, so forwarding calls fail if it is null.
        /// </summary>
        private Business _business;
        public VBBusinessWrap(Business business)
        {
            _business = business;
            // The Inputs table is created before initEvents runs.
            _inputs = new EditorInputTable();
            initEvents();
        }

        /// <summary>
        /// Stays null until the first RegisterForm callback creates a VBFormInput. If a caller
        /// assigns some other IEditorInput type here, the next RegisterForm callback fails at its
        /// cast to VBFormInput.
        /// </summary>
        public UFIDA.U8.Portal.Framework.MainFrames.IEditorInput Input { get => _input; set => _input = value; }
        public EditorInputTable Inputs => _inputs;

        private Framework.MainFrames.IEditorInput _input;
        private EditorInputTable _inputs;
        /// <summary>
        /// Always reports 0 converted to VbCallTypeEx, whatever the inner business would report.
        /// </summary>
        public UFIDA.U8.Portal.Proxy.UFPortalProxy.VbCallTypeEx get_runType()
        {
            return 0;
        }

        public ILoginable GetLoginObject(string sKey)
        {
            ILoginable result = null;
            // Keys ending in ".exe" (case-sensitive) become an ExeLoginable built from the key
            // alone, without asking the inner business. For example, "a.exe" takes this branch,
            // while "a.dll" or "A.EXE" goes to the inner business and its result is wrapped in
            // DllLoginable. A null key throws here.
            if (sKey.EndsWith(".exe"))
                result = new ExeLoginable(sKey);
            else
                result = new DllLoginable(_business.GetLoginObject(sKey));
            return result;
        }

        public void ShowModelessMdi(int lpHwnd)
        {
            _business.ShowModelessMdi(lpHwnd);
        }

        public object run2(string oKeyID, string sFncName)
        {
            return _business.run2(oKeyID, sFncName);
        }

        public object RegisterObject(string keyID, ref object obj)
        {
            return _business.RegisterObject(keyID, ref obj);
        }

        public ToolbarSubject GetToolbarSubject()
        {
            return _business.GetToolbarSubject();
        }

        public object run(string oKeyID, string sFncName)
        {
            return _business.run(oKeyID, sFncName);
        }

        public void ShowModal()
        {
            _business.ShowModal();
        }

        public int FireCommandEvent(int Handle)
        {
            return _business.FireCommandEvent(Handle);
        }

        public void ShowModaless()
        {
            _business.ShowModaless();
        }

        /// <summary>
        /// Exposes the inner RunArgs property through a method-style accessor.
        /// </summary>
        public object get_RunArgs()
        {
            return _business.RunArgs;
        }

        public object runEx(ref RunSupport runObj)
        {
            return _business.runEx(ref runObj);
        }

        public object Show(int lpHwnd)
        {
            return _business.Show(lpHwnd);
        }

        public object CallFunction(ref object oLoginable, string cMenuId, string cMenuName, string cAuthId, string cCmdLine)
        {
            return _business.CallFunction(ref oLoginable, cMenuId, cMenuName, cAuthId, cCmdLine);
        }

        public object GetRunObject(string sKey)
        {
            return _business.GetRunObject(sKey);
        }

        public object GetRegisterObject(string keyID)
        {
            return _business.GetRegisterObject(keyID);
        }

        public bool SettoolbarSubject(ref ToolbarSubject ts)
        {
            return _business.SettoolbarSubject(ref ts);
        }

        /// <summary>
        /// Explicit interface implementations such as this one are reachable only through a
        /// _Business reference.
        /// </summary>
        VBFormDescriptor UFPortalProxy._Business.RegisterForm(ref string sKey, ref object formObj, ref VBFormDescriptor vfd)
        {
            return _business.RegisterForm(ref sKey, ref formObj, ref vfd);
        }

        VBFormDescriptor UFPortalProxy._Business.CreateFormEnv(string sKey, ref object formObj)
        {
            return _business.CreateFormEnv(sKey, ref formObj);
        }

        public event __Business_AfterCallFunctionEventHandler AfterCallFunction;
        public event __Business_BeforeCallFunctionEventHandler BeforeCallFunction;
        public event __Business_ShowInEditorEventEventHandler ShowInEditorEvent;
        public event __Business_ShowInNewEditorEventHandler ShowInNewEditor;
        public event __Business_AfterShowEventHandler AfterShow;
        public event __Business_BeforeShowEventHandler BeforeShow;
        public event __Business_RegisterFormEventEventHandler RegisterFormEvent;
        public event __Business_CreateFormEnvEventEventHandler CreateFormEnvEvent;
        public event ShowInEditorEventHandler ShowInEditorEventEx;
        public event RegisterFormEventHandler RegisterFormEventEx;
        public event CreateFormEnvEventHandler CreateFormEnvEventEx;
        public event AttachFormEventHandler AttachFormEventEx;

        private void _business_ShowInEditorEvent(string sKey, string sEditorID)
        {
            // Subscribers receive this wrapper as sender and sEditorID by reference.
            if (ShowInEditorEventEx != null)
                ShowInEditorEventEx(this, sKey, ref sEditorID);
        }

        private void _business_RegisterFormEvent(string sKey, ref VBFormDescriptor vbfd)
        {
            try
            {
                // A new wrapper is built for every registration, even when the same descriptor
                // arrives again.
                VBFormDescriptorWrap vbfdw = new VBFormDescriptorWrap(vbfd);
                // The first registration creates the input. Later ones replace the descriptor
                // inside the same VBFormInput, so Input keeps one object across forms.
                if (_input == null)
                    _input = new VBFormInput(vbfdw);
                else
                    ((VBFormInput)_input).VBFormDescriptor = vbfdw;
                // The key is set after the wrapper is handed to the input; because both hold the
                // same object, the input sees the key too.
                vbfdw.Key = sKey;

                // A subscriber may replace vbfdw through ref, but the replacement reaches neither
                // the inner descriptor nor _input.
                if (RegisterFormEventEx != null)
                    RegisterFormEventEx(this, sKey, ref vbfdw);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void _business_CreateFormEnvEvent(string sKey, ref VBFormDescriptor vfd)
        {
            // Unlike registration, this callback leaves _input untouched and only notifies
            // CreateFormEnvEventEx subscribers.
            VBFormDescriptorWrap vbfdw = new VBFormDescriptorWrap(vfd);
            vbfdw.Key = sKey;
            if (CreateFormEnvEventEx != null)
                CreateFormEnvEventEx(this, sKey, ref vbfdw);
        }

        /*** _Business Members ***/
        public object ShowForm(object obj, string SubID, string sKey, bool modalable, bool DockToProtal)
        {
            // Returns the form object unchanged, without showing it or calling the inner business.
            return obj;
        }
        public object CloseForm(int frmHwnd)
        {
            return null;
        }
        object UFPortalProxy._Business.GetVBclsLogin()
        {
            return null;
        }
        public ToolbarObserver GetNewToolbarObserver()
        {
            return null;
        }
        public string CreatePortalToolbarTag(ref string Image, ref string actionSet, ref string toolbarType)
        {
            // The public version returns an empty string, while the explicit _Business version
            // returns null, so the result depends on the reference type used.
            return "";
        }
        public object ShowInEditor(ref string sKey, ref string sEditorID)
        {
            return null;
        }
        public object FormIsOpened(string sKey)
        {
            return null;
        }
        public object SetFormActive(string sKey)
        {
            return null;
        }
        object UFPortalProxy._Business.CloseForm(string sKey, object obj)
        {
            return null;
        }

        public int get_PortalHwnd()
        {
            // One of the few portal queries here that still forwards to the inner business.
            return _business.PortalHwnd;
        }

        object UFPortalProxy._Business.SetFormActive(string sKey, object obj)
        {
            return null;
        }

        public string ShowForm(object obj, string SubID, string sKey, ref bool modalable, ref bool DockToProtal, object vfd)
        {
            return null;
        }

        public event __Business_AttachFormEventEventHandler AttachFormEvent;

        private void _business_AttachFormEvent(string sKey, ref VBFormDescriptor vbfd)
        {
            // Handled like CreateFormEnv: wrap, stamp the key and raise AttachFormEventEx.
            VBFormDescriptorWrap vbfdw = new VBFormDescriptorWrap(vbfd);
            vbfdw.Key = sKey;
            if (AttachFormEventEx != null)
                AttachFormEventEx(this, sKey, ref vbfdw);
        }

        string UFPortalProxy._Business.CreatePortalToolbarTag(ref string Image, ref string actionSet, ref string toolbarType)
        {
            return null;
        }

        /// <summary>
        /// Always null; no active form is tracked here.
        /// </summary>
        public object GetActiveForm() { return null; }
    }
}
