/*
 * The start: does the host portal's part and no more. It shows the main frame, logs in, gets a task for the
 * module key, logs the task in and calls the menu function, which opens the module's form in an editor tab.
 * Usage: Example.exe <module key> <menu name> <command line of the menu function>
 */
using System;
using System.IO;
using System.Windows.Forms;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.supports;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Portal.ICONS_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "icons") + Path.DirectorySeparatorChar;
            MainFrameForm frame = new MainFrameForm();
            frame.Shown += delegate
            {
                if (!Login.DoLogin())
                {
                    MessageBox.Show("Login failed: the sign-in setting PORTAL_CONNSTRING is missing.");
                    return;
                }
                Task task = TaskManager.Instance.GetTask("Example", frame);
                task.ExecuteObjectKey = args[0];
                task.SubSysID = "DP";
                TaskManager.Login(task);
                TaskManager.CallFunction(task, "Example01", args[1], "", args[2], false);
            };
            Application.Run(frame);
        }
    }
}
