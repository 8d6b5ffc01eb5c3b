/*
 * Exercises login, the task and run-object registry, menu function calls and the VBBusinessManager
 * registry through the shared Host. The managers are static and stay alive across tests, so each
 * test uses its own task key (J2, J3, J3exe, J4, J12 and others) to keep its entries apart. The
 * assembly attribute in Host.cs makes the tests run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using SelsaRo.U8.Framework.Login.UI;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.supports;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using Xunit;

namespace Tests
{
    public class TaskTests
    {
        [Fact]
        public void J1_DoLogin_LogsInOperatorDP_AndGivesTheConnectionString()
        {
            // DoLogin runs on the UI thread. The connection string it reports is the value Host
            // put in PORTAL_CONNSTRING.
            Assert.True(Host.Run(() => Login.DoLogin()));
            Assert.Equal("Server=localhost", Login.ConnString);
            Assert.NotNull(LoginAssister.GetSubLogonObjectState());
            Assert.NotNull(((clsLogin)Login.LoginObject).userToken);
        }

        [Fact]
        public void J1_DoLogin_WithoutTheSignInSetting_IsFalse()
        {
            // Clears the variable so DoLogin returns false. The finally block restores it and logs
            // in again, so later tests still find a logged-in portal.
            Environment.SetEnvironmentVariable("PORTAL_CONNSTRING", null);
            try
            {
                Assert.False(Host.Run(() => Login.DoLogin()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PORTAL_CONNSTRING", "Server=localhost");
                Host.Run(() => Login.DoLogin());
            }
        }

        [Fact]
        public void J2_GetTask_FilesOneBusinessUnderTheKey_WithThePortalWindow()
        {
            Task task = Host.Run(() => TaskManager.Instance.GetTask("J2", Host.Frame));

            // A second GetTask with the same key returns the same task, and only one business is
            // filed under that key. The business's portal window is the frame handle as an int.
            Assert.Same(task, Host.Run(() => TaskManager.Instance.GetTask("J2", Host.Frame)));
            VBBusinessWrap business = Assert.Single(VBBusinessManager.getBusinesses("J2"));
            Assert.Equal(Host.Run(() => Host.Frame.Handle.ToInt32()), business.get_PortalHwnd());
        }

        [Fact]
        public void J3_Login_ModuleKey_LogsTheSubsystemInBeforeTheModule()
        {
            // LoggedInTask sets subsystem "DP". Both the module's DllLoginable and the business
            // proxy then carry "DP", and Login on the task succeeds.
            Task task = Host.LoggedInTask("J3", "Demo.Voucher");

            DllLoginable login = Assert.IsType<DllLoginable>(TaskManager.Instance.GetRunObject("Demo.Voucher", "J3"));
            Assert.Equal("DP", login.SubSysID);
            Assert.Equal("DP", ((BusinessProxyClass)VBBusinessManager.BusinessProxy).SubSysID);
            Assert.True(task.Login());
        }

        [Fact]
        public void J3_Login_ExeKey_GivesAnExeLoginable_ThatDoesNotLogIn()
        {
            // A key ending in ".exe" gives an ExeLoginable. Its Login returns false, yet the task
            // stays registered under its key.
            Task task = Host.LoggedInTask("J3exe", "/bin/notepad.exe");

            Assert.IsType<ExeLoginable>(TaskManager.Instance.GetRunObject("/bin/notepad.exe", "J3exe"));
            Assert.False(task.Login());
            Assert.Same(task, Host.Run(() => TaskManager.Instance.GetTask("J3exe", Host.Frame)));
        }

        [Fact]
        public void GetLoginObject_OnlyALowerCaseExeEnding_IsAProgram()
        {
            VBBusinessWrap business = VBBusinessManager.getNewBusiness();

            // Only the lower-case ending "tool.exe" gives ExeLoginable; "TOOL.EXE" gives
            // DllLoginable.
            Assert.IsType<ExeLoginable>(business.GetLoginObject("tool.exe"));
            Assert.IsType<DllLoginable>(business.GetLoginObject("TOOL.EXE"));
        }

        [Fact]
        public void J4_CallFunction_ExeKey_StartsThatProgram()
        {
            // The marker file is deleted straight away, so if it exists later, the started program
            // must have written it.
            string marker = Path.GetTempFileName();
            File.Delete(marker);
            string program = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");
            // The program is a shell script with an .exe name, made executable through chmod, so
            // this test needs a Unix-like system with /bin/sh.
            File.WriteAllText(program, "#!/bin/sh\necho started > " + marker + "\n");
            Process.Start("chmod", "+x " + program).WaitForExit();
            Task task = Host.LoggedInTask("J4exe", program);

            TaskManager.CallFunction(task, "M01", "Tool", "A01", "", false);

            // Polls for up to about 10 s, as the program starts on its own.
            Host.WaitFor(() => File.Exists(marker));
        }

        [Fact]
        public void J4_CallFunction_ModuleKey_RunsTheModuleWithTheMenuArguments()
        {
            Demo.VoucherForm form = Host.OpenForm("J4", "J4 order");

            Assert.Equal("J4 order", Host.Run(() => form.Text));
            // The default button line has five buttons and one separator, which the form counts as
            // six.
            Assert.Equal(6, form.Buttons.Count);
        }

        [Fact]
        public void J12_Registry_ListsCopiesByKey_AndRebuildsTheProxyAfterDestroy()
        {
            VBBusinessWrap first = VBBusinessManager.getNewBusiness();
            VBBusinessManager.addBusiness("J12", first);
            VBBusinessManager.addBusiness("J12", VBBusinessManager.getNewBusiness());
            VBBusinessWrap[] copy = VBBusinessManager.getBusinesses("J12");
            // getBusinesses hands out a copy, so clearing copy[0] leaves the registry's first
            // entry in place.
            copy[0] = null;

            Assert.Same(first, VBBusinessManager.getBusinesses("J12")[0]);
            Assert.Equal(2, VBBusinessManager.getBusinesses("J12").Length);
            Assert.Contains(first, VBBusinessManager.getBusinesses());
            // An unknown key gives an empty array, not null.
            Assert.Empty(VBBusinessManager.getBusinesses("none"));

            BusinessProxy proxy = VBBusinessManager.BusinessProxy;
            // Destroy drops the proxy, and the next read of BusinessProxy builds a new one.
            VBBusinessManager.Destroy();
            Assert.NotSame(proxy, VBBusinessManager.BusinessProxy);
            Assert.NotNull(VBBusinessManager.Business);
        }
    }
}
