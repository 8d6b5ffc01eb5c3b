/*
 * Stand-in for the commercial UltraWinToolbars: a toolbars manager holding button tools by key and toolbars
 * that list tool keys. The visible toolbars show in the manager's container as rows of buttons (by DockedRow,
 * then DockedColumn), redrawn when the portal is idle and something changed; a click raises the tool's ToolClick.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum ToolDisplayStyle { ImageAndText }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class ToolClickEventArgs : EventArgs
    {
    }

    public class Appearance
    {
        public Image Image { get; set; }
    }

    public class AppearancesSmall
    {
        public Appearance Appearance { get; } = new Appearance();
    }

    public class SharedProps
    {
        public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
        public string Caption { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public string ToolTipText { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class ButtonTool
    {
        public ButtonTool(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public object Tag { get; set; }
        public SharedProps SharedProps { get; } = new SharedProps();

        /// <summary>
        /// ToolClick is raised on the tool itself here, with arguments that carry nothing; in
        /// UltraWinToolbars the event belongs to UltraToolbarsManager, and its arguments name the
        /// clicked tool.
        /// </summary>
        public event ToolClickEventHandler ToolClick;

        internal string State => string.Join("/", RuntimeHelpers.GetHashCode(this), Key, SharedProps.Caption, SharedProps.ToolTipText, SharedProps.Enabled,
            SharedProps.Visible, SharedProps.AppearancesSmall.Appearance.Image?.GetHashCode());

        internal ToolStripButton CreateButton()
        {
            return new ToolStripButton(SharedProps.Caption, SharedProps.AppearancesSmall.Appearance.Image,
                (s, e) => ToolClick?.Invoke(this, new ToolClickEventArgs()))
            {
                Name = Key,
                ToolTipText = SharedProps.ToolTipText,
                Enabled = SharedProps.Enabled,
                Visible = SharedProps.Visible,
                DisplayStyle = ToolStripItemDisplayStyle.ImageAndText
            };
        }
    }

    public class ToolsCollection : KeyedCollection<string, ButtonTool>
    {
        public bool Exists(string key) => Contains(key);

        public new void Remove(ButtonTool tool) => Remove(tool.Key);

        protected override string GetKeyForItem(ButtonTool tool) => tool.Key;
    }

    /// <summary>The keys of a toolbar's tools, in order.</summary>
    public class ToolbarToolsCollection : List<string>
    {
        public void AddTool(string key) => Add(key);
    }

    public class UltraToolbar
    {
        public UltraToolbar(string key)
        {
            Key = key;
        }

        public string Key { get; }
        public ToolbarToolsCollection Tools { get; } = new ToolbarToolsCollection();
        public bool Visible { get; set; } = true;
        public int DockedRow { get; set; }
        public int DockedColumn { get; set; }
    }

    public class ToolbarsCollection : KeyedCollection<string, UltraToolbar>
    {
        public bool Exists(string key) => Contains(key);

        public UltraToolbar AddToolbar(string key)
        {
            UltraToolbar toolbar = new UltraToolbar(key);
            Add(toolbar);
            return toolbar;
        }

        protected override string GetKeyForItem(UltraToolbar toolbar) => toolbar.Key;
    }

    public class UltraToolbarsManager
    {
        private readonly Control _container;
        private string _shown = "";

        public UltraToolbarsManager(Control container)
        {
            _container = container;
            Application.Idle += (s, e) => Render();
        }

        public ToolsCollection Tools { get; } = new ToolsCollection();
        public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();

        private void Render()
        {
            List<IGrouping<int, UltraToolbar>> rows = Toolbars.Where(t => t.Visible).OrderBy(t => t.DockedRow)
                .ThenBy(t => t.DockedColumn).GroupBy(t => t.DockedRow).ToList();
            string state = string.Join("|", rows.SelectMany(row => row.Select(t => row.Key + ":" +
                string.Join(",", t.Tools.Where(Tools.Contains).Select(key => Tools[key].State)))));
            if (state == _shown || _container.IsDisposed)
                return;
            _shown = state;
            _container.Controls.Clear();
            foreach (IGrouping<int, UltraToolbar> row in rows)
            {
                ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
                foreach (UltraToolbar toolbar in row)
                {
                    if (strip.Items.Count > 0)
                        strip.Items.Add(new ToolStripSeparator());
                    strip.Items.AddRange(toolbar.Tools.Where(Tools.Contains).Select(key => (ToolStripItem)Tools[key].CreateButton()).ToArray());
                }
                _container.Controls.Add(strip);
                strip.BringToFront();
            }
            _container.Height = _container.Controls.Cast<Control>().Sum(c => c.Height);
        }
    }
}
