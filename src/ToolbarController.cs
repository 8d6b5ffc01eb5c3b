/*
 * Registers button commands with the ToolbarManager instance and builds Bacchus tool controls from
 * its toolbars. Each command goes under the toolbar type named by its TOOLBARTYPE tag and the
 * toolbar keyed by its ACTIONSET tag. When controls are built, each toolbar of the requested type
 * becomes one control, holding a command for each matching action entry and bound to the
 * controller's input.
 */
using System;
using System.Collections;
using UFIDA.U8.Portal.Toolbar;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports;
using Crownwood.DotNetMagic.Controls;
using UFIDA.U8.Portal.Proxy.MagicLibrary;
using UFIDA.U8.Portal.Framework.Internals;
namespace UFIDA.U8.Portal.Proxy
{
    public class ToolbarController
    {
        private VBFormInput _input = null;
        public ToolbarController(VBFormInput input)
        {
            _input = input;

        }

        /// <summary>
        /// Each value must be a BacchusButtonCommand; the keys are not read.
        /// </summary>
        public void AddButtonstoManager(Hashtable buttons)
        {
            IDictionaryEnumerator ie = buttons.GetEnumerator();
            while (ie.MoveNext())
            {
                try
                {
                    ActionController ac = new ActionController((BacchusButtonCommand)ie.Value);
                    ToolbarManager tm = ToolbarManager.GetInstance();
                    ToolbarEntry tentry
                        = tm.GetToolbar(GetToolbarTypebyStr(ac.TOOLBARTYPE), ac.ActionSet);
                    tentry.ToolbarActions.AddToolbarActionEntry(ac.ToolbarActionEntry);
                }
                catch (Exception exc)
                {
                    // An exception ends the loop, and entries already registered stay in the
                    // manager.
                    throw exc;
                }
            }

        }

        /// <summary>
        /// Same as GetToolbars, using the active form's handle as the filter.
        /// </summary>
        public ToolControl[] GetActiveToolbars(Type toolbarType, int activeFormHandle)
        {
            return GetToolbars(toolbarType, activeFormHandle);
        }
        public ToolControl[] GetToolbars(Type toolbarType)
        {
            return GetToolbars(toolbarType, 0);
        }

        /// <summary>
        /// A handle of 0 keeps every action entry; any other handle keeps only the entries
        /// registered for that form. The array holds one control per toolbar, in the table's
        /// enumeration order.
        /// </summary>
        public ToolControl[] GetToolbars(Type toolbarType, int handle)
        {
            ToolbarManager tm = ToolbarManager.GetInstance();
            ToolbarTable toolbars = tm.GetToolbars(toolbarType);
            IDictionaryEnumerator ie = toolbars.GetEnumerator();
            ToolControl[] result = new ToolControl[toolbars.Count];
            int index = 0;
            while (ie.MoveNext())
            {

                result[index++] = CreateToolControl((ToolbarEntry)ie.Value, handle);

            }
            return result;
        }

        private ToolControl CreateToolControl(ToolbarEntry entry, int handle)
        {
            BacchusToolControl bttc = new BacchusToolControl();
            // Controls get the subject and form handle of the controller's input.
            if (_input != null)
            {
                bttc.RegisterToolbarSubject(_input.ToolbarSubject);
                bttc.RegisterFormHandle(new IntPtr(_input.VBFormDescriptor.Handle));
            }
            bttc.Name = entry.EntryID;
            // The width grows by 100 for each command added, so a toolbar with three matching
            // commands is 310 wide.
            bttc.Width = 10;
            IDictionaryEnumerator ie = entry.ToolbarActions.GetEnumerator();
            while (ie.MoveNext())
            {

                // Each command gets the input's toolbar subject, so _input must be set whenever an
                // entry matches.
                if (((ToolbarActionEntry)ie.Value).FormHandle == handle || handle == 0)
                {
                    BacchusButtonCommand bbc = new BacchusButtonCommand((ToolbarActionEntry)ie.Value, _input.ToolbarSubject);
                    bttc.Commands.Add(bbc);
                    bttc.Width += 100;
                }
            }
            return bttc;
        }
        private ToolControl CreateToolControl(ToolbarEntry entry)
        {
            return CreateToolControl(entry, 0);
        }

        /// <summary>
        /// The name must match one of the four exactly, including case. Any other value, null
        /// included, throws TypeNotFoundException.
        /// </summary>
        private Type GetToolbarTypebyStr(string sType)
        {
            Type retType = null;
            switch (sType)
            {
                case "PortalToolbar":
                    retType = typeof(UFIDA.U8.Portal.Toolbar.PortalToolbar);
                    break;

                case "StandardToolbar":
                    retType = typeof(UFIDA.U8.Portal.Toolbar.StandardToolbar);
                    break;

                case "WorkbenchToolbar":
                    retType = typeof(UFIDA.U8.Portal.Toolbar.WorkbenchToolbar);
                    break;
                case "WorksheetToolbar":
                    retType = typeof(UFIDA.U8.Portal.Toolbar.WorksheetToolbar);
                    break;
                default:
                    throw new TypeNotFoundException("无法找到此类型:" + sType 
                        + ",此类型不存在或为空!");
            }
            return retType;
        }
        /// <summary>
        /// Thrown by GetToolbarTypebyStr for an unknown toolbar type name.
        /// </summary>
        public class TypeNotFoundException : Exception
        {
            public TypeNotFoundException(string name)
                : base(name)
            { }
        }
    }
}
