/*
 * Ties one portal task to a COM business object and moves that business's forms into portal editor
 * tabs. Construction creates and registers the business under the task key, gives it the portal
 * window handle, and subscribes to both the main frame's proxy-window events and the business's
 * form events. Form events arrive as create, register, then show: create builds a VBFormInput for
 * the form key, register attaches the window descriptor, and show opens an editor and reparents
 * the form window into it. Every handler overwrites or reads _curKey, so the latest event decides
 * which form later resize, close and show calls act on.
 */
using System;
using System.Collections.Generic;
using UFIDA.U8.Portal.Framework.MainFrames;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Drawing.Imaging;
using Crownwood.DotNetMagic.Controls;
using UFIDA.U8.Portal.Framework.Internals;
using UFIDA.U8.Portal.Framework;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using UFIDA.U8.Portal.Toolbar;

using log4net;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public   class Task
    {
        private string _key;
        /// <summary>
        /// Key of the run object looked up in TaskManager; it must be set through ExecuteObjectKey
        /// before Login or CallFunction first resolves _login.
        /// </summary>
        private string _objKey;
        private IEditorInput _input;
        private IntPtr _contrainerHandle = IntPtr.Zero;
        private CommandContainer _contrainer = null;
        private String _exeFunction;
        /// <summary>
        /// Resolved on first use by Login or CallFunction and kept afterwards; once set it is not
        /// looked up again for this task.
        /// </summary>
        private ILoginable _login;
        private IMainFrameAdvisor _advisor;
        /// <summary>
        /// Handle of the last form shown with the dialog editor; Form_Activated raises it to the
        /// top whenever the main frame activates while the form is visible.
        /// </summary>
        private IntPtr _modalFormHandle = IntPtr.Zero;  //modal
        private string _subSysID;
        /// <summary>
        /// Key of the form most recently created, registered, attached or shown; it starts as an
        /// empty key until the business raises its first form event.
        /// </summary>
        private string _curKey = "";
        /// <summary>
        /// Static, so the first Task to run init builds the controller from its own main frame's
        /// toolbars, and every later task reuses it.
        /// </summary>
        private static ToolbarManagerController _tmc=null;
        private VBBusinessWrap _business;
        /// <summary>
        /// The menu arguments are kept in fields because the ThreadStart delegate used by
        /// CallFunction takes no parameters; RunCallFunction reads them back on the worker thread.
        /// </summary>
        private string _sMenuId;
        private string _sMenuName;
        private string _sAuthId;
        private string _sCmdLine;
        log4net.ILog log = log4net.LogManager.GetLogger("PortalLogger");

        public Task(String key, IMainFrameAdvisor advisor)
        {
            _key = key;
            _advisor = advisor;
           
            init();
        }
        /// <summary>
        /// Only stores the handle; ShowInEditor replaces it with the container of each editor it
        /// opens.
        /// </summary>
        public void RegisterContrainerHandle(IntPtr handle)
        {
            _contrainerHandle = handle;
        }

        public void RegisterCommandContrainer(CommandContainer contrainer)
        {
            _contrainer = contrainer;
        }



        /// <summary>
        /// Creates a business only when none exists and files it under the task key in
        /// VBBusinessManager, which is how TaskManager.GetRunObject later finds it. Each call
        /// subscribes all handlers again, so a second call on the same task makes every handler run
        /// twice.
        /// </summary>
        public void init()
        {

            if (_business == null)
            {
                _business = VBBusinessManager.getNewBusiness();
                VBBusinessManager.addBusiness(_key, _business);
            }
            _advisor.MainFrame.Form.Activated += new EventHandler(Form_Activated);
            ((MainFrameForm)_advisor.MainFrame.Form).DockVBProxyWindow += new VBProxyEventHandler(Task_DockVBProxyWindow);
            ((MainFrameForm)_advisor.MainFrame.Form).CloseVBProxyWindow +=new VBProxyEventHandler(Task_CloseVBProxyWindow);
            ((MainFrameForm)_advisor.MainFrame.Form).ActiveVBProxyWindow+=new VBProxyEventHandler(Task_ActiveVBProxyWindow);

            // The portal handle is passed to the business as a 32-bit int; IntPtr.ToInt32 throws
            // OverflowException for a handle value that does not fit.
            int portalHwnd = _advisor.MainFrame.Form.Handle.ToInt32();
            _business.set_PortalHwnd(ref portalHwnd);

            // Built only by the first task, from that task's main frame and advisor.
            if (_tmc == null)
            {
                _tmc = new ToolbarManagerController(((MainFrameForm)_advisor.MainFrame.Form).ToolbarsManager, _advisor); 
            }


            _business.CreateFormEnvEventEx += new CreateFormEnvEventHandler(Task_CreateFormEnvEventEx);
            _business.RegisterFormEventEx += new RegisterFormEventHandler(Task_RegisterFormEventEx);
            _business.ShowInEditorEventEx += new ShowInEditorEventHandler(Task_ShowInEditorEventEx);
            _business.AttachFormEventEx += new AttachFormEventHandler(Task_AttachFormEventEx);
          
        }
        public String Key
        {
            get
            {
                return _key;
            }
        }

        public String ExecuteObjectKey
        {
            get
            {
                return _objKey;
            }
            set
            {
                _objKey = value;
            }
        }


        /// <summary>
        /// The getter casts to VBFormInput, so reading it throws InvalidCastException if an input
        /// of another type was stored.
        /// </summary>
        public VBFormInput Input
        {
            get
            {
                return (VBFormInput)_input;
            }
            set
            {
                _input = value;
            }
        }

        public CommandContainer Contrainer
        {
            get
            {
                return _contrainer;
            }
        }
        public IMainFrameAdvisor Advisor
        {
            get
            {
                return _advisor;
            }
            set
            {
                _advisor = value;
            }
        }
        public String ExecuteFunction
        {
            get
            {
                return _exeFunction;
            }
            set
            {
                _exeFunction = value;
            }
        }


        public string SubSysID
        {
            set
            {
                _subSysID = value;
            }
            get
            {
                return _subSysID;
            }
        }

        /// <summary>
        /// Resolves the run object on first use and returns false when TaskManager has none for
        /// _objKey. A DllLoginable login object gets the subsystem ID before Login runs.
        /// </summary>
        public bool  Login()
        {
            try
            {
                if (this._login == null)
                {
                    _login = getRunObject();
                    if (this._login == null)
                    {
                        return false;
                    }
                }
                Object o = UFIDA.U8.Portal.Proxy.Login.LoginObject;
                if (log.IsDebugEnabled) log.Debug("Begin Login");
                // 判断_login是否为DLLLoginable
                if (this._login is DllLoginable)
                {

                    ((DllLoginable)this._login).SubSysID = this._subSysID;
                }
                if (this._login.Login())
                {
                    if (log.IsDebugEnabled) log.Debug("End Login");
                    return true;
                }
                else
                {
                    if (log.IsDebugEnabled) log.Debug("Login failed");
                    return false;
                }
                 
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        private ILoginable getRunObject()
        {
            return TaskManager.Instance.GetRunObject(this._objKey, _key);

        }

        /// <summary>
        /// Saves the menu arguments and, if a run object resolves, starts a new thread that calls
        /// it, then returns at once; when no run object is found nothing runs.
        /// </summary>
        public void CallFunction(string sMenuId, string sMenuName, string sAuthId, string sCmdLine, bool modal)
        {


            try
            {
                this._sMenuId = sMenuId;
                this._sMenuName = sMenuName;
                this._sAuthId = sAuthId;
                this._sCmdLine = sCmdLine;
                if (this._login == null)
                {
                    this._login = getRunObject();
                }
                if (this._login != null)
                {
                    // The worker runs on a copy of the task, so a second call cannot change the
                    // arguments before the worker reads them.
                    ThreadStart myThreadDelegate = new ThreadStart(((Task)this.MemberwiseClone()).RunCallFunction);
                    Thread myThread = new Thread(myThreadDelegate);
                    // The thread is not joined, so exceptions raised inside RunCallFunction stay
                    // on the worker thread and never reach the catch below.
                    myThread.Start();
                }
            }
            catch (Exception e)
            {
                throw (e);
       
            }


        }

        /// <summary>
        /// Runs on the worker thread started by CallFunction, on a copy of the task made with the
        /// arguments saved in the fields just before the thread began.
        /// </summary>
        private void RunCallFunction()
        {
            this._login.CallFunction(this._sMenuId, this._sMenuName, this._sAuthId, this._sCmdLine);
        }

        /// <summary>
        /// 显示Form
        /// </summary>
        private void ShowInEditor(string editorID)
        {
            try
            {
                // Acts on the input for _curKey, not on an input passed in, so the form shown is
                // whichever form the last event selected. Dialog-editor forms return early because
                // they stay top-level windows that Form_Activated keeps on top. Other forms get an
                // editor opened, the shared toolbar controller rebuilt for that editor and input,
                // and their window reparented into the editor's container handle.
                IEditorInput input = _business.Inputs[_curKey];
                if (input !=null)
                {
                    if ((input as VBFormInput).EditorID == DialogEditor.ID)
                    {
                        return;
                    }

                    IEditorPart editor = this._advisor.MainFrame.OpenEditor(editorID, input);

                    if (editor != null)
                    {
                        if (_tmc != null)
                        {
                            _tmc.InitToolCollection(editor,input);
                            _tmc.Init(input as VBFormInput);
                        }
                        
                        // Taken off first, so showing a form again does not add a second handler.
                        VoucherEditor voucherEditor = (VoucherEditor)this._advisor.MainFrame.GetEditorPart(VoucherEditor.ID);
                        voucherEditor.Resize -= new EventHandler(Task_Resize);
                        voucherEditor.Resize += new EventHandler(Task_Resize);
                        _contrainerHandle = ((VoucherEditor)editor).ContrainerHandle;

                        WindowAdaptor.ShowIn(new IntPtr(((VBFormInput)input).VBFormDescriptor.Handle), _contrainerHandle);

                    }
                }
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Relies on Task_CreateFormEnvEventEx having already added an input for sKey; this handler
        /// only attaches the descriptor to it and makes the key current.
        /// </summary>
        void Task_RegisterFormEventEx(VBBusinessWrap wrap, string sKey, ref supports.vb.VBFormDescriptorWrap vbfdw)
        {
            _curKey = sKey;
            (wrap.Inputs[sKey] as VBFormInput).VBFormDescriptor = vbfdw; 
        }

        /// <summary>
        /// For the dialog editor the form is raised to the top and recorded as the modal handle;
        /// here the descriptor comes from wrap.Input rather than Inputs[sKey], and the editor ID is
        /// also written to wrap.Input. Exceptions are shown in a message box instead of propagating
        /// back to the COM caller.
        /// </summary>
        void Task_ShowInEditorEventEx(VBBusinessWrap wrap, string sKey, ref string sEditorID)
        {
            try
            {
                this._curKey = sKey;
                if (sEditorID == DialogEditor.ID)
                {
                    WindowAdaptor.SetWindowTop(new IntPtr((wrap.Input as VBFormInput).VBFormDescriptor.Handle));
                    _modalFormHandle = new IntPtr((wrap.Input as VBFormInput).VBFormDescriptor.Handle);
                    ((VBFormInput)wrap.Input).EditorID = sEditorID;
                }
                (wrap.Inputs[sKey] as VBFormInput).EditorID = sEditorID;
                ShowInEditor(sEditorID);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Adds an input only for a key not seen before, so a repeated create event for the same
        /// key keeps the existing input and its descriptor; in both cases the key becomes current.
        /// </summary>
        void Task_CreateFormEnvEventEx(VBBusinessWrap wrap, string sKey, ref supports.vb.VBFormDescriptorWrap vbfdw)
        {
            if (!wrap.Inputs.ContainsKey(sKey))
            {

                VBFormInput input =new VBFormInput(vbfdw);
                input.Business = wrap;
                input.initVBSupport(wrap);
                wrap.Inputs.Add(sKey, input);
            }

            this._curKey = sKey;
        }

        /// <summary>
        /// Re-docks the current form into the resized panel; sender is cast to Panel, so only a
        /// Panel may raise this. Nothing happens until the current input has a descriptor.
        /// </summary>
        void Task_Resize(object sender, EventArgs e)
        {
            VBFormInput input = _business.Inputs[_curKey] as VBFormInput;
            if (input != null && input.VBFormDescriptor !=null)
            {
                WindowAdaptor.DockWindow(new IntPtr(input.VBFormDescriptor.Handle), ((Panel)sender).Handle);
            }
        }

        /// <summary>
        /// Keeps modal windows above the main frame whenever it activates: first a window stored in
        /// the main frame's ModalHandle window property, then the dialog form recorded by this
        /// task. Hidden or closed windows fail the visibility check and are left alone.
        /// </summary>
        void Form_Activated(object sender, EventArgs e)
        {
            IntPtr window = WindowAdaptor.GetProp(((MainFrameForm)this._advisor.MainFrame.Form).Handle, "ModalHandle");

            if (window != IntPtr.Zero && WindowAdaptor.IsWindowVisible(window))
            {
                WindowAdaptor.SetWindowTop(window);
            }
            if (_modalFormHandle != IntPtr.Zero && WindowAdaptor.IsWindowVisible(_modalFormHandle))//modal
            {
                WindowAdaptor.SetWindowTop(_modalFormHandle);
            }
        }

        /// <summary>
        /// Docking and activation requests both show the current form again, using the editor ID
        /// carried by the event.
        /// </summary>
        void Task_DockVBProxyWindow(VBProxyEventArgs args)
        {
           
            ShowInEditor(args.EditorID);
        }

        void Task_CloseVBProxyWindow(VBProxyEventArgs args)
        {
            // Only the active tab leaf is searched for the page whose input key equals _curKey; a
            // page in another leaf is not found and nothing closes.
            TabbedGroups tabbedGroups = ((MainFrameForm)this._advisor.MainFrame.Form).EditorsContrainer;

            UFIDATagPage ufPage = null;
            foreach (UFIDATagPage page in tabbedGroups.ActiveLeaf.TabPages)
            {
                if (((VBFormInput)page.Input).Key == this._curKey)
                {
                    ufPage = page;
                    break;
                }
            }

            if (ufPage != null)
            {
               TGCloseRequestEventArgs cancelEventArgs = new TGCloseRequestEventArgs(tabbedGroups.ActiveLeaf, null, ufPage);

                // The close request goes through OnPageCloseRequested first so listeners can
                // cancel it; the page is removed only if none did.
                tabbedGroups.OnPageCloseRequested(cancelEventArgs);

                if (!cancelEventArgs.Cancel)
                {
                    tabbedGroups.ActiveLeaf.TabPages.Remove(ufPage);
                }
            }

        }

        void Task_ActiveVBProxyWindow(VBProxyEventArgs args)
        {
            ShowInEditor(args.EditorID);
        }

        /// <summary>
        /// Only switches the current key; later show, resize and close calls then act on this form.
        /// </summary>
        void Task_AttachFormEventEx(VBBusinessWrap sender, string sKey, ref supports.vb.VBFormDescriptorWrap vbfdw)
        {
            this._curKey = sKey;
        }
    }
}
