/*
 * Copies a VB ButtonInfos collection into a list of ButtonInfoWrap, leaving out separators.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using System;
	using System.Collections;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;
	
	public class ButtonInfoCollection:CollectionBase {
		public ButtonInfoCollection(ButtonInfos btns)
		{
			// Any failure while reading stops the copy; items already added stay, and the error is
			// dropped.
			try
			{
				// The source collection is 1-based and indexed by short.
				for(short i = 1;i<=btns.Count;i++)
				{
					ButtonInfoWrap item =  new ButtonInfoWrap(btns.get_ButtonInfos(i));
					if (item.Style != ToolButtonSyle.Separator)
					{
						InnerList.Add(item);
					}

				}
			}
			catch(Exception e)
			{
			}
		}
	}
}
