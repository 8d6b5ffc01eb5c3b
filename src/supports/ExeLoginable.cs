/*
 * Menu entry that launches a program: CallFunction starts the process named by the run key,
 * ignores its arguments and returns null, while Login and LogOff always report false.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using System.Diagnostics;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;


	/// <summary>
	/// Summary description for ExeLoginable.
	/// </summary>
	public class ExeLoginable:ILoginable {
		private string _runKey = "";
		public ExeLoginable(string sKey) {
			_runKey = sKey;
		}

		public bool Login() {
			return false;
		}

		public bool LogOff() {
			return false;
		}

		public object CallFunction(string cMenuId, string cMenuName, string cAuthId,string cCmdLine) {
			if(_runKey!= "")
			{
				ProcessStartInfo startInfo = new ProcessStartInfo(_runKey);
				Process process = Process.Start(startInfo);
				// Process.Start may return null when it starts no new process; disposing releases
				// only the Process object, and the program keeps running.
				if (process != null)
				{
					process.Dispose();
				}
			}
			return null;
		}
	}
}
