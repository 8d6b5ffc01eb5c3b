/*
 * Toolbar control that widens with its content: it starts 22 high and 10 wide with auto-size on,
 * and grows by each added control's width. It also holds the toolbar subject and form handle
 * registered on it.
 */
namespace UFIDA.U8.Portal.Proxy.MagicLibrary
{
	using System;
	using System.Windows.Forms;
	using Crownwood.DotNetMagic.Controls;

	using UFIDA.U8.Portal.Proxy.supports;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;

	/// <summary>
	/// Summary description for BacchusToolControl.
	/// </summary>
	public class BacchusToolControl:Crownwood.DotNetMagic.Controls.ToolControl
	{
		public IntPtr _handle;


		private ToolbarSubjectWrap _tsb;
		public BacchusToolControl()
			:base()
		{
			this.Height=22;
			base.EnableAutoSize = true;
			this.Width=10;
		}


		public void RegisterToolbarSubject(ToolbarSubjectWrap tsb)
		{
			_tsb = tsb;
		}



		public void RegisterFormHandle(IntPtr handle)
		{
			_handle = handle;
		}


		public ToolbarSubjectWrap ToolbarSubject
		{
			get
			{
				return _tsb;
			}
		}

		public IntPtr FormHandle
		{
			get{return _handle;}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);
			// The width only grows here; for example 10 plus a 23-wide button gives 33, and
			// removing a control does not shrink it.
			this.Width = this.Width+ e.Control.Width;
		}

	}
}
