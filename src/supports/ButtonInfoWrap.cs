/*
 * ButtonInfo that reads through to a wrapped ButtonInfo. String getters return "" for an empty
 * value and a clone otherwise, the other getters pass values through, and every setter does
 * nothing, so the wrapper is read-only. ButtonInfoCollection builds these, and the wrapped object
 * stays reachable through the ButtonInfo property.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using System;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;


	/// <summary>
	/// Summary description for ButtonInfoWrap.
	/// </summary>
	public class ButtonInfoWrap:ButtonInfo {
		public ButtonInfo _btnInfo = null;
		public ButtonInfoWrap(ButtonInfo btnInfo) {
			_btnInfo = btnInfo;
		}

		public UFPortalProxy.ButtonInfo ButtonInfo
		{
			get
			{
				return _btnInfo;
			}
		}

		public string Image { get {
			// A null value fails the empty check and reaches Clone, which throws; the other string
			// getters behave the same way.
			return _btnInfo.Image=="" ? "":((string)_btnInfo.Image.Clone());
		}}

		/// <summary>
		/// Takes the value by ref and ignores it, as do the other set_ methods and the Style
		/// setter.
		/// </summary>
		public void set_Image(ref string img) {
		}

		public short Index { get {
			return _btnInfo.Index;
		}}

		public int MsgDispatcherHandle { get {
			return _btnInfo.MsgDispatcherHandle;
		}}

		public void set_MsgDispatcherHandle(ref int handle) {
		}

		public string Key { get {
			return _btnInfo.Key=="" ? "":((string)_btnInfo.Key.Clone());
		}}

		public void set_Key(ref string key) {
		}

		public bool Visible { get {
			return _btnInfo.Visible;
		}}

		public void set_Visible(ref bool visible) {
		}

		public string ID { get {
			return _btnInfo.ID=="" ? "":((string)_btnInfo.ID.Clone());
		}}

		public void set_ID(ref string id) {
		}

		public string Tag { get {
			return _btnInfo.Tag=="" ? "":((string)_btnInfo.Tag.Clone());
		}}

		public void set_Tag(ref string tag) {
		}

		public string Caption { get {
			return _btnInfo.Caption=="" ? "":((string)_btnInfo.Caption.Clone());
		}}

		public void set_Caption(ref string caption) {
		}

		public string Tooltip { get {
			return _btnInfo.Tooltip=="" ? "":((string)_btnInfo.Tooltip.Clone());
		}}

		public void set_Tooltip(ref string tooltip) {
		}

		public bool Enabled { get {
			return _btnInfo.Enabled;
		}}

		public void set_Enabled(ref bool enable) {
		}

		public ToolButtonSyle Style {
			get {
				return _btnInfo.Style;
			}
			set {
			}
		}
		//add event
		public event __ButtonInfo_PropertyChangedEventHandler PropertyChanged;
	}
}
