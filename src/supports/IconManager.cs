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
		/// The image id is ignored; every call loads a new bitmap of ICON_ADD from the program
		/// folder, and the caller owns it.
		/// </summary>
		public static Image GetImage(string imageID)
		{

			string path = (AppDomain.CurrentDomain.BaseDirectory + ICON_ADD);
			return new Bitmap(path);
		}		
	}


}
