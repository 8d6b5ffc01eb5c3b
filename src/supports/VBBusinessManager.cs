/*
 * Creates COM business objects through one shared business proxy and files them in lists by task
 * key, so a later lookup by that key returns every business created for it. All state is static:
 * the private constructor builds the proxy and its own business (Business) when the class first
 * loads, getNewBusiness rebuilds the proxy if Destroy cleared it, and Destroy also terminates every
 * process named UFPortalProxy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using System.Collections;
using UFIDA.U8.Portal.Proxy.editors;
using System.Diagnostics;

namespace UFIDA.U8.Portal.Proxy.supports
{
    public class VBBusinessManager
    {
        private static UFPortalProxy.Business _business;

        private static UFPortalProxy.BusinessProxy _businessproxy;

        /// <summary>
        /// The static initializer runs the private constructor; Destroy sets this to null so the
        /// property getters build a new instance.
        /// </summary>
        private static VBBusinessManager _instance = new VBBusinessManager();

        private static Hashtable _businesses = new Hashtable();


        private VBBusinessManager()
        {
            _businessproxy = new UFPortalProxy.BusinessProxyClass();
            _business = _businessproxy.GetNewBusiness();
            _businesses = new Hashtable();
        }

        public static UFPortalProxy.Business Business
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new VBBusinessManager();

                }

                return _business;
            }
        }

        public static VBBusinessWrap getNewBusiness()
        {

            if (_businessproxy == null)
            {
                _businessproxy = new BusinessProxyClass();
            }

            return new VBBusinessWrap(_businessproxy.GetNewBusiness());



        }
        /// <summary>
        /// Appends to the list for key, so adding the same business twice stores it twice; writing
        /// the list back also stores a list that was just created. A null table is recreated first.
        /// </summary>
        public static void addBusiness(string key, VBBusinessWrap business)
        {
            ArrayList businesses;
            if (_businesses == null)
            {
                _businesses = new Hashtable();
            }
            if (_businesses.ContainsKey(key))
            {
                businesses = (ArrayList)_businesses[key];

            }
            else
            {
                businesses = new ArrayList();
            }
            businesses.Add(business);
            _businesses[key] = businesses;




        }

        /// <summary>
        /// Flattens every key's list into one array; the key order follows Hashtable enumeration,
        /// not insertion order.
        /// </summary>
        public static VBBusinessWrap[] getBusinesses()
        {

            ArrayList all = new ArrayList();
            foreach (ArrayList list in _businesses.Values)
            {
                all.AddRange(list);
            }

            VBBusinessWrap[] businesses = new VBBusinessWrap[all.Count];
            all.CopyTo(businesses);

            return businesses;


        }
       


        /// <summary>
        /// Returns a copy, so callers cannot change the registered list through it; an unknown key
        /// yields an empty array, not null.
        /// </summary>
        public static VBBusinessWrap[] getBusinesses(string key)
        {

            if (_businesses.ContainsKey(key))
            {
                ArrayList list = (ArrayList)_businesses[key];
                VBBusinessWrap[] businesses = new VBBusinessWrap[list.Count];
                list.CopyTo(businesses);
                return businesses;
            }
            else
            {
                return new VBBusinessWrap[0];
            }


        }

        /// <summary>
        /// After Destroy, reading this creates a new manager, whose constructor builds a fresh
        /// proxy and business and also empties the business table.
        /// </summary>
        public static BusinessProxy BusinessProxy
        {

            get
            {
                if (_instance == null)
                {
                    _instance = new VBBusinessManager();

                }

                return _businessproxy;
            }
        }


        public static void CloseForm(object input, ref short Cancel, ref short UnloadMode)
        {

        }

        /// <summary>
        /// Clears the static references before killing the proxy processes, so the next
        /// getNewBusiness or BusinessProxy call builds a new proxy; the business table is left as
        /// it is. GetProcessesByName matches every process with that name on the machine.
        /// </summary>
        public static void Destroy()
        {
            _business = null;
            _businessproxy = null;
            _instance = null;

            Process[] ps= Process.GetProcessesByName("UFPortalProxy");
            foreach (Process p in ps)
            {
                p.Kill();
                p.Dispose();
            }

        }



    }
}
