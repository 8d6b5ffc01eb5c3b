/*
 * Stand-in for the sign-in component (clsLogin). It signs an operator in with the connection string of the
 * PORTAL_CONNSTRING setting (an environment variable); without that setting every login fails.
 */
using System;
using System.Collections;

namespace SelsaRo.U8.Framework.Login.UI
{
    public class LoginInfo
    {
        public string ConnString { get; set; }
    }

    public class clsLogin
    {
        private LoginInfo _loginInfo;
        private readonly Hashtable _subLogins = new Hashtable();

        /// <summary>The token of the signed-in operator; null until a login succeeds.</summary>
        public string userToken { get; private set; }

        public bool login(string user)
        {
            string connString = Environment.GetEnvironmentVariable("PORTAL_CONNSTRING");
            _loginInfo = string.IsNullOrEmpty(connString) ? null : new LoginInfo { ConnString = connString };
            userToken = _loginInfo == null ? null : user + ":" + Guid.NewGuid();
            return _loginInfo != null;
        }

        public bool SubLogin(string user)
        {
            if (_loginInfo == null)
                return false;
            _subLogins[user] = _loginInfo;
            return true;
        }

        public LoginInfo GetLoginInfo()
        {
            return _loginInfo;
        }

        public object GetSubLoginInfo(string user)
        {
            return _subLogins[user];
        }
    }
}
