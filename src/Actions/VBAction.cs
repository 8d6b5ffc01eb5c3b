/*
 * Makes a retargetable framework action and copies its id, image, text, tooltip, checked, enabled
 * and visible state and toolbar index once from a content provider. The id goes to the base
 * constructor, and the rest is copied when ActionContentProvider is set. Later changes to the
 * button are not seen until the provider is set again.
 */
using System;
using UFIDA.U8.Portal.Framework.Actions;
using UFIDA.U8.Portal.Proxy.supports;

namespace UFIDA.U8.Portal.Proxy.Actions
{
    public class VBAction : UFIDA.U8.Portal.Framework.Actions.RetargetAction
    {
        private IActionContentProvider m_ActionContentProvider = null;
        private Int16 _index = 0;

        public IActionContentProvider ActionContentProvider
        {
            get { return m_ActionContentProvider; }

            // Setting null stores null but leaves the values copied earlier in place.
            set
            {
                m_ActionContentProvider = value;
                ReInitBase(value);
            }
        }

        private void ReInitBase(IActionContentProvider actionContentProvider)
        {
            if (actionContentProvider == null)
                return;
            Accelerator = actionContentProvider.GetAccelerator(actionContentProvider.Element);
            Image = actionContentProvider.GetImage(actionContentProvider.Element);
            Text = actionContentProvider.GetText(actionContentProvider.Element);
            ToolTipText = actionContentProvider.GetToolTipText(actionContentProvider.Element);
            IsChecked = actionContentProvider.IsChecked(actionContentProvider.Element);
            IsEnabled = actionContentProvider.IsEnabled(actionContentProvider.Element);
            IsVisible = actionContentProvider.IsVisible(actionContentProvider.Element);
            _index = actionContentProvider.GetIndex(actionContentProvider.Element);
        }

        private ToolbarSubjectWrap m_ToolbarSubjectWrap = null;

        public ToolbarSubjectWrap ToolbarSubject
        {
            get { return m_ToolbarSubjectWrap; }
            set { m_ToolbarSubjectWrap = value; }
        }

        /// <summary>
        /// The provider must be non-null, since its id is read before the constructor body runs.
        /// This overload passes no delegate.
        /// </summary>
        public VBAction(IActionContentProvider actionContentProvider)
            : base(actionContentProvider.GetID(actionContentProvider.Element), null)
        {
            ActionContentProvider = actionContentProvider;
        }

        public VBAction(IActionDelegate actionDelegate, IActionContentProvider actionContentProvider)
            : base(actionContentProvider.GetID(actionContentProvider.Element), actionDelegate)
        {
            ActionContentProvider = actionContentProvider;
        }

        /// <summary>
        /// Toolbar position, read by ToolbarManagerController. It is 0 unless the provider gave
        /// another value.
        /// </summary>
        public Int16 Index
        {
            get { return _index; }
        }
    }
}
