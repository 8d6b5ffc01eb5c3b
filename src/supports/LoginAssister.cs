/*
 * Logs one shared login object in as operator "DP" and exposes that object with its main and
 * sub-login state. Every static member uses the single clsLogin instance created when the class is
 * first used, so DoLogin should run before the state getters are read.
 */
using System;
using System.Windows.Forms;
using SelsaRo.U8.Framework.Login.UI;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public class LoginAssister
    {
        private static clsLogin _loginob = new clsLogin();

        /// <summary>
        /// 创建虚操作员，操作员ID＝DP。
        /// </summary>
        public static bool DoLogin()
        {
            try
            {
                // SubLogin runs only after login returns true. A false result is returned without
                // a sub-login, and any exception is rethrown wrapped, with the original kept as
                // its inner exception.
                if (_loginob.login("DP"))
                {
                    _loginob.SubLogin("DP");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Login failed", e);
            }
        }

        public static SelsaRo.U8.Framework.Login.UI.clsLogin GetCurrentLogonObject()
        {
            return _loginob;
        } 

        public static object GetLogonObjectState()
        {
            return _loginob.GetLoginInfo();
        }

        public static object  GetSubLogonObjectState()
        {
            return _loginob.GetSubLoginInfo("DP");
        }



    }
}
