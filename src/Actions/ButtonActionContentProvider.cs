/*
 * Supplies an action's id, text, tooltip, image, group, index and enabled and visible flags from
 * one toolbar button's info. VBAction passes the provider's own Element back into each getter,
 * which reads it as a ButtonInfoWrap. Accelerator and checked state are fixed at 0 and false.
 * Images are loaded by appending ".gif" to the button's image name.
 */
using System;
using System.Drawing;
using UFIDA.U8.Portal.Framework.Actions;
using UFIDA.U8.Portal.Common.Core;
using UFIDA.U8.Portal.Common;
using System.Windows.Forms;
using UFIDA.U8.Portal.Proxy.supports;
using UFIDA.U8.Portal.Toolbar;
using UFIDA.U8.Portal.Framework.MainFrames;
using UFIDA.U8.Portal.Framework.Internals;
using UFIDA.U8.Portal.Proxy.editors;
namespace UFIDA.U8.Portal.Proxy.Actions
{
    /// <summary>
    /// 按钮内容提供者
    /// </summary>
    public class ButtonActionContentProvider :
        UFIDA.U8.Portal.Proxy.Actions.IActionContentProvider,
        IAdaptable
    {
        /// <summary>
        /// Exposed as Element. The getters read only the element they are given, not this field.
        /// </summary>
        private UFIDA.U8.Portal.Proxy.UFPortalProxy.ButtonInfo m_ButtonInfo = null;
        
        public ButtonActionContentProvider(UFIDA.U8.Portal.Proxy.UFPortalProxy.ButtonInfo buttonInfo)
		{
            m_ButtonInfo = buttonInfo;
		}

        #region IActionContentProvider 成员

        public object Element
        {
            get { return m_ButtonInfo; }
        }

        #endregion
  
        #region IActionContentProvider 成员

        public int GetAccelerator(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
            return 0;
        }

        /// <summary>
        /// For a button whose Image is "save", the file looked up is "save.gif". A failed lookup
        /// gives null, so the action has no image.
        /// </summary>
        public Image GetImage(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
     
            return GetImage(CastToBeButtonInfoWrap(element).Image);
        }

        private Image GetImage(string id)
        {
            try
            {
                return IconManager.GetImage(id + ".gif");
            }
            catch (Exception exc)
            {
                // The message box shows the missing file name and the inner stack trace. The
                // action is still built, without an image.
                Exception exception = new Exception("无法找到图标文件"+id + ".gif",exc);
                MessageBox.Show(exception.Message + exc.StackTrace);
                return null;
            }
        }
        public string GetID(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
           
            return CastToBeButtonInfoWrap(element).ID;
        }

        public string GetText(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
        
            return CastToBeButtonInfoWrap(element).Caption;
        }

        public string GetToolTipText(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
        
            return CastToBeButtonInfoWrap(element).Tooltip;
        }

        /// <summary>
        /// Returns the ACTIONSET value as stored, without the upper-casing that
        /// ActionController.GetAction applies when it chooses the action class.
        /// </summary>
        public string GetActionGroup(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);

            return TagDecoder.GetTagValue("ACTIONSET", CastToBeButtonInfoWrap(element).Tag);
        }

        public bool IsChecked(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
            
            return false;
        }


        public bool IsEnabled(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
           
            return CastToBeButtonInfoWrap(element).Enabled;
        }

        public bool IsVisible(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
         
            return CastToBeButtonInfoWrap(element).Visible;
        }
        /// <summary>
        /// The index sets the button's order on its toolbar. ToolbarManagerController places
        /// actions from 1 up to the highest index.
        /// </summary>
        public Int16 GetIndex(object element)
        {
            ShouldCastToBeButtonInfoWrap(element);
            return CastToBeButtonInfoWrap(element).Index;
        }
        #endregion

        #region IAdaptable 成员

        /// <summary>
        /// Returns this provider for any requested type.
        /// </summary>
        public object GetAdapter(Type targetType)
        {
            return this;
        }

        #endregion
   
        private void ShouldCastToBeButtonInfoWrap(object element)
        {
        }

        /// <summary>
        /// The as cast yields null for any element that is not a ButtonInfoWrap. The getters then
        /// throw a NullReferenceException when they read its members.
        /// </summary>
        private ButtonInfoWrap CastToBeButtonInfoWrap(object element)
        {
            return element as ButtonInfoWrap;
        }

		private bool IsNotNull(object element)
		{
			return !IsNull(element);
		}

		private bool IsNull(object element)
		{
			return element == null;
		}
    }
}
