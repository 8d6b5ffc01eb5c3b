/*
 * Gives the application's base folder and the icon folder, which defaults to an icons folder under
 * the base folder until a path is set.
 */
using System;
using UFIDA.U8.Portal.Proxy.supports;
namespace UFIDA.U8.Portal.Proxy
{
    public class Portal
    {
        private Portal()
        {

        }
        private static string _iconPath = "";
        public static string PORTAL_PATH
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory;
            }
        }
        /// <summary>
        /// 图标文件的完整路径
        /// </summary>
        public static string ICONS_PATH
        {
            get
            {
                // Setting an empty string restores the default. The default ends in a separator so
                // that a file name can be appended.
                if (_iconPath == "")
                {
                    return AppDomain.CurrentDomain.BaseDirectory + "\\icons\\";
                }
                else
                {
                    return _iconPath;
                }
            }
            set
            {
                _iconPath = value;
            }
        }
    }
}
