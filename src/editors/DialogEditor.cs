/*
 * Form that meets IEditorPart with no advisors, input provider or part control, since those
 * members return null, and Id always returns the fixed ID. When a FormHandle is set, OnLoad places
 * the form inside that window through WindowAdaptor.ShowIn before the base load runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Proxy.supports;

namespace UFIDA.U8.Portal.Proxy.editors
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class DialogEditor : System.Windows.Forms.Form,IEditorPart
	{
		public string _text = "";
		private UFIDA.U8.Portal.Framework.MainFrames.ISite _site;
		private IntPtr _handle;
		private System.ComponentModel.Container components = null;

		public const String ID = "UFIDA.U8.Portal.Proxy.editors.DialogEditor";
		public DialogEditor(string text)
		{			
			// _text is set before InitializeComponent, which writes the window caption through
			// base.Text, so the two hold different values.
			_text = text;
			_site = new Site();
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public IntPtr FormHandle
		{
			get{return _handle;}
			set{_handle = value;}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Size = new System.Drawing.Size(300,300);			
			base.Text = "DialogEditor";
		}
		#region IEditorPart Members

		public IActionBarAdvisor MenuBarAdvisor
		{
			get
			{
				return null;
			}
		}

		public IEditorInputProvier InputProvider
		{
			get
			{
				return null;
			}
		}

		public Control CreatePartControl(object input)
		{
			return null;
		}

		public IActionBarAdvisor StatusBarAdvisor
		{
			get
			{
				return null;
			}
		}

		public string Id
		{
			get
			{
				return ID;
			}
			// The setter ignores the value, so Id stays the ID constant.
			set
			{
			}
		}

		public IActionBarAdvisor ToolBarAdvisor
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Hides Form.Text: it reads and writes only _text, and the window caption set in
		/// InitializeComponent is not changed.
		/// </summary>
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		public UFIDA.U8.Portal.Framework.MainFrames.ISite Site
		{
			get
			{
				return _site;
			}
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			// A zero handle means there is no host window, and the form loads without ShowIn.
			if (_handle != IntPtr.Zero)
			{
				WindowAdaptor.ShowIn(_handle,this.Handle);
			}
			base.OnLoad (e);
		}
	}
}
