/*
 * Stand-in for the host portal's framework: the main frame with its editor tabs, toolbars and Window menu, the
 * editor parts and inputs, actions, the common table and the Win32 helpers (OS), done on this program's windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Infragistics.Win.UltraWinToolbars;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Framework.Internals;

namespace UFIDA.U8.Portal.Common
{
    /// <summary>A table keyed by strings.</summary>
    public class TableBase : Hashtable
    {
    }
}

namespace UFIDA.U8.Portal.Common.Core
{
    public interface ISelection
    {
    }

    /// <summary>The portal's Win32 helpers, done on this program's own windows (Control.FromHandle).</summary>
    public static class OS
    {
        public struct RECT
        {
            public int left, top, right, bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        private const int GWL_STYLE = -16;
        private const long WS_CHILD = 0x40000000;
        private static readonly Dictionary<string, long> windowLongs = new Dictionary<string, long>();
        private static readonly Dictionary<string, int> props = new Dictionary<string, int>();

        /// <summary>
        /// Reads back only what SetWindowLongA stored for that handle and index, and gives 0
        /// otherwise, unlike Win32, which returns the window's real value.
        /// </summary>
        public static long GetWindowLongA(IntPtr hWnd, int nIndex)
        {
            windowLongs.TryGetValue(hWnd + ":" + nIndex, out long value);
            return value;
        }

        /// <summary>A child style takes a form's caption and border away.</summary>
        public static long SetWindowLongA(IntPtr hWnd, int nIndex, long dwNewLong)
        {
            long old = GetWindowLongA(hWnd, nIndex);
            windowLongs[hWnd + ":" + nIndex] = dwNewLong;
            if (nIndex == GWL_STYLE && (dwNewLong & WS_CHILD) != 0 && Control.FromHandle(hWnd) is Form form)
                form.FormBorderStyle = FormBorderStyle.None;
            return old;
        }

        /// <summary>Moves the window into the parent window of the windowing system and, as on Windows, makes it a
        /// child window: a form stops being top-level (its handle stays).</summary>
        public static void SetParent(IntPtr hWndChild, IntPtr hWndNewParent)
        {
            Control child = Control.FromHandle(hWndChild);
            if (child is Form form)
                form.TopLevel = false;
            Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            xplatUI.GetMethod("SetParent", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Invoke(null, new object[] { hWndChild, hWndNewParent });
            child.Visible = true;
        }

        public static IntPtr SendMessageA(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            return new IntPtr(Stubs.User32.Deliver(hWnd, (int)msg, wParam, lParam));
        }

        public static int CopyDataSendMessage(IntPtr hWnd, uint msg, int wParam, ref COPYDATASTRUCT lParam)
        {
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
            try
            {
                Marshal.StructureToPtr(lParam, data, false);
                return Stubs.User32.Deliver(hWnd, (int)msg, new IntPtr(wParam), data);
            }
            finally
            {
                Marshal.DestroyStructure(data, typeof(COPYDATASTRUCT));
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>
        /// Only this program's controls are found. A parented control's Bounds are in its parent's
        /// client space, so they are turned into the screen coordinates that Win32 gives.
        /// </summary>
        public static bool GetWindowRect(IntPtr hWnd, ref RECT rect)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
                return false;
            Rectangle bounds = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
            rect = new RECT { left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom };
            return true;
        }

        /// <summary>
        /// Ignores hWndInsertAfter and the flags and always moves and sizes the control, unlike
        /// Win32, which also changes the z-order by hWndInsertAfter and honours flags such as
        /// SWP_NOMOVE and SWP_NOSIZE.
        /// </summary>
        public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
        {
            Control control = Control.FromHandle(hWnd);
            control?.SetBounds(x, y, cx, cy);
            return control != null;
        }

        /// <summary>
        /// Only windows of this program's controls count here, while Win32's IsWindow answers for
        /// any window in the system.
        /// </summary>
        public static bool IsWindow(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            return control != null && !control.IsDisposed;
        }

        /// <summary>
        /// Only a form of this program is activated, while Win32 accepts any top-level window in
        /// the system.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Form form = Control.FromHandle(hWnd) as Form;
            form?.Activate();
            return form != null;
        }

        public static int IsWindowVisible(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            return control != null && control.Visible ? 1 : 0;
        }

        public static int GetProp(IntPtr hWnd, string lpString)
        {
            props.TryGetValue(hWnd + ":" + lpString, out int value);
            return value;
        }

        /// <summary>Not called by the library: it fills the property table that GetProp reads.</summary>
        public static bool SetProp(IntPtr hWnd, string lpString, int hData)
        {
            props[hWnd + ":" + lpString] = hData;
            return true;
        }
    }
}

namespace UFIDA.U8.Portal.Framework
{
    public delegate void VBProxyEventHandler(VBProxyEventArgs args);

    public class VBProxyEventArgs : EventArgs
    {
        public VBProxyEventArgs(string editorID)
        {
            EditorID = editorID;
        }

        public string EditorID { get; }
    }
}

namespace UFIDA.U8.Portal.Framework.Actions
{
    public interface IAction
    {
        string Id { get; }
        Image Image { get; }
        string Text { get; }
        string ToolTipText { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        void Run();
    }

    public interface IActionDelegate
    {
        void Run(IAction action);
        void SelectionChanged(IAction action, ISelection selection);
    }

    /// <summary>An action whose Run hands itself to its delegate.</summary>
    public class RetargetAction : IAction
    {
        private readonly IActionDelegate _actionDelegate;

        public RetargetAction(string id, IActionDelegate actionDelegate)
        {
            Id = id;
            _actionDelegate = actionDelegate;
        }

        public string Id { get; }
        public int Accelerator { get; set; }
        public Image Image { get; set; }
        public string Text { get; set; }
        public string ToolTipText { get; set; }
        public bool IsChecked { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }

        public void Run()
        {
            _actionDelegate?.Run(this);
        }
    }
}

namespace UFIDA.U8.Portal.Framework.Internals
{
    using UFIDA.U8.Portal.Framework.MainFrames;

    /// <summary>An editor tab: the input it shows and the editor part that shows it.</summary>
    public class UFIDATagPage : Crownwood.DotNetMagic.Controls.TabPage
    {
        public UFIDATagPage(string title) : base(title)
        {
        }

        public IEditorInput Input { get; set; }
        public IEditorPart Part { get; set; }
    }
}

namespace UFIDA.U8.Portal.Framework.MainFrames
{
    public interface IMainFrameAdvisor
    {
        MainFrameForm MainFrame { get; }
    }

    public interface IEditorInput
    {
    }

    public interface IEditorInputProvier
    {
        bool InputEquals(object input1, object input2);
    }

    public interface ILabelProvider
    {
        string GetText(object element);
    }

    public interface IAdaptable
    {
        object GetAdapter(Type targetType);
    }

    public interface ISite
    {
    }

    public class Site : ISite
    {
    }

    public interface IActionBarAdvisor
    {
        Hashtable Actions { get; }
    }

    public class ActionBarAdvisor : IActionBarAdvisor
    {
        protected Hashtable m_Actions = new Hashtable();

        public Hashtable Actions => m_Actions;
    }

    public interface IEditorPart
    {
        string Id { get; }
        IEditorInputProvier InputProvider { get; }
        IActionBarAdvisor ToolBarAdvisor { get; }
        Control CreatePartControl(object input);
    }

    public abstract class EditorPart : IEditorPart
    {
        protected EditorPart(string id)
        {
            Id = id;
        }

        public string Id { get; }
        public string Text { get; set; }
        public IEditorInputProvier InputProvider { get; set; }
        public IActionBarAdvisor ToolBarAdvisor { get; set; }

        public abstract Control CreatePartControl(object input);
    }

    /// <summary>The portal's main window: toolbars on top, editor tabs below, and a Window menu that raises the
    /// proxy-window events for the editor of the selected tab.</summary>
    public class MainFrameForm : Form, IMainFrameAdvisor
    {
        private readonly Hashtable _parts = new Hashtable();

        public MainFrameForm()
        {
            Text = "Portal";
            Size = new Size(900, 600);
            Panel toolbars = new Panel { Dock = DockStyle.Top, Height = 0 };
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem window = new ToolStripMenuItem("Window");
            window.DropDownItems.Add("Dock", null, (s, e) => Raise(DockVBProxyWindow));
            window.DropDownItems.Add("Activate", null, (s, e) => Raise(ActiveVBProxyWindow));
            window.DropDownItems.Add("Close", null, (s, e) => Raise(CloseVBProxyWindow));
            menu.Items.Add(window);
            Controls.AddRange(new Control[] { EditorsContrainer, toolbars, menu });
            MainMenuStrip = menu;
            ToolbarsManager = new UltraToolbarsManager(toolbars);
        }

        public TabbedGroups EditorsContrainer { get; } = new TabbedGroups { Dock = DockStyle.Fill };
        public UltraToolbarsManager ToolbarsManager { get; }
        public MainFrameForm MainFrame => this;
        public Form Form => this;

        public event VBProxyEventHandler DockVBProxyWindow;
        public event VBProxyEventHandler CloseVBProxyWindow;
        public event VBProxyEventHandler ActiveVBProxyWindow;

        private void Raise(VBProxyEventHandler handler)
        {
            if (handler != null && EditorsContrainer.SelectedTab is UFIDATagPage page)
                handler(new VBProxyEventArgs(page.Part.Id));
        }

        public IEditorPart GetEditorPart(string id)
        {
            return (IEditorPart)_parts[id];
        }

        /// <summary>One part per editor ID (its full class name); selects the tab that shows an equal input, or
        /// adds one titled by the part's label provider.</summary>
        public IEditorPart OpenEditor(string editorID, IEditorInput input)
        {
            IEditorPart part = GetEditorPart(editorID);
            if (part == null)
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(editorID)).First(t => t != null);
                _parts[editorID] = part = (IEditorPart)Activator.CreateInstance(type, editorID);
            }
            Control view = part.CreatePartControl(input);
            UFIDATagPage page = EditorsContrainer.TabPages.OfType<UFIDATagPage>()
                .FirstOrDefault(p => p.Part == part && part.InputProvider.InputEquals(p.Input, input));
            if (page == null)
            {
                page = new UFIDATagPage(((ILabelProvider)part.InputProvider).GetText(input)) { Input = input, Part = part };
                page.Controls.Add(view);
                EditorsContrainer.TabPages.Add(page);
            }
            EditorsContrainer.SelectedTab = page;
            return part;
        }
    }
}
