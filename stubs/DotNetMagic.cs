/*
 * Stand-in for the commercial DotNetMagic controls: a tool control that shows button commands, and the tabbed
 * editor area (one group of tabs, which is its own active leaf; a double click on a tab asks to close it).
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Controls
{
    public class Command
    {
        public class ButtonCommand
        {
            public string Text { get; set; }
            public string Tooltip { get; set; }
            public bool Visible { get; set; } = true;
            public bool Enabled { get; set; } = true;
            public Image Image { get; set; }

            /// <summary>Raised by a click on the command's button.</summary>
            protected internal virtual void OnClick()
            {
            }
        }
    }

    public class ToolControl : ToolStrip
    {
        public ToolControl()
        {
            AutoSize = false;
            Commands = new CommandCollection(this);
        }

        public bool EnableAutoSize { get; set; }
        public CommandCollection Commands { get; }
    }

    /// <summary>The commands of a tool control; each added command gets a button.</summary>
    public class CommandCollection : Collection<Command.ButtonCommand>
    {
        private readonly ToolControl _owner;

        public CommandCollection(ToolControl owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Unlike DotNetMagic's tool control, which keeps its buttons in step with its commands,
        /// this stub copies the command's text, image, tooltip, enabled and visible state only
        /// once, at insertion; a later change to the command, or its removal or replacement in the
        /// collection, leaves the button as it was.
        /// </summary>
        protected override void InsertItem(int index, Command.ButtonCommand command)
        {
            base.InsertItem(index, command);
            _owner.Items.Insert(index, new ToolStripButton(command.Text, command.Image, (s, e) => command.OnClick())
            {
                ToolTipText = command.Tooltip,
                Enabled = command.Enabled,
                Visible = command.Visible,
                DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
            });
        }
    }

    public class TabPage : System.Windows.Forms.TabPage
    {
        public TabPage(string title) : base(title)
        {
        }
    }

    public class TGCloseRequestEventArgs : CancelEventArgs
    {
        public TGCloseRequestEventArgs(TabbedGroups leaf, object control, TabPage tabPage)
        {
            TabPage = tabPage;
        }

        public TabPage TabPage { get; }
    }

    public class TabbedGroups : TabControl
    {
        public delegate void PageChangeHandler(TabbedGroups tg, TabPage tp);

        public delegate void PageCloseRequestHandler(TabbedGroups tg, TGCloseRequestEventArgs e);

        public event PageChangeHandler PageChanged;
        public event PageCloseRequestHandler PageCloseRequest;

        public TabbedGroups ActiveLeaf => this;

        public void OnPageCloseRequested(TGCloseRequestEventArgs e)
        {
            PageCloseRequest?.Invoke(this, e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            PageChanged?.Invoke(this, SelectedTab as TabPage);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!(SelectedTab is TabPage page))
                return;
            TGCloseRequestEventArgs args = new TGCloseRequestEventArgs(this, null, page);
            OnPageCloseRequested(args);
            if (!args.Cancel)
                TabPages.Remove(page);
        }
    }
}
