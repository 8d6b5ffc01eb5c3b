/*
 * Stand-in for the host portal's toolbar registry: toolbar entries filed by toolbar type and entry ID, each with
 * the action entries of the forms' buttons, and the decoder of button tags ("NAME=value" pieces joined by "&&&").
 */
using System;
using System.Collections;
using UFIDA.U8.Portal.Common;
using UFIDA.U8.Portal.Framework.Actions;

namespace UFIDA.U8.Portal.Toolbar
{
    public class PortalToolbar
    {
    }

    public class StandardToolbar
    {
    }

    public class WorkbenchToolbar
    {
    }

    public class WorksheetToolbar
    {
    }

    public class ToolbarConst
    {
        /// <summary>The icon files of the portal's images, by image name.</summary>
        public class IconConst
        {
            public static string add = "add.gif";
            public static string edit = "edit.gif";
            public static string save = "save.gif";
            public static string delete = "delete.gif";
            public static string query = "query.gif";
        }
    }

    public static class TagDecoder
    {
        /// <summary>The value of the piece NAME=value whose name matches in any case; "" when there is none.</summary>
        public static string GetTagValue(string name, string tag)
        {
            foreach (string piece in tag.Split(new[] { "&&&" }, StringSplitOptions.None))
            {
                int equals = piece.IndexOf('=');
                if (equals > 0 && string.Equals(piece.Substring(0, equals), name, StringComparison.OrdinalIgnoreCase))
                    return piece.Substring(equals + 1);
            }
            return "";
        }
    }

    public class ToolbarActionEntry
    {
        public ToolbarActionEntry(string id, int formHandle, IActionDelegate actionDelegate)
        {
            ID = id;
            FormHandle = formHandle;
        }

        public string ID { get; }
        public int FormHandle { get; }
    }

    /// <summary>The action entries of a toolbar, one per form and button ID.</summary>
    public class ToolbarActionTable : Hashtable
    {
        public void AddToolbarActionEntry(ToolbarActionEntry entry)
        {
            this[entry.FormHandle + ":" + entry.ID] = entry;
        }
    }

    public class ToolbarEntry
    {
        public ToolbarEntry(string entryID)
        {
            EntryID = entryID;
        }

        public string EntryID { get; }
        public ToolbarActionTable ToolbarActions { get; } = new ToolbarActionTable();
    }

    /// <summary>The toolbar entries of one toolbar type, by entry ID.</summary>
    public class ToolbarTable : TableBase
    {
    }

    public class ToolbarManager
    {
        private static ToolbarManager instance;
        private readonly Hashtable _toolbars = new Hashtable();

        public static ToolbarManager GetInstance()
        {
            return instance ?? (instance = new ToolbarManager());
        }

        public ToolbarTable GetToolbars(Type toolbarType)
        {
            if (!_toolbars.ContainsKey(toolbarType))
                _toolbars[toolbarType] = new ToolbarTable();
            return (ToolbarTable)_toolbars[toolbarType];
        }

        public ToolbarEntry GetToolbar(Type toolbarType, string entryID)
        {
            ToolbarTable toolbars = GetToolbars(toolbarType);
            if (!toolbars.ContainsKey(entryID))
                toolbars.Add(entryID, new ToolbarEntry(entryID));
            return (ToolbarEntry)toolbars[entryID];
        }
    }
}
