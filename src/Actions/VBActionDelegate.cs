/*
 * Forwards a toolbar action to its VB toolbar subject. Run ignores anything that is not a VBAction
 * or that has no subject; otherwise it casts the action's content element to ButtonInfo and raises
 * the click on the subject with it. One shared instance is created on first read of Instance.
 */
namespace UFIDA.U8.Portal.Proxy.Actions{
	using System.Windows.Forms;
	using UFIDA.U8.Portal.Common;
	using UFIDA.U8.Portal.Common.Core;


	using UFIDA.U8.Portal.Proxy.editors;

	using UFIDA.U8.Portal.Proxy.UFPortalProxy;


	using UFIDA.U8.Portal.Proxy.supports;
	using UFIDA.U8.Portal.Framework.Actions;	
	using UFIDA.U8.Portal.Framework.MainFrames;



	/// <summary>
	/// Summary description for VBActionDelegate.
	/// </summary>
	public class VBActionDelegate:IActionDelegate
	{
		private static IActionDelegate instance = null;
		#region IActionDelegate Members

		public static IActionDelegate Instance
		{
			get
			{
				if (instance == null)
					instance = new VBActionDelegate();
				return instance;
			}
		}

		public void Run(IAction action)
		{
			if (!(action is VBAction)) return;
			VBAction vbAction = action as VBAction;
			if (vbAction.ToolbarSubject == null) return;		
			// If the element is not a ButtonInfo, btnInfo is null, and that null is what the
			// subject receives.
			ButtonInfo btnInfo = vbAction.ActionContentProvider.Element as ButtonInfo;
			vbAction.ToolbarSubject.RaiseButtonClickEvent(ref btnInfo);
		}

		/// <summary>
		/// Selection changes have no effect on VB actions.
		/// </summary>
		public void SelectionChanged(IAction action, ISelection selection)
		{			
		}

		#endregion
	}
}
