/*
 * Input and label provider for voucher editors. Two inputs are equal only when they are the same
 * reference, a VBFormInput's label is its descriptor title, and image and adapter lookups return
 * null.
 */
namespace UFIDA.U8.Portal.Proxy.editors {
	using System;


	using UFIDA.U8.Portal.Common.Core;

	using UFIDA.U8.Portal.Framework.MainFrames;

	using UFIDA.U8.Portal.Proxy.UFPortalProxy;
	using UFIDA.U8.Portal.Proxy.supports;



	public class VoucherEditorInputProvider:IEditorInputProvier,ILabelProvider,IAdaptable {

		public VoucherEditorInputProvider() {
		}


		public bool InputEquals(object input1, object input2) {
			return input1 == input2;
		}

		public object GetImage(object element) {
			return null;
		}


		//implement ILabelProvider interface
		public string GetTooltipText(object element) {		
			return "Tooltip Text";
		}

		public string GetText(object element) {
			// The exact type test means that a subclass of VBFormInput gets the fixed text, not
			// its title, and a null element throws here.
			if(element.GetType() == typeof(VBFormInput))
			{
				return ((VBFormInput)element).VBFormDescriptor.Title;
			}
			else
				return "Voucher Editor Input Text";
		}

		//implement IAdaptable interface
		public object GetAdapter(Type targetType) {
			return null;
		}

	}
}
