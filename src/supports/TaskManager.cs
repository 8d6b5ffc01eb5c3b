/*
 * Keeps process-wide tables of tasks by task key and of login run objects by object key, reached
 * through a lazily created singleton. GetRunObject caches the first login object that a business
 * registered under the task key can supply, and GetTask creates a Task only the first time its key
 * is asked for. The static Login and CallFunction helpers forward to the task, and Login also
 * files the task in the table.
 */
using System;
using UFIDA.U8.Portal.Framework.MainFrames;

using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using VBDataType=UFIDA.U8.Portal.Proxy.UFPortalProxy;
using System.Collections;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public class TaskManager
    {
        /// <summary>
        /// The tables are static but built by the private constructor, so Instance must be read
        /// before GetRunObject can use _runObjects.
        /// </summary>
        private  static   TaskManager _instance=null;
        private static Hashtable _tasks;
        private static Hashtable _runObjects;
        private static Hashtable _subConductsLogin;

        private TaskManager()
        {
            _tasks = new Hashtable();
            _runObjects = new Hashtable();
        }

        public static TaskManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaskManager();

                }

                return _instance;
            }
        }
        /// <summary>
        /// The cache is keyed by object key only, so once found the same login object is returned
        /// for every task key. On a miss, businesses registered under taskKey are scanned in
        /// insertion order and the first non-null login object wins; only objects whose exact type
        /// is VBBusinessWrap are asked. A null result is not cached, so the next call scans again.
        /// </summary>
        public ILoginable GetRunObject(String objKey, string taskKey)
        {
            ILoginable login= null;   
           
            if (_runObjects.ContainsKey(objKey))
            {
                login = (ILoginable)_runObjects[objKey];
            }
            else
            {

                VBBusinessWrap[] businesses = VBBusinessManager.getBusinesses(taskKey);
                for (int i = 0; i < businesses.Length; i++)
                {
                    VBBusinessWrap business = businesses[i];
                    if (business.GetType() == typeof(VBBusinessWrap))
                    {
                        login = business.GetLoginObject(objKey);
                        if (login != null)
                        {
                            _runObjects[objKey] = login;
                            break;
                        }

                    }
                }



            }


            return login;
        }

        /// <summary>
        /// Constructing a Task runs its init, which creates and registers a new business for
        /// taskKey; returning the stored task for a known key keeps one business per task.
        /// </summary>
        public Task GetTask(string taskKey, IMainFrameAdvisor advisor)
        {
            if (_tasks == null)
            {
                _tasks = new Hashtable();
            }

            if (_tasks.ContainsKey(taskKey))
            {
                return (Task)_tasks[taskKey];
            }
            Task task = new Task(taskKey, advisor);

            _tasks.Add(taskKey, task);


            return task;
        }


        public static void CallFunction(Task task, string sMenuId, string sMenuName, string sAuthId, string sCmdLine, bool modal)
        {
            task.CallFunction(sMenuId, sMenuName, sAuthId, sCmdLine,modal);

        }

        /// <summary>
        /// Runs the task's login, then adds or replaces the task under its key, so a later GetTask
        /// with that key returns this instance.
        /// </summary>
        public static void Login(Task task)
        {
            task.Login();
            if (_tasks == null)
            {
                _tasks = new Hashtable();
            }
            if (_tasks.ContainsKey(task.Key))
            {
                _tasks[task.Key] = task;
            }
            else
            {
                _tasks.Add(task.Key, task);
            }

        }


        public static void ExecuteTask(Task task)
        {

        }

    }
}
