/*
 * Stand-in for a business module of the COM proxy server: a run object, found by its ProgId, whose CallFunction
 * opens a voucher form through the business it runs in. The form's title is the menu name; its toolbar buttons
 * come from the command line: "key,caption,tag,index,image" per button, ";" between them and "-" for a separator.
 * A command line that starts with "dialog;" shows the form in the dialog editor instead of a voucher tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace Demo
{
    [ProgId("Demo.Voucher")]
    public class VoucherModule : ILoginable
    {
        private const string DialogPrefix = "dialog;";
        private readonly BusinessClass _business;

        public VoucherModule(BusinessClass business)
        {
            _business = business;
        }

        /// <summary>The module runs only in a subsystem that the proxy has logged in.</summary>
        public bool Login()
        {
            return _business.Proxy.SubSysID != null;
        }

        public bool LogOff()
        {
            return true;
        }

        public object CallFunction(string cMenuId, string cMenuName, string cAuthId, string cCmdLine)
        {
            VoucherForm form = null;
            _business.OnPortalThread(() =>
            {
                bool dialog = cCmdLine.StartsWith(DialogPrefix);
                form = new VoucherForm(cMenuName);
                object formObj = form;
                string key = cMenuId + "_" + form.Handle;
                VBFormDescriptor vfd = _business.CreateFormEnv(key, ref formObj);
                ToolbarSubject subject = _business.ToolbarSubject;
                foreach (ButtonInfoClass button in form.AddButtons(dialog ? cCmdLine.Substring(DialogPrefix.Length) : cCmdLine))
                {
                    ButtonInfo info = button;
                    subject.addButton(ref info);
                }
                _business.RegisterForm(ref key, ref formObj, ref vfd);
                string editorID = dialog ? "UFIDA.U8.Portal.Proxy.editors.DialogEditor" : "UFIDA.U8.Portal.Proxy.editors.VoucherEditor";
                if (dialog)
                    form.Show();
                _business.ShowInEditor(ref key, ref editorID);
            });
            return form;
        }
    }

    public class VoucherForm : Form
    {
        public VoucherForm(string title)
        {
            Text = title;
            Button change = new Button { Text = "Change first button", Dock = DockStyle.Top };
            change.Click += (s, e) => ChangeFirstButton();
            Controls.AddRange(new Control[] { Input, change, Dispatcher });
        }

        /// <summary>What the user types; while it holds unsaved input the form stays open.</summary>
        public TextBox Input { get; } = new TextBox { Dock = DockStyle.Top };

        public KeyLabel Dispatcher { get; } = new KeyLabel { Dock = DockStyle.Top, Text = "No button clicked yet" };

        public List<ButtonInfoClass> Buttons { get; } = new List<ButtonInfoClass>();

        public IEnumerable<ButtonInfoClass> AddButtons(string cmdLine)
        {
            foreach (string[] fields in cmdLine.Split(';').Select(b => b.Split(',')))
            {
                ButtonInfoClass button = fields[0] == "-" ? new ButtonInfoClass { Style = ToolButtonSyle.Separator } : new ButtonInfoClass
                {
                    Key = fields[0], ID = fields[0], Caption = fields[1], Tooltip = fields[1], Tag = fields[2],
                    Index = short.Parse(fields[3]), Image = fields[4]
                };
                button.MsgDispatcherHandle = Dispatcher.Handle.ToInt32();
                Buttons.Add(button);
            }
            return Buttons;
        }

        /// <summary>Marks the first button's caption and switches it on or off.</summary>
        public void ChangeFirstButton()
        {
            ButtonInfoClass button = Buttons.First(b => b.Style != ToolButtonSyle.Separator);
            button.Caption += "*";
            button.Enabled = !button.Enabled;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = Input.Text.Length > 0;
            base.OnFormClosing(e);
        }
    }

    /// <summary>The form's message dispatcher window: shows the key that the last WM_COPYDATA (id 100) brought.</summary>
    public class KeyLabel : Label
    {
        static KeyLabel()
        {
            Stubs.User32.Register();
        }

        protected override void WndProc(ref Message m)
        {
            OS.COPYDATASTRUCT data;
            if (m.Msg == 0x4A && (data = (OS.COPYDATASTRUCT)m.GetLParam(typeof(OS.COPYDATASTRUCT))).dwData.ToInt32() == 100)
                Text = data.lpData;
            else
                base.WndProc(ref m);
        }
    }
}
