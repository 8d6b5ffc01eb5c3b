/*
 * Tests drive the running portal through Host, passing UI work through Host.Run, polling
 * conditions with Host.WaitFor and opening module forms with Host.OpenForm. They check four
 * behaviours: a module form is docked as a child window in a voucher editor tab, a dialog form or
 * the frame's modal window comes back in front when the main frame activates, the toolbar
 * manager's tools follow the selected tab, and closing a tab unloads its form. The tests share one
 * host frame, so they read tab and message box counts before acting and compare against those
 * rather than fixed numbers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Demo;
using Infragistics.Win.UltraWinToolbars;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Framework.Internals;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        /// <summary>
        /// This is the Windows WS_CHILD style bit, read through GetWindowLongA with index -16
        /// (GWL_STYLE); a nonzero result means the form is a child window.
        /// </summary>
        private const long WS_CHILD = 0x40000000;

        /// <summary>
        /// Clicks the item with this text in the first menu of the main frame's menu strip; First
        /// throws if no item matches, which fails the test.
        /// </summary>
        private static void WindowMenu(string item)
        {
            Host.Run(() => ((ToolStripMenuItem)Host.Frame.MainMenuStrip.Items[0]).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick());
        }

        [Fact]
        public void J5_ModuleForm_IsDockedInAVoucherEditorTab_TitledByTheForm()
        {
            int tabs = Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Count);
            VoucherForm form = Host.OpenForm("J5", "J5 order");
            UFIDATagPage page = Host.Run(() => Host.Page);
            Control panel = Host.Run(() => page.Controls[0]);

            Assert.Equal("J5 order", Host.Run(() => page.Text));
            Assert.IsType<VoucherEditor>(page.Part);
            Assert.Equal(form.Handle.ToInt32(), ((VBFormInput)page.Input).VBFormDescriptor.Handle);
            Assert.NotEqual(0, OS.GetWindowLongA(form.Handle, -16) & WS_CHILD);
            // The form is expected to come to fill the editor panel, so the sizes are polled
            // rather than asserted once.
            Host.WaitFor(() => form.Size == panel.Size);

            // Widening the frame must bring the form back to the panel's new size.
            Host.Run(() => Host.Frame.Width += 40);
            Host.WaitFor(() => form.Size == panel.Size);

            // A second form of the same task opens its own tab, so the count ends two above the
            // starting one.
            Host.OpenForm("J5", "J5 second");
            Assert.Equal(tabs + 2, Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Count));
        }

        /// <summary>
        /// Activates the raised window, then the main frame, and waits until the frame has fired
        /// Activated while the raised window is again the active form.
        /// </summary>
        private static void ActivateMainFrameAndWaitFor(Form raised)
        {
            Host.Run(() => raised.Activate());
            Host.WaitFor(() => Form.ActiveForm == raised);
            // ActiveForm reads the window manager's state; the UI thread takes the change in (the main frame is
            // deactivated) only when it handles its pending events, which must come before the frame activates.
            Host.Run(Application.DoEvents);
            // The counter shows that the frame's activation really happened, so the wait cannot
            // pass just because the raised window was still active from before.
            int activations = 0;
            Host.Run(() => Host.Frame.Activated += (s, e) => activations++);
            Host.Run(() => Host.Frame.Activate());
            Host.WaitFor(() => activations > 0 && Form.ActiveForm == raised);
        }

        [Fact]
        public void J6_DialogForm_StaysTopLevel_AndIsRaisedWhenTheMainFrameActivates()
        {
            int tabs = Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Count);
            // The message box count is kept so the test can check that opening the dialog showed
            // none.
            int boxes = Host.MessageBoxes;
            // The third argument starts with "dialog;" and is followed by Host.Buttons; this form
            // is expected to stay a separate window instead of getting a tab.
            VoucherForm form = Host.OpenForm("J6", "J6 dialog", "dialog;" + Host.Buttons);

            ActivateMainFrameAndWaitFor(form);

            Assert.Equal(boxes, Host.MessageBoxes);
            Assert.Equal(tabs, Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Count));
            // No WS_CHILD bit means the form was not docked into the frame.
            Assert.Equal(0, OS.GetWindowLongA(form.Handle, -16) & WS_CHILD);
            Host.Run(() => form.Close());
        }

        [Fact]
        public void J6_TheMainFramesModalWindow_IsRaisedWhenTheMainFrameActivates()
        {
            Host.Run(() => TaskManager.Instance.GetTask("J6", Host.Frame));
            // A plain form's handle is stored in the frame's "ModalHandle" window property, which
            // names the window expected to be raised when the frame activates.
            Form modal = Host.Run(() => { Form f = new Form(); f.Show(); OS.SetProp(Host.Frame.Handle, "ModalHandle", f.Handle.ToInt32()); return f; });

            ActivateMainFrameAndWaitFor(modal);

            // The property is reset to 0 before the form closes, so later tests do not find a
            // closed handle there.
            Host.Run(() => { OS.SetProp(Host.Frame.Handle, "ModalHandle", 0); modal.Close(); });
        }

        [Fact]
        public void J6_DialogEditor_TakesTheFormInsideItselfOnLoad()
        {
            Form form = Host.Run(() => { Form f = new Form(); f.Show(); return f; });
            // The editor gets the form's handle before Show, because it takes the form inside
            // itself while loading.
            DialogEditor dialog = Host.Run(() => new DialogEditor("J6") { FormHandle = form.Handle });

            Host.Run(() => dialog.Show());

            Assert.Equal("J6", dialog.Text);
            Assert.NotEqual(0, OS.GetWindowLongA(form.Handle, -16) & WS_CHILD);
            Assert.Equal(FormBorderStyle.None, Host.Run(() => form.FormBorderStyle));
            Host.Run(() => { form.Close(); dialog.Close(); });
        }

        [Fact]
        public void J10_SwitchingTabs_RebuildsTheToolbarFromThatFormsActions()
        {
            UltraToolbarsManager manager = Host.Frame.ToolbarsManager;
            // The third argument lists buttons separated by semicolons; the first field of each is
            // the key that the manager's tools are later compared with.
            VoucherForm first = Host.OpenForm("J10", "J10 first", "add,Add,ACTIONSET=IEdit,1,add;delete,Delete,ACTIONSET=IDeal,2,delete");
            UFIDATagPage firstPage = Host.Run(() => Host.Page);
            Host.OpenForm("J10", "J10 second", "query,Query,ACTIONSET=ISearch,1,query");
            // Only the second form's tool is present, because the manager holds just the tools of
            // the shown form.
            Assert.Equal(new[] { "query" }, Host.Run(() => manager.Tools.Select(t => t.Key).ToArray()));

            Host.Run(() => Host.Frame.EditorsContrainer.SelectedTab = firstPage);

            // The order of the tools is not part of the check, so the keys are sorted before
            // comparing.
            Assert.Equal(new[] { "add", "delete" }, Host.Run(() => manager.Tools.Select(t => t.Key).OrderBy(k => k).ToArray()));
            // Toolbars are keyed by the action type's full name; the search toolbar is hidden
            // because the first form has no search button.
            Assert.False(Host.Run(() => manager.Toolbars[typeof(UFIDA.U8.Portal.Proxy.Actions.SearchAction).ToString()].Visible));
        }

        [Fact]
        public void J11_ACancelledClose_KeepsTheTab_AndAnAcceptedOneUnloadsIt()
        {
            VoucherForm form = Host.OpenForm("J11", "J11 order");
            UFIDATagPage page = Host.Run(() => Host.Page);
            VBFormInput input = (VBFormInput)page.Input;
            // Non-empty text in the form's input is what gets this close cancelled; clearing it
            // below lets the next close go through.
            Host.Run(() => form.Input.Text = "unsaved");

            WindowMenu("Close");
            Assert.Contains(page, Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Cast<TabPage>().ToArray()));
            Assert.False(form.IsDisposed);

            Host.Run(() => form.Input.Text = "");
            // The close request is raised directly on the tab container, naming this page as the
            // one to close.
            Host.Run(() => Host.Frame.EditorsContrainer.OnPageCloseRequested(new Crownwood.DotNetMagic.Controls.TGCloseRequestEventArgs(Host.Frame.EditorsContrainer, null, page)));

            Assert.True(form.IsDisposed);
            // An accepted close detaches the toolbar subject, drops the input from its business by
            // key and empties the manager's tools.
            Assert.Null(input.ToolbarSubject);
            Assert.False(input.Business.Inputs.ContainsKey(input.Key));
            Assert.Empty(Host.Frame.ToolbarsManager.Tools);
        }

        [Fact]
        public void J11_ClosingATabInTheBackground_LeavesTheShownFormsToolbar()
        {
            Host.OpenForm("J11c", "J11 shown", "query,Query,ACTIONSET=ISearch,1,query");
            UFIDATagPage shown = Host.Run(() => Host.Page);
            VoucherForm background = Host.OpenForm("J11c", "J11 background");
            Host.Run(() => Host.Frame.EditorsContrainer.SelectedTab = shown);

            WindowMenu("Close");

            // The background form is closed, while the shown tab keeps its query tool and its
            // visible search toolbar.
            Assert.True(background.IsDisposed);
            Assert.Equal(new[] { "query" }, Host.Run(() => Host.Frame.ToolbarsManager.Tools.Select(t => t.Key).ToArray()));
            Assert.True(Host.Run(() => Host.Frame.ToolbarsManager.Toolbars[typeof(UFIDA.U8.Portal.Proxy.Actions.SearchAction).ToString()].Visible));
        }

        [Fact]
        public void J11_CloseFromTheMainFrame_RemovesTheTab_AndActivateShowsTheCurrentFormAgain()
        {
            Host.OpenForm("J11b", "J11 kept");
            UFIDATagPage kept = Host.Run(() => Host.Page);
            VoucherForm closed = Host.OpenForm("J11b", "J11 closed");
            UFIDATagPage page = Host.Run(() => Host.Page);

            WindowMenu("Close");

            Assert.True(closed.IsDisposed);
            Assert.DoesNotContain(page, Host.Run(() => Host.Frame.EditorsContrainer.TabPages.Cast<TabPage>().ToArray()));

            Host.OpenForm("J11b", "J11 current");
            UFIDATagPage current = Host.Run(() => Host.Page);
            Host.Run(() => Host.Frame.EditorsContrainer.SelectedTab = kept);
            // With the kept tab selected, Activate is expected to make the most recently opened
            // form's page current again.
            WindowMenu("Activate");
            Assert.Same(current, Host.Run(() => Host.Page));
        }
    }
}
