namespace UFIDA.U8.Portal.Proxy.supports{
	using System;
	using System.Drawing;
	using Crownwood.DotNetMagic.Controls;

	/// <summary>
	/// Summary description for IconManager.
	/// </summary>
	public class IconManager {

		public const string ICON_ADD			="add_obj.gif";


		/// <summary>
		/// Every call loads a new bitmap of the icon file imageID from Portal.ICONS_PATH, and the
		/// caller owns it.
		/// </summary>
		public static Image GetImage(string imageID)
		{

			string path = (Portal.ICONS_PATH + imageID);
			return new Bitmap(path);
		}		
	}


}
