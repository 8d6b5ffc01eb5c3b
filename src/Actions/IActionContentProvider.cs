/*
 * Declares how each part of an action is read from an element passed to every getter, apart from
 * the Element property that the provider itself exposes.
 */
using System;
using System.Drawing;

namespace UFIDA.U8.Portal.Proxy.Actions
{
    /// <summary>
    /// 动作内容提供者：从一个元素（按钮）取出动作的各项内容。
    /// </summary>
    public interface IActionContentProvider
    {
        /// <summary>
        /// This is the provider's own element; each getter still takes its element as an argument,
        /// so the two need not be the same object.
        /// </summary>
        object Element { get; }
        int GetAccelerator(object element);
        Image GetImage(object element);
        string GetID(object element);
        string GetText(object element);
        string GetToolTipText(object element);
        string GetActionGroup(object element);
        bool IsChecked(object element);
        bool IsEnabled(object element);
        bool IsVisible(object element);
        Int16 GetIndex(object element);
    }
}
