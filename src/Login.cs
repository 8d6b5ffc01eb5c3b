/*
 * Runs the login through LoginAssister. On success it logs into the business proxy with the user
 * token, the login info and the "DP" sub-login info.
 */
using UFIDA.U8.Portal.Proxy.supports;
using SelsaRo.U8.Framework.Login.UI;

namespace UFIDA.U8.Portal.Proxy
{
    public class Login
    {
        private Login()
        {
        }
        private static object loginObject = null;
        public static string ConnString
        {
            get
            {
                // Any other kind of logon object, or none, gives an empty string.
                if (LoginObject is clsLogin)
                {
                    return (LoginObject as clsLogin).GetLoginInfo().ConnString;
                }
                return "";
            }
        }
        public static object LoginObject
        {
            get
            {
                // Reads LoginAssister's current object on each call, not the value that DoLogin
                // stores.
                return LoginAssister.GetCurrentLogonObject();
            }
        }
        public static bool DoLogin()
        {
            if (LoginAssister.DoLogin())
            {
                object oLoginInfo = LoginAssister.GetCurrentLogonObject().GetLoginInfo();
                object oSubLoginInfo = LoginAssister.GetCurrentLogonObject().GetSubLoginInfo("DP");
                loginObject = VBBusinessManager.BusinessProxy.LoginEx(LoginAssister.GetCurrentLogonObject().userToken, "", oLoginInfo, oSubLoginInfo);
                // Success needs both the LoginAssister login and a non-null result from LoginEx.
                if (loginObject != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
