/*
 * Tests the wrappers over portal objects and the Win32 window helpers. These cover toolbar and
 * window-manager wrappers that forward calls and pass events on, BacchusObserver on a real form's
 * subject, WinMessageUtil and WindowAdaptor for sending, reading and docking windows, and the
 * object registry of VBBusinessWrap. Tests that create controls do so inside Host.Run, so their
 * window handles belong to the frame's UI thread. The others run on the test thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Demo;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using Xunit;

namespace Tests
{
    public class WrapperTests
    {
        [Fact]
        public void J14_ToolbarObserverWrap_ForwardsToTheObserver_AndRelaysItsClick()
        {
            ToolbarObserver observer = new ToolbarObserverClass();
            ToolbarObserverWrap wrap = new ToolbarObserverWrap(ref observer);
            ButtonInfo button = new ButtonInfoClass { Key = "k" };
            ButtonInfo clicked = null;
            string flag = "buttoncount";

            // The first raise comes before any handler is attached and must not throw. Only the
            // second raise, after subscribing, sets clicked.
            wrap.RaiseButtonClickEvent(ref button);
            wrap.ButtonClick += (ref ButtonInfo b) => clicked = b;
            wrap.addButton(ref button);
            wrap.RaiseButtonClickEvent(ref button);

            Assert.Equal(observer.toGuid(), wrap.toGuid());
            // After one addButton the wrapped observer reports a count of 1.
            Assert.Equal(1, wrap.debugResult(ref flag));
            Assert.Same(button, clicked);
        }

        [Fact]
        public void J14_WindowManagerWrap_ForwardsShowFormInEditor_AndRelaysItsEventToShowInEditor()
        {
            string editor = null;
            int boxes = Host.MessageBoxes;
            int shown = Host.Run(() =>
            {
                // The panel is added to the frame so it gets a window handle. The handler writes
                // that handle back through its ref argument.
                Panel panel = new Panel();
                Host.Frame.Controls.Add(panel);
                WindowManagerWrap wrap = new WindowManagerWrap(new WindowManagerClass());
                wrap._showInEditor += (string id, ref int handle) => { editor = id; handle = panel.Handle.ToInt32(); };
                Form form = new Form();
                object formObj = form;
                int result = wrap.ShowFormInEditor("J14.Editor", ref formObj);
                Host.Frame.Controls.Remove(panel);
                // ShowFormInEditor returns the handle that the handler set. The editor id reaches
                // the handler unchanged, and no message box is raised.
                return result == panel.Handle.ToInt32() ? 1 : 0;
            });

            Assert.Equal(1, shown);
            Assert.Equal("J14.Editor", editor);
            Assert.Equal(boxes, Host.MessageBoxes);
        }

        [Fact]
        public void J14_BacchusObserver_ReportsTheButtonCount_AndRelaysAClickToTheForm()
        {
            VoucherForm form = Host.OpenForm("J14", "J14 order");
            ToolbarSubjectWrap subject = Host.InputOf(form).ToolbarSubject;
            // The observer is built on the subject of a real form, so its ButtonCount is 6: five
            // buttons and one separator.
            BacchusObserver observer = new BacchusObserver((_Subject)subject);
            string flag = "ButtonCount";
            // Index 1 in the default line is "save", so the click shows "save" in the dispatcher.
            ButtonInfo button = form.Buttons[1];

            Assert.Equal(6, observer.debugResult(ref flag));
            observer.RaiseButtonClickEvent(ref button);
            Assert.Equal("save", Host.Run(() => form.Dispatcher.Text));
        }

        [Fact]
        public void J15_WinMessageUtil_SendsTheTextToTheWindow_UnlessTextOrHandleIsMissing()
        {
            // The label is created and added on the UI thread, so its window belongs to the
            // frame's thread.
            KeyLabel target = Host.Run(() => { KeyLabel label = new KeyLabel(); Host.Frame.Controls.Add(label); return label; });
            int handle = Host.Run(() => target.Handle.ToInt32());

            WinMessageUtil.SendMessage(handle, 100, "sent");
            // Neither a null text nor a zero handle changes the label, so it still reads "sent".
            WinMessageUtil.SendMessage(handle, 100, null);
            WinMessageUtil.SendMessage(0, 100, "lost");

            Assert.Equal("sent", Host.Run(() => target.Text));
            Host.Run(() => WindowAdaptor.sendData(target.Handle, "adapted"));
            Assert.Equal("adapted", Host.Run(() => target.Text));
            Host.Run(() => Host.Frame.Controls.Remove(target));
        }

        [Fact]
        public void J15_ReceiveMessage_ReadsTheTextOfACopyDataMessage()
        {
            // cbData is 9: eight characters of "received" plus a terminator.
            CopyDataStruct data = new CopyDataStruct { dwData = new IntPtr(100), lpData = "received", cbData = 9 };
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CopyDataStruct)));
            // StructureToPtr marshals the string into unmanaged memory. DestroyStructure frees
            // that string and must come before FreeHGlobal frees the block.
            Marshal.StructureToPtr(data, pointer, false);
            Message message = Message.Create(IntPtr.Zero, WinMessageUtil.WM_COPYDATA, IntPtr.Zero, pointer);

            Assert.Equal("received", WinMessageUtil.ReceiveMessage(ref message));
            Marshal.DestroyStructure(pointer, typeof(CopyDataStruct));
            Marshal.FreeHGlobal(pointer);
        }

        [Fact]
        public void J15_WindowAdaptor_DocksRaisesAndReadsWindows()
        {
            Host.Run(() =>
            {
                Form parent = new Form { Size = new System.Drawing.Size(300, 200) };
                Form child = new Form();
                parent.Show();
                child.Show();
                // ShowIn places the child inside the parent. After the parent grows to 320×240,
                // DockWindow sizes the child to match it.
                WindowAdaptor.ShowIn(child.Handle.ToInt32(), parent.Handle.ToInt32());
                parent.Size = new System.Drawing.Size(320, 240);
                WindowAdaptor.DockWindow(child.Handle, parent.Handle);
                Assert.Equal(parent.Size, child.Size);
                Assert.True(WindowAdaptor.IsWindowVisible(child.Handle));
                // A property set with SetProp can be read back as 7 through GetProp.
                OS.SetProp(parent.Handle, "ModalHandle", 7);
                Assert.Equal(new IntPtr(7), WindowAdaptor.GetProp(parent.Handle, "ModalHandle"));
                // The handle is saved before closing. Once the window is destroyed, GetProp on it
                // returns zero.
                IntPtr closed = parent.Handle;
                child.Close();
                parent.Close();
                Assert.Equal(IntPtr.Zero, WindowAdaptor.GetProp(closed, "ModalHandle"));
            });
        }

        [Fact]
        public void J16_VBBusinessWrap_KeepsObjectsByKey_RunsTheirMethodsByName_AndGivesTheSubjectBack()
        {
            VBBusinessWrap business = VBBusinessManager.getNewBusiness();
            object kept = new System.Text.StringBuilder("J16");
            ToolbarSubject subject = new ToolbarSubjectClass();

            // Objects are registered by key and passed by ref. Looking up an unknown key returns
            // null.
            business.RegisterObject("builder", ref kept);
            business.SettoolbarSubject(ref subject);

            Assert.Same(kept, business.GetRegisterObject("builder"));
            Assert.Null(business.GetRegisterObject("none"));
            // run calls the named method on the registered object, so ToString on the
            // StringBuilder gives "J16".
            Assert.Equal("J16", business.run("builder", "ToString"));
            Assert.Same(subject, business.GetToolbarSubject());
        }
    }
}
