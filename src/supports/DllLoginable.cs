/*
 * Login wrapper that first logs the subsystem in through the business proxy, using SubSysID and
 * the logon object states from LoginAssister, and then calls the wrapped Login. LogOff and
 * CallFunction pass straight through.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;
	/// <summary>
	/// Summary description for DllLoginable.
	/// </summary>
	public class DllLoginable:ILoginable {
		private ILoginable _loginable;
		private string _subSysID;

		public DllLoginable(ILoginable loginable) {
			_loginable = loginable;
		}	




		public string SubSysID {
			get {
				return _subSysID;
			}
			set {
				_subSysID = value;
			}
		}

		public bool Login() {
			// SubSysID must be set before Login, or it goes to SubSysLogin as null.
			VBBusinessManager.BusinessProxy.SubSysLogin(_subSysID, "","", LoginAssister.GetLogonObjectState(), LoginAssister.GetSubLogonObjectState());
			return _loginable.Login();
		}

		public bool LogOff() {
			return _loginable.LogOff();
		}

		public object CallFunction(string cMenuId, string cMenuName, string cAuthId,string cCmdLine) {
			return _loginable.CallFunction(cMenuId,cMenuName,cAuthId,cCmdLine);
		}
	}
}
