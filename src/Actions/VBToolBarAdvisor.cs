/*
 * Toolbar advisor whose action collection is a VBActionCollection, so that VoucherEditor can cast
 * it and register each form input's action table there.
 */
namespace UFIDA.U8.Portal.Proxy.Actions{
	using System.Windows.Forms;
	using Infragistics.Win.UltraWinToolbars;
	using UFIDA.U8.Portal.Proxy.supports;
	using UFIDA.U8.Portal.Framework.MainFrames;

	/// <summary>
	/// Summary description for VBToolbarAdvisor.
	/// </summary>
	public class VBToolBarAdvisor:ActionBarAdvisor
	{
		public VBToolBarAdvisor():base()
		{
			m_Actions = new VBActionCollection();
		}
	}
}
