/*
 * Holds a control manager and a VB form input. Its click handler takes a BacchusButtonCommand as
 * sender and raises that command's ButtonInfo on the input's toolbar subject, and AddActions does
 * nothing.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using System;
	using System.Collections;
	using UFIDA.U8.Portal.Proxy.editors;
	using UFIDA.U8.Portal.Proxy.MagicLibrary;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;
	/// <summary>
	/// Summary description for CommandContainer.
	/// </summary>
	/// 
	public class CommandContainer {
		private IControlManager _controlManager;
		private VBFormInput _input;
		/// <summary>
		/// Although input is passed by ref, only the reference is stored, and the caller's variable
		/// is not reassigned.
		/// </summary>
		public CommandContainer(IControlManager controlManager,ref VBFormInput input) {
			_controlManager = controlManager;
			_input = input;
		}
		
		public IControlManager ControlManager {
			get {
				return _controlManager;
			}
		}
		
		public VBFormInput VBFormInput {
			get {
				return _input;
			}
		}
		
		
		public void AddActions(Hashtable actions) {
		 
		}
		private void command_Click(object sender, System.EventArgs e) {
			// The sender must be a BacchusButtonCommand, and the input's ToolbarSubject is null
			// until initVBSupport has run on it.
			ButtonInfo btnInfo = ((BacchusButtonCommand)sender).ButtonInfo;
			_input.ToolbarSubject.RaiseButtonClickEvent(ref btnInfo);
		}

	}
}
