/*
 * Editor part that keeps one docked Panel per input. CreatePartControl reuses the panel already
 * made for an input, or builds a new one and registers that input's action table with the VB
 * toolbar advisor. Either way, the panel becomes the current viewer. Resizes of any of its panels
 * are relayed through the Resize event.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Proxy.Actions;

namespace UFIDA.U8.Portal.Proxy.editors
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class VoucherEditor : EditorPart
	{
		public event EventHandler Resize;
		public const String ID = "UFIDA.U8.Portal.Proxy.editors.VoucherEditor";
		
		private Panel viewer = null;
		private Hashtable _viewers = null;
		public VoucherEditor(string text):base(ID)
		{			
			this.Text = text;
			InputProvider = new VoucherEditorInputProvider();
			ToolBarAdvisor = new VBToolBarAdvisor();
			_viewers = new Hashtable();
		}
		public override Control CreatePartControl(object input) {
			// The keys are the input objects themselves, compared by Hashtable through Equals and
			// the hash code.
			if(_viewers.ContainsKey(input))
			{
				viewer = _viewers[input] as Panel;
			}
			else
			{
				// A new input must be a VBFormInput, because its Actions table is added to the
				// advisor's collection under the same input key.
				viewer = new Panel();
				viewer.Name = this.Text;
				viewer.Dock = DockStyle.Fill;
				viewer.Resize += new EventHandler(viewer_Resize);
				(this.ToolBarAdvisor.Actions as VBActionCollection).Add(input, ((VBFormInput)input).Actions);
				
				_viewers.Add(input,viewer);
			}
				
			return viewer;
		}

		/// <summary>
		/// Handle of the panel from the latest CreatePartControl call; before the first call viewer
		/// is null.
		/// </summary>
		public IntPtr ContrainerHandle
		{
			get
			{
				return viewer.Handle;
			}
		}
		private void viewer_Resize(object sender, EventArgs e)
		{
			if(Resize != null) Resize(sender,e);
		}
	}


}
