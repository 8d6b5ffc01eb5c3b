/*
 * A plain Hashtable under its own type name, with no members of its own.
 */
namespace UFIDA.U8.Portal.Proxy.supports{
	using System.Collections;


	using UFIDA.U8.Portal.Proxy.UFPortalProxy;



	public class BusinessCollection:Hashtable{
		public BusinessCollection() {
		}
	}
}
