/*
 * Toolbar button command that mirrors one VB ButtonInfo. The constructors and UpdateButton copy
 * caption, tooltip, visibility, enabled state, icon and an action-set value from it onto the
 * button. A click raises the button click on the toolbar subject wrapper. The button can be given
 * directly or looked up by ID on the subject, and the IActionDelegate members do nothing.
 */
namespace UFIDA.U8.Portal.Proxy.MagicLibrary
{
	using System;
	using System.Drawing;
	using Crownwood.DotNetMagic.Controls;
	using UFIDA.U8.Portal.Common;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;
	using UFIDA.U8.Portal.Toolbar;
	using UFIDA.U8.Portal.Proxy.supports;


	using UFIDA.U8.Portal.Framework.Actions;

	/// <summary>
	/// Summary description for BacchusButtonCommand.
	/// </summary>
	public class BacchusButtonCommand:Crownwood.DotNetMagic.Controls.Command.ButtonCommand, IActionDelegate
	{
		ButtonInfo _btnInfo;
		IAction _action;
		private ToolbarSubjectWrap _tsb;
		private int _formHandle;
		private string _actionSet = "";

		/// <summary>
		/// Tag prefix that marks the action-set part of a button's tag; it is matched
		/// case-insensitively.
		/// </summary>
		private const string TAG_ACTIONSET = "ACTIONSET";
		public BacchusButtonCommand(ButtonInfo btnInfo,int formHandle, ToolbarSubjectWrap tsb)
		{
			_btnInfo = btnInfo;
			_tsb = tsb;
			_formHandle = formHandle;
			UpdateBtnInfo();
		}


		/// <summary>
		/// Takes the button that the entry stands for, by its ID, from the form's toolbar subject.
		/// </summary>
		public BacchusButtonCommand(ToolbarActionEntry tbe, ToolbarSubjectWrap tsw)
		{
			_tsb = tsw;
			_formHandle = tbe.FormHandle;
			// Subject buttons are 1-based, and the loop stops at the first ID match; if nothing
			// matches, _btnInfo stays null.
			for(int i = 1; i <= tsw.get_ButtonCount() && _btnInfo == null; i++)
			{
				ButtonInfo btnInfo = tsw.get_Buttons(ref i);
				if(btnInfo.ID == tbe.ID) _btnInfo = btnInfo;
			}
			UpdateBtnInfo();
		}

		public void UpdateButton(ButtonInfo btnInfo)
		{
			_btnInfo = btnInfo;
			UpdateBtnInfo();
		}
		/// <summary>
		/// Any exception, such as a null string on the button, stops the copy at that step and is
		/// shown in a message box, so the later properties keep their old values.
		/// </summary>
		private void UpdateBtnInfo()
		{
			try{
				base.Text=(string)_btnInfo.Caption.Clone();
				base.Tooltip=(string)_btnInfo.Tooltip.Clone();
				base.Visible=_btnInfo.Visible;
				base.Enabled=_btnInfo.Enabled;
				// The button's Image string names a static field of ToolbarConst.IconConst, and
				// that field's value is the icon file loaded through IconManager; with no matching
				// name the image is left as it was.
				Type constType = typeof(ToolbarConst.IconConst);

				System.Reflection.FieldInfo[] fields = constType.GetFields();
				foreach(System.Reflection.FieldInfo field in fields)
				{
					if(field.IsStatic)
					{
						if(field.Name == _btnInfo.Image)
						{
							base.Image=IconManager.GetImage((string)field.GetValue(null));
							break;
						}
					}
				}
				// set action set.
				_actionSet = GetActionSetStr((string)_btnInfo.Tag.Clone()) ;

			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		private string GetActionSetStr(string tag)
		{
			// Splitting on the char array splits at every single '&', so the empty pieces between
			// adjacent '&' are skipped below; for example "A&&&ACTIONSET=x" gives "A", "", "",
			// "ACTIONSET=x" and returns "x".
			string[] tags = tag.Split("&&&".ToCharArray());
			foreach(string t in tags)
			{
				if(t == "") continue;
				if(t.ToUpper().StartsWith(TAG_ACTIONSET))
				{
					// Skips the prefix plus one separator character, so "ActionSet:Sales" yields
					// "Sales".
					return t.Substring(TAG_ACTIONSET.Length+1);
				}
			}
			return "";
		}

		public IAction Action
		{
			get
			{
				return _action;
			}
		}

		public string ID
		{
			get
			{
				return _btnInfo.ID;
			}
		}

		public string Tag
		{
			get
			{
				return _btnInfo.Tag;
			}
		}

		public string Key
		{
			get
			{
				return _btnInfo.Key;
			}
		}

		public string ActionSet
		{
			get{return _actionSet;}
		}
		
		public UFIDA.U8.Portal.Proxy.UFPortalProxy.ButtonInfo ButtonInfo
		{
			get{return _btnInfo;}
		}

		protected override void OnClick()
		{
			base.OnClick();
			// The stored ButtonInfo is passed by ref, so if the subject hands back a different
			// object, this command keeps that new reference.
			_tsb.RaiseButtonClickEvent(ref _btnInfo);
		}

		public int FormHandle
		{
			get
			{
				return _formHandle;
			}
		}

		#region IActionDelegate  Members


		public void Run(IAction action)
		{
		}

		public void SelectionChanged(IAction action, UFIDA.U8.Portal.Common.Core.ISelection selection)
		{
		}

		#endregion
	}
}
