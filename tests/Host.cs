/*
 * Gives the tests one portal main frame that they all share. The frame runs on its own STA thread,
 * and every call that touches it goes through Run, which marshals onto that thread with
 * Control.Invoke. The static constructor runs the first time any test reads a Host member. It sets
 * the connection environment variable and the icons path first, then starts the UI thread, waits
 * until the frame is shown, and logs in. OpenForm and InputOf build on LoggedInTask and WaitFor to
 * open a demo form through a task and find the editor input that belongs to it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Demo;
using UFIDA.U8.Portal.Framework.Internals;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.supports;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Does the host's part as a portal does: one main frame on its own UI thread, shared by every test (the
    /// toolbar controller of the first task stays bound to it), logged in as the portal logs in. Message boxes
    /// are closed and counted, since nobody is there to press OK.
    /// </summary>
    static class Host
    {
        public const string Buttons = "add,Add,ACTIONSET=IEdit&&&TOOLBARTYPE=PortalToolbar&&&POSITION=1,1,add;"
            + "save,Save,ACTIONSET=ICommon&&&TOOLBARTYPE=PortalToolbar&&&POSITION=2,3,save;-;"
            + "copy,Copy,ACTIONSET=icommon&&&TOOLBARTYPE=PortalToolbar&&&POSITION=3,2,edit;"
            + "query,Query,ACTIONSET=ISearch&&&TOOLBARTYPE=PortalToolbar&&&POSITION=4,4,query;"
            + "delete,Delete,ACTIONSET=IDeal&&&TOOLBARTYPE=PortalToolbar&&&POSITION=5,5,delete";

        /// <summary>
        /// The folder is the test assembly's directory plus "icons", with a trailing slash. Icon
        /// names such as "add" are looked up there, and a name with no matching file brings up a
        /// message box.
        /// </summary>
        public static readonly string Icons = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Host).Assembly.Location), "icons") + "/";
        public static readonly MainFrameForm Frame;
        /// <summary>
        /// The timer on the UI thread increments this and test threads read it, so it uses
        /// Interlocked.
        /// </summary>
        private static int messageBoxes;

        static Host()
        {
            // This must be set before DoLogin runs, because DoLogin returns false without it (see
            // TaskTests).
            Environment.SetEnvironmentVariable("PORTAL_CONNSTRING", "Server=localhost");
            Portal.ICONS_PATH = Icons;
            ManualResetEvent ready = new ManualResetEvent(false);
            MainFrameForm frame = null;
            Thread ui = new Thread(() =>
            {
                frame = new MainFrameForm();
                // The event is set only once the frame is shown, so Frame already has a handle and
                // Invoke works when the constructor goes on.
                frame.Shown += (s, e) => ready.Set();
                // Polls every 100 ms on the UI thread. ToArray snapshots the matching forms,
                // because Close changes Application.OpenForms while it is being enumerated.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        Interlocked.Increment(ref messageBoxes);
                        box.Close();
                    }
                };
                timer.Start();
                Application.Run(frame);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            Frame = frame;
            Run(() => Login.DoLogin());
        }

        public static int MessageBoxes => messageBoxes;

        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread, then casts the boxed result
        /// back to T.
        /// </summary>
        public static T Run<T>(Func<T> call) => (T)Frame.Invoke(call);

        public static void Run(Action call) => Frame.Invoke(call);

        /// <summary>
        /// Checks the condition on the UI thread up to 200 times, sleeping 50 ms on the calling
        /// thread between tries, so about 10 s in all. The UI thread keeps pumping during the
        /// sleeps, then TimeoutException is thrown.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                if (Run(condition))
                    return;
                Thread.Sleep(50);
            }
            throw new TimeoutException();
        }

        public static UFIDATagPage Page => (UFIDATagPage)Frame.EditorsContrainer.SelectedTab;

        public static Task LoggedInTask(string taskKey, string objectKey)
        {
            // The task is bound to Frame. The object key and subsystem "DP" must be set before
            // TaskManager.Login reads them.
            Task task = Run(() => TaskManager.Instance.GetTask(taskKey, Frame));
            task.ExecuteObjectKey = objectKey;
            task.SubSysID = "DP";
            Run(() => TaskManager.Login(task));
            return task;
        }

        /// <summary>Calls the demo module's menu function, as a portal menu does, and waits for its form.</summary>
        public static VoucherForm OpenForm(string taskKey, string menuName, string cmdLine = Buttons)
        {
            Task task = LoggedInTask(taskKey, "Demo.Voucher");
            // Counting the forms first lets the wait tell a newly opened form from older ones left
            // open by earlier tests. The wait also requires the newest form's title to equal
            // menuName.
            int forms = Run(() => Application.OpenForms.OfType<VoucherForm>().Count());
            TaskManager.CallFunction(task, "M01", menuName, "A01", cmdLine, false);
            WaitFor(() => Application.OpenForms.OfType<VoucherForm>().Count() > forms && Application.OpenForms.OfType<VoucherForm>().Last().Text == menuName);
            return Run(() => Application.OpenForms.OfType<VoucherForm>().Last());
        }

        public static VBFormInput InputOf(VoucherForm form)
        {
            // Matches the descriptor handle against the form's handle as an int. First throws if
            // no tab page holds that form.
            return Run(() => Frame.EditorsContrainer.TabPages.OfType<UFIDATagPage>().Select(p => (VBFormInput)p.Input)
                .First(i => i.VBFormDescriptor.Handle == form.Handle.ToInt32()));
        }
    }
}
