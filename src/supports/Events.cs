/*
 * Declares the event types shared by the proxy supports: the kind of a button change and the
 * delegate that reports it, the delegates that carry a wrapped business's form events to handlers
 * with a form descriptor or editor ID passed by ref, and the marshalled layout of a WM_COPYDATA
 * payload.
 */
using System;
using System.Runtime.InteropServices;
using UFIDA.U8.Portal.Proxy.supports.vb;

namespace UFIDA.U8.Portal.Proxy.supports
{
    /// <summary>
    /// 按钮变化的类型
    /// </summary>
    public enum ButtonChangeType
    {
        Any,
        Add,
        Modify,
        Remove
    }

    /// <summary>
    /// btns holds the buttons that the change of kind changeType concerns.
    /// </summary>
    public delegate void ButtonsChange(ButtonChangeType changeType, ButtonInfoCollection btns);

    /// <summary>
    /// editorHandle is passed by ref so that the handler can write the handle of the editor window
    /// back to the caller.
    /// </summary>
    public delegate void ShowInEditorEx(string editorID, ref int editorHandle);

    /// <summary>
    /// vbfdw is passed by ref, so a handler can change the descriptor the caller sees after the
    /// event; the same holds for the register and attach events.
    /// </summary>
    public delegate void CreateFormEnvEventHandler(VBBusinessWrap wrap, string sKey, ref VBFormDescriptorWrap vbfdw);

    public delegate void RegisterFormEventHandler(VBBusinessWrap wrap, string sKey, ref VBFormDescriptorWrap vbfdw);

    public delegate void AttachFormEventHandler(VBBusinessWrap wrap, string sKey, ref VBFormDescriptorWrap vbfdw);

    /// <summary>
    /// sEditorID is passed by ref, so a handler can swap the editor in which the form is shown.
    /// </summary>
    public delegate void ShowInEditorEventHandler(VBBusinessWrap wrap, string sKey, ref string sEditorID);

    /// <summary>
    /// WM_COPYDATA 的数据结构，lpData 为 ANSI 字符串
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CopyDataStruct
    {
        public IntPtr dwData;
        public int cbData;
        /// <summary>
        /// The string is marshalled as a null-terminated ANSI string, and cbData is a separate
        /// field that this struct does not fill from it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }
}
