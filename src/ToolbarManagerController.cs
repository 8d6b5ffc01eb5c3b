/*
 * Shows the active editor tab's actions on one Infragistics toolbars manager. The constructor
 * subscribes to the main frame's tab changes and close requests. Switching to a form tab clears
 * the manager and rebuilds its tools from that tab's action table; closing a tab asks the business
 * proxy first and then unloads. Init must be called for each input so that later button changes
 * update the tools. _curInputKey ties both updates and unloading to the input built last.
 */
using System;
using System.Collections;
using System.Drawing;
using UFIDA.U8.Portal.Toolbar;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports;
using Infragistics.Win.UltraWinToolbars;
using UFIDA.U8.Portal.Proxy.Actions;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Framework.Internals;
namespace UFIDA.U8.Portal.Proxy
{
    public class ToolbarManagerController
    {
        private UltraToolbarsManager _manager;
        private IMainFrameAdvisor _advisor;


        /// <summary>
        /// Key of the input whose tools are in the manager. It is null before the first build and
        /// keeps the previous key when an input has no action table, and with the manager empty,
        /// ButtonChange then finds no tool.
        /// </summary>
        private string _curInputKey = null;
        private log4net.ILog log = log4net.LogManager.GetLogger("PortalLogger");
        public ToolbarManagerController(UltraToolbarsManager manager,
            IMainFrameAdvisor advisor)
        {
            _manager = manager;
            _advisor = advisor;



            ((UFIDA.U8.Portal.Framework.MainFrames.MainFrameForm)_advisor.MainFrame.Form).EditorsContrainer.PageChanged +=
                new Crownwood.DotNetMagic.Controls.TabbedGroups.PageChangeHandler(EditorsContrainer_PageChanged);

            ((UFIDA.U8.Portal.Framework.MainFrames.MainFrameForm)_advisor.MainFrame.Form).EditorsContrainer.PageCloseRequest +=
                 new Crownwood.DotNetMagic.Controls.TabbedGroups.PageCloseRequestHandler(EditorsContrainer_PageCloseRequest);

        }
        public void Init(VBFormInput input)
        {

            // Without this subscription, enabling or hiding an action on the form would not reach
            // its button tool.
            input.ButtonChange += new
                 ButtonChange(input_ButtonChange);

        }
        public void UnloadToolCollection(VBFormInput input)
        {

            // The shared manager holds only the shown input's tools and toolbars, so closing a
            // tab in the background leaves them.
            if (input.Key == _curInputKey)
            {
                _manager.Tools.Clear();
                _manager.Toolbars.Clear();
            }
            // A new delegate over the same method and target compares equal, so this removes the
            // handler that Init added.
            input.ButtonChange -= new
                UFIDA.U8.Portal.Proxy.editors.ButtonChange(input_ButtonChange);
        }

        private void input_ButtonChange(object sender,
            UFIDA.U8.Portal.Proxy.supports.ButtonChangeType changeType,
            UFIDA.U8.Portal.Framework.Actions.IAction action)
        {
            // Only the shown input's tools are in the manager; a button of another form, or one
            // added after its tools were built, has no tool to follow.
            if (((VBFormInput)sender).Key == _curInputKey && _manager.Tools.Exists(action.Id))
                initButtonToolProperty(_manager.Tools[action.Id] as ButtonTool, action);

        }


        /// <summary>
        /// Clears the tools and empties each toolbar but keeps the toolbars themselves. It then
        /// adds one button tool for each action with a non-empty id, keyed by that id and holding
        /// the action in its Tag. Toolbars are keyed by the action's full type name and created on
        /// first use.
        /// </summary>
        public void InitToolCollection(IEditorPart part, object input)
        {
            log.Debug("1.0");

            _manager.Tools.Clear();
            ClearToolbars();
            log.Debug("2.0");
            Hashtable actionTable = part.ToolBarAdvisor.Actions[input] as Hashtable;


            if (actionTable == null)
                return;
            log.Debug("3.0");
            IDictionaryEnumerator ide = actionTable.GetEnumerator();
            ActionQueue actionQueue = new ActionQueue();


            while (ide.MoveNext())
            {
                Framework.Actions.IAction ia = (Framework.Actions.IAction)ide.Value;

                if (ia.Id == "")
                {
                    continue;
                }
                ButtonTool tool = new ButtonTool(ia.Id);
                initButtonToolProperty(tool, ia);

                if (!_manager.Toolbars.Exists(ia.GetType().ToString()))
                {
                    _manager.Toolbars.AddToolbar(ia.GetType().ToString());
                }
                // A later action with an id already added replaces the earlier tool.
                if (_manager.Tools.Exists(tool.Key))
                {
                    _manager.Tools.Remove(tool);
                }
                _manager.Tools.Add(tool);
                _manager.Tools[tool.Key].Tag = ia;
                actionQueue.Add(ia);
                tool.ToolClick += new ToolClickEventHandler(
                    buttonTool_ToolClick);
            }
            // Places actions in index order from 1. With indexes 3, 1 and 2, the buttons appear as
            // 1, 2, 3. An index with no action is skipped, and an action with an index below 1
            // keeps its tool but sits on no toolbar. When actions share an index, only the first
            // one queued is placed.
            for (int i = 1; i <= actionQueue.MaxIndex; i++)
            {
                VBAction vbAction = actionQueue.GetActionByIndex(i);
                if (vbAction != null)
                {
                    // A plain VBAction is placed on its own VBAction toolbar.
                    _manager.Toolbars[vbAction.GetType().ToString()].Tools.
                    AddTool(vbAction.Id);
                }

            }
            log.Debug("4.0");

            // Runs after the placements so that toolbars left empty are hidden.
            VisibleToolbars();


            // From here on, ButtonChange and UnloadToolCollection act for this input.
            _curInputKey = ((VBFormInput)input).Key;
            log.Debug("5.0");


        }

        /// <summary>
        /// Removes tools from the toolbars only. Toolbars created for earlier inputs stay, and
        /// VisibleToolbars hides them when they are empty.
        /// </summary>
        private void ClearToolbars()
        {
            foreach (UltraToolbar ut in _manager.Toolbars)
            {
                ut.Tools.Clear();
            }

        }

        private void VisibleToolbars()
        {
            foreach (UltraToolbar ut in _manager.Toolbars)
            {
                if (ut.Tools.Count == 0)
                {
                    ut.Visible = false;
                }
                else
                {
                    ut.Visible = true;
                }

                // The four group toolbars dock in a two-by-two layout, with common and search on
                // row 0 and edit and deal on row 1. Other toolbars keep their position.
                if (ut.Key == typeof(CommonAction).ToString())
                {
                    ut.DockedRow = 0;
                    ut.DockedColumn = 0;
                }
                else if (ut.Key == typeof(SearchAction).ToString())
                {

                    ut.DockedRow = 0;
                    ut.DockedColumn = 1;

                }
                else if (ut.Key == typeof(EditAction).ToString())
                {

                    ut.DockedRow = 1;
                    ut.DockedColumn = 0;

                }
                else if (ut.Key == typeof(DealAction).ToString())
                {

                    ut.DockedRow = 1;
                    ut.DockedColumn = 1;
                }
            }



        }

        /// <summary>
        /// Used both when building tools and on ButtonChange, so the tool shows the action's
        /// current image, text, tooltip, enabled and visible state.
        /// </summary>
        private void initButtonToolProperty(ButtonTool tool, Framework.Actions.IAction action)
        {
            tool.SharedProps.AppearancesSmall.Appearance.Image = action.Image;
            tool.SharedProps.Caption = action.Text;
            tool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            tool.SharedProps.ToolTipText = action.ToolTipText;
            tool.SharedProps.Enabled = action.IsEnabled;
            tool.SharedProps.Visible = action.IsVisible;
        }

        public void RefreshToolbars(IEditorPart part, object input)
        {
            InitToolCollection(part, input);
        }

        /// <summary>
        /// Runs the action kept in the Tag of the manager's tool that has the clicked tool's key.
        /// </summary>
        private void buttonTool_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            ((Framework.Actions.IAction)_manager.Tools[((ButtonTool)sender).
                Key].Tag).Run();
        }

        private void EditorsContrainer_PageChanged(Crownwood.DotNetMagic.Controls.TabbedGroups tg, Crownwood.DotNetMagic.Controls.TabPage tp)
        {

            // Only pages of exactly the UFIDATagPage type rebuild the toolbars; other pages leave
            // the previous tools shown.
            if (tp != null && tp.GetType() == typeof(UFIDATagPage))
            {
                VBFormInput curInput = ((UFIDATagPage)tp).Input as VBFormInput;
                IEditorPart part = ((UFIDATagPage)tp).Part as EditorPart;
                RefreshToolbars(part, curInput);

            }


        }

        private void EditorsContrainer_PageCloseRequest(Crownwood.DotNetMagic.Controls.TabbedGroups tg, Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs e)
        {
            if (e.TabPage.GetType() == typeof(UFIDATagPage))
            {
                VBFormInput curInput = ((UFIDATagPage)e.TabPage).Input as VBFormInput;

                short isCancel = 0;
                short bIsFromModify = 0;
                // A non-zero isCancel after CloseForm cancels the close, and the page, input and
                // tools are left as they are.
                VBBusinessManager.BusinessProxy.CloseForm(curInput.VBFormDescriptor.Handle, ref isCancel, ref bIsFromModify);
                e.Cancel = isCancel != 0;

                if (e.Cancel)
                {
                    return;
                }

                // The key is still read after Dispose, first to drop the input from its business's
                // inputs and then to unload its tools and ButtonChange handler.
                curInput.Dispose();

                curInput.Business.Inputs.Remove(curInput.Key);

                this.UnloadToolCollection(curInput);
            }
        }

        /// <summary>
        /// Collects the built actions so they can be placed by Index. MaxIndex is the highest Index
        /// added, and items that are not VBActions leave it unchanged.
        /// </summary>
        class ActionQueue : ArrayList
        {
            private int _maxIndex = 0;

            /// <summary>
            /// Scans the list in order and returns the first action with that index, or null.
            /// </summary>
            public UFIDA.U8.Portal.Proxy.Actions.VBAction GetActionByIndex(int index)
            {
                foreach (UFIDA.U8.Portal.Proxy.Actions.VBAction current in this)
                {
                    if (current.Index == index)
                        return current;
                }

                return null;
            }

            public override int Add(object value)
            {
                // Every VBAction, plain or of an action group, raises MaxIndex.
                if (value is UFIDA.U8.Portal.Proxy.Actions.VBAction)
                {
                    UFIDA.U8.Portal.Proxy.Actions.VBAction vbAction =
                        value as UFIDA.U8.Portal.Proxy.Actions.VBAction;

                    _maxIndex = vbAction.Index > _maxIndex ? vbAction.Index : _maxIndex;
                }

                return base.Add(value);
            }

            public int MaxIndex
            {
                get { return _maxIndex; }
            }
        }

    }
}
