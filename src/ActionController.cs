/*
 * Wraps a toolbar button in two ways. Built from a button command, it reads the POSITION,
 * ACTIONSET, ID and TOOLBARTYPE values from the command's tag and makes a ToolbarActionEntry,
 * which ToolbarController registers with the ToolbarManager. Built from a form input, GetAction
 * turns button info into a VBAction subclass chosen by the tag's ACTIONSET value and gives it the
 * input's toolbar subject.
 */
using System;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.supports;
using UFIDA.U8.Portal.Proxy.MagicLibrary;
using UFIDA.U8.Portal.Toolbar;
using UFIDA.U8.Portal.Framework.Actions;
using UFIDA.U8.Portal.Proxy.Actions;
namespace UFIDA.U8.Portal.Proxy
{
    /// <summary>
    /// ActionController 的摘要说明。
    /// Action组件包装器
    /// </summary>
    public class ActionController
    {
        /// <summary>
        /// Set only by the first constructor. The tag-reading properties and ToolbarActionEntry
        /// dereference it, so they need a controller built from a button command.
        /// </summary>
        private MagicLibrary.BacchusButtonCommand _bacchusButtonCommand;
        private editors.VBFormInput _input = null;
        public ActionController(MagicLibrary.BacchusButtonCommand bbc)
        {
            _bacchusButtonCommand = bbc;
        }

        public ActionController(UFIDA.U8.Portal.Proxy.editors.VBFormInput input)
        {
            _input = input;
        }

		/// <summary>
		/// Picks the action class from the upper-cased ACTIONSET tag, so "iEdit" and "IEDIT" both
		/// give an EditAction, and an unlisted value gives a plain VBAction. Every class shares
		/// VBActionDelegate.Instance and a content provider over the same button, which supplies
		/// the action's id, text and state.
		/// </summary>
		public UFIDA.U8.Portal.Framework.Actions.IAction GetAction(ButtonInfoWrap btnInfo)
		{
			IAction ia = null;
			UFIDA.U8.Portal.Proxy.Actions.IActionContentProvider iacp = new UFIDA.U8.Portal.Proxy.Actions.ButtonActionContentProvider(btnInfo);

			if (btnInfo != null)
			{
				string groupName = TagDecoder.GetTagValue("ACTIONSET", btnInfo.Tag).ToUpper();
				switch (groupName)
				{
					case "IEDIT"://编辑
						ia = new UFIDA.U8.Portal.Proxy.Actions.EditAction(UFIDA.U8.Portal.Proxy.Actions.VBActionDelegate.Instance, iacp);
						break;
					case "ICOMMON"://常用
						ia = new UFIDA.U8.Portal.Proxy.Actions.CommonAction(UFIDA.U8.Portal.Proxy.Actions.VBActionDelegate.Instance, iacp);
						break;
					case "ISEARCH"://查询
						ia = new UFIDA.U8.Portal.Proxy.Actions.SearchAction(UFIDA.U8.Portal.Proxy.Actions.VBActionDelegate.Instance, iacp);
						break;
					case "IDEAL"://单据
						ia = new UFIDA.U8.Portal.Proxy.Actions.DealAction(UFIDA.U8.Portal.Proxy.Actions.VBActionDelegate.Instance, iacp);
						break;
					default:
						ia = new UFIDA.U8.Portal.Proxy.Actions.VBAction(UFIDA.U8.Portal.Proxy.Actions.VBActionDelegate.Instance, iacp);
						break;
				}
			}
			// No button gives no action, and a controller built from a button command has no input.
			if (ia != null && _input != null)
				(ia as UFIDA.U8.Portal.Proxy.Actions.VBAction).ToolbarSubject = _input.ToolbarSubject;
			return ia;
		}	

        public UFIDA.U8.Portal.Toolbar.ToolbarActionEntry ToolbarActionEntry
        {
            get
            {
                // Builds a new entry on each read from the command's ID and form handle, with the
                // shared VBActionDelegate.
                return new UFIDA.U8.Portal.Toolbar.ToolbarActionEntry(_bacchusButtonCommand.ID,_bacchusButtonCommand.FormHandle,Actions.VBActionDelegate.Instance);
            }
           
        }

        public int Position
        {
            get
            {
                // int.Parse throws a FormatException when the POSITION value is not an integer.
                return int.Parse(UFIDA.U8.Portal.Toolbar.TagDecoder.GetTagValue("POSITION", _bacchusButtonCommand.Tag));
            }
        }

        public string ActionSet
        {
            get
            {
                return UFIDA.U8.Portal.Toolbar.TagDecoder.GetTagValue("ACTIONSET", _bacchusButtonCommand.Tag);
            }
        }

        public string ID
        {
            get
            {
                return UFIDA.U8.Portal.Toolbar.TagDecoder.GetTagValue("ID", _bacchusButtonCommand.Tag);
            }
        }

        public string TOOLBARTYPE
        {
            get
            {
                return UFIDA.U8.Portal.Toolbar.TagDecoder.GetTagValue("TOOLBARTYPE", _bacchusButtonCommand.Tag);
            }
        }
    }
}
