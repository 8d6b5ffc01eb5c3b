/*
 * Checks how a form's buttons become Infragistics toolbars on the shared frame and how a tool
 * click reaches the form again. Each test opens a demo VoucherForm through Host.OpenForm with its
 * own button line. It then reads the frame's ToolbarsManager, where toolbars are keyed by the
 * action type's full name and tools by button key, or the ToolStrip buttons drawn on the frame.
 * J13 instead drives ToolbarController directly with a Hashtable of BacchusButtonCommand objects.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Demo;
using Infragistics.Win.UltraWinToolbars;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.Actions;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.MagicLibrary;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using UFIDA.U8.Portal.Toolbar;
using Xunit;

namespace Tests
{
    public class ToolbarTests
    {
        private static UltraToolbarsManager Manager => Host.Frame.ToolbarsManager;

        /// <summary>
        /// Type.ToString gives the full type name, which is the toolbar key.
        /// </summary>
        private static UltraToolbar Toolbar(Type actionType) => Manager.Toolbars[actionType.ToString()];

        /// <summary>
        /// Searches only the ToolStrips that belong to the frame's direct child controls. It
        /// returns null until the button has been drawn, which is why J9 waits for it.
        /// </summary>
        private static ToolStripButton RenderedTool(string key) => Host.Frame.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ToolStrip>())
            .SelectMany(s => s.Items.OfType<ToolStripButton>()).FirstOrDefault(b => b.Name == key);

        [Fact]
        public void J7_FormButtons_BecomeGroupedToolbars_InIndexOrder_OnTwoRows()
        {
            Host.OpenForm("J7", "J7 order");

            // In the default line copy has index 2 and save index 3, so the CommonAction toolbar
            // lists copy before save. The "-" separator never becomes a tool.
            Assert.Equal(new[] { "add" }, Toolbar(typeof(EditAction)).Tools);
            Assert.Equal(new[] { "copy", "save" }, Toolbar(typeof(CommonAction)).Tools);
            Assert.Equal(new[] { "query" }, Toolbar(typeof(SearchAction)).Tools);
            Assert.Equal(new[] { "delete" }, Toolbar(typeof(DealAction)).Tools);
            // The expected layout puts Common and Search on row 0 and Edit and Deal on row 1, each
            // pair in columns 0 and 1.
            Type[] groups = { typeof(CommonAction), typeof(SearchAction), typeof(EditAction), typeof(DealAction) };
            Assert.Equal(new[] { 0, 0, 1, 1 }, groups.Select(t => Toolbar(t).DockedRow));
            Assert.Equal(new[] { 0, 1, 0, 1 }, groups.Select(t => Toolbar(t).DockedColumn));
            ButtonTool save = Manager.Tools["save"];
            Assert.Equal("Save", save.SharedProps.Caption);
            Assert.Equal("Save", save.SharedProps.ToolTipText);
            Assert.True(save.SharedProps.Enabled && save.SharedProps.Visible);
            Assert.NotNull(save.SharedProps.AppearancesSmall.Appearance.Image);
            Assert.False(Manager.Tools.Contains("-"));
        }

        [Fact]
        public void J7_AMissingIconFile_IsReported_AndLeavesNoImage()
        {
            int boxes = Host.MessageBoxes;

            // "nothere" names no icon file. The message box it raises is closed and counted by
            // Host's timer, and the tool is left without an image while "add" still gets one.
            Host.OpenForm("J7", "J7 missing", "odd,Odd,ACTIONSET=IEdit,1,nothere;add,Add,ACTIONSET=IEdit,2,add");

            Assert.Null(Manager.Tools["odd"].SharedProps.AppearancesSmall.Appearance.Image);
            Assert.NotNull(Manager.Tools["add"].SharedProps.AppearancesSmall.Appearance.Image);
            Assert.True(Host.MessageBoxes > boxes);
        }

        [Fact]
        public void J7_APlainActionWithTheHighestIndex_StandsOnTheVBActionToolbar()
        {
            // "Report" is no known set, so "lst" goes on the VBAction toolbar, and that toolbar is
            // shown.
            Host.OpenForm("J7", "J7 plain", "out,Out,ACTIONSET=IEdit,1,add;lst,List,ACTIONSET=Report,2,query");

            Assert.Equal(new[] { "out" }, Toolbar(typeof(EditAction)).Tools);
            Assert.Equal(new[] { "lst" }, Toolbar(typeof(VBAction)).Tools);
            Assert.True(Toolbar(typeof(VBAction)).Visible);
        }

        [Fact]
        public void J8_AChangedButton_ChangesItsTool()
        {
            VoucherForm form = Host.OpenForm("J8", "J8 order");

            // ChangeFirstButton runs on the UI thread. The "add" tool then takes the changed
            // caption "Add*" and becomes disabled.
            Host.Run(() => form.ChangeFirstButton());

            Assert.Equal("Add*", Manager.Tools["add"].SharedProps.Caption);
            Assert.False(Manager.Tools["add"].SharedProps.Enabled);
        }

        [Fact]
        public void J8_AButtonOfAFormInTheBackground_OrAddedAfterTheToolsWereBuilt_LeavesTheTools()
        {
            // Both forms share task key J8b. The later form is the one shown, and the tools follow
            // its buttons.
            VoucherForm background = Host.OpenForm("J8b", "J8 background");
            VoucherForm shown = Host.OpenForm("J8b", "J8 shown");
            ToolbarSubject subject = Host.InputOf(shown).ToolbarSubject.ToolbarSubject;

            Host.Run(() => background.ChangeFirstButton());
            // The button is added through the shown form's subject after its tools were built.
            // addButton takes it by ref, so it is held in a local first.
            Host.Run(() => { ButtonInfo added = shown.AddButtons("late,Late,ACTIONSET=IEdit,9,add").Last(); subject.addButton(ref added); });

            Assert.Equal("Add", Manager.Tools["add"].SharedProps.Caption);
            Assert.False(Manager.Tools.Contains("late"));
        }

        [Fact]
        public void J9_AToolClick_ReachesTheFormsDispatcherWithTheButtonKey()
        {
            VoucherForm form = Host.OpenForm("J9", "J9 order");
            Host.WaitFor(() => RenderedTool("query") != null);

            // The click must run on the UI thread. The form's dispatcher then shows the button key
            // "query".
            Host.Run(() => RenderedTool("query").PerformClick());

            Assert.Equal("query", Host.Run(() => form.Dispatcher.Text));
        }

        [Fact]
        public void J13_ToolbarController_FilesCommandsByType_AndBuildsAToolControlPerEntry()
        {
            // J13a has two buttons and J13b has one, all of toolbar type WorkbenchToolbar.
            VoucherForm form = Host.OpenForm("J13", "J13 order", "tc1,First,ACTIONSET=J13a&&&TOOLBARTYPE=WorkbenchToolbar,1,add;"
                + "tc2,Second,ACTIONSET=J13a&&&TOOLBARTYPE=WorkbenchToolbar,2,save;tc3,Third,ACTIONSET=J13b&&&TOOLBARTYPE=WorkbenchToolbar,3,query");
            VBFormInput input = Host.InputOf(form);
            int handle = input.VBFormDescriptor.Handle;
            ToolbarController controller = new ToolbarController(input);
            Hashtable commands = new Hashtable();
            // Each command is filed under its button key, with the form handle and the form's
            // subject.
            Host.Run(() => form.Buttons.ForEach(b => commands[b.Key] = new BacchusButtonCommand(b, handle, input.ToolbarSubject)));

            controller.AddButtonstoManager(commands);
            // GetToolbars returns one tool control per action set.
            BacchusToolControl[] controls = Host.Run(() => controller.GetToolbars(typeof(WorkbenchToolbar), handle).Cast<BacchusToolControl>().ToArray());

            Assert.Equal(new[] { "J13a", "J13b" }, controls.Select(c => c.Name).OrderBy(n => n));
            BacchusToolControl first = controls.Single(c => c.Name == "J13a");
            Assert.Equal(210, first.Width);
            Assert.Equal(new[] { "First", "Second" }, first.Commands.Select(c => c.Text).OrderBy(t => t));
            Assert.Equal(2, Host.Run(() => controller.GetActiveToolbars(typeof(WorkbenchToolbar), handle)).Length);
            // Clicking an entry on the control sends its own key "tc2" to the form's dispatcher.
            Host.Run(() => first.Items.Cast<ToolStripItem>().First(i => i.Text == "Second").PerformClick());
            Assert.Equal("tc2", Host.Run(() => form.Dispatcher.Text));
        }

        [Fact]
        public void J13_AnUnknownToolbarType_Throws()
        {
            VoucherForm form = Host.OpenForm("J13", "J13 unknown", "tx,X,ACTIONSET=J13c&&&TOOLBARTYPE=NoSuchToolbar,1,add");
            VBFormInput input = Host.InputOf(form);
            Hashtable commands = new Hashtable();
            commands["tx"] = Host.Run(() => new BacchusButtonCommand(form.Buttons[0], input.VBFormDescriptor.Handle, input.ToolbarSubject));

            // A TOOLBARTYPE that names no toolbar type makes AddButtonstoManager throw
            // TypeNotFoundException.
            Assert.Throws<ToolbarController.TypeNotFoundException>(() => new ToolbarController(input).AddButtonstoManager(commands));
        }
    }
}
