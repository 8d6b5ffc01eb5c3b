/*
 * Observer attached to a toolbar subject. On update it reads the subject's last button and, if
 * there is one, maps an add through the VB-to-portal change-type switch. Click raising and a debug
 * hook exposing the button count are passed through to the subject wrapper. Each observer gets a
 * new GUID, returned by toGuid.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using System;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;


	/// <summary>
	/// Summary description for BacchusObserver.
	/// </summary>
	public delegate void ButtonChangeEx(ButtonChangeType changeType,ButtonInfo btnInfo);
	public class BacchusObserver:_Observer {
		Guid _guid;
		_Subject _tlbSubject;
		ButtonInfo _btnInfo;
		public event ButtonChangeEx ButtonChangeEx;


		public BacchusObserver(_Subject s) {			
			_guid = Guid.NewGuid();
			_tlbSubject = s ;
			initEvents();
		}

		public BacchusObserver(_ToolbarSubject s) {
			
			_guid = Guid.NewGuid();
			// The _ToolbarSubject must actually be a ToolbarSubjectWrap, or this cast throws.
			_tlbSubject =(ToolbarSubjectWrap)s;
			initEvents();
		}

		public void initEvents()
		{
		}

		#region IBacchusObserver 成员
		/// <summary>
		/// Like debugResult and update, this needs _tlbSubject to be a ToolbarSubjectWrap.
		/// </summary>
		public void RaiseButtonClickEvent(ref ButtonInfo btnInfo)
		{
			((ToolbarSubjectWrap)_tlbSubject).RaiseButtonClickEvent(ref btnInfo);
		}

		public string toGuid() {
			return _guid.ToString();
		}

		public object debugResult(ref string sFlag) {			
			// The match ignores case, so "ButtonCount" returns the count, and any other flag
			// returns null.
			if(sFlag.ToLower() == "buttoncount")
			{
				return ((ToolbarSubjectWrap)_tlbSubject).get_ButtonCount();
			}
			return null;
		}

		public void Initialize(ref _Subject s) {
		}

		#endregion



		#region IObserver 成员
		public void update() {

			// Indices are 1-based, so passing the count reads the last button.
			int nBtns=((ToolbarSubjectWrap)_tlbSubject).get_ButtonCount();
			_btnInfo = ((ToolbarSubjectWrap)_tlbSubject).get_Buttons(ref nBtns);

			if(_btnInfo != null)
			{
				_tlbSubject_ButtonChange(VBButtonChangeType.vbButtonAdded,(string)_btnInfo.Key.Clone(),(string)_btnInfo.Caption.Clone());
			}

		}

		#endregion
		private void _tlbSubject_ButtonChange(VBButtonChangeType changeType, string sKey, object vVal) {
			ButtonChangeType tmpType;
			// VB change types map one to one onto Add, Modify and Remove, while vbUnknown and any
			// unlisted value become Any.
			switch (changeType) {
				case VBButtonChangeType.vbUnknown:					
					tmpType = ButtonChangeType.Any;
					break;
				case VBButtonChangeType.vbButtonAdded:
					tmpType = ButtonChangeType.Add;
					break;
				case VBButtonChangeType.vbButtonChanged:
					tmpType = ButtonChangeType.Modify;
					break;
				case VBButtonChangeType.vbButtonDeleted:
					tmpType = ButtonChangeType.Remove;
					break;
				default:
					tmpType = ButtonChangeType.Any;
					break;
			}
		}

		private void BacchusObserver_ButtonChangeEx(VBButtonChangeType changeType, ButtonInfo btnInfo) {
			ButtonChangeType tmpType;
			switch (changeType) {
				case VBButtonChangeType.vbUnknown:					
					tmpType = ButtonChangeType.Any;
					break;
				case VBButtonChangeType.vbButtonAdded:
					tmpType = ButtonChangeType.Add;
					break;
				case VBButtonChangeType.vbButtonChanged:
					tmpType = ButtonChangeType.Modify;
					break;
				case VBButtonChangeType.vbButtonDeleted:
					tmpType = ButtonChangeType.Remove;
					break;
				default:
					tmpType = ButtonChangeType.Any;
					break;
			}
			// The event is raised with no null check, so it needs at least one subscriber.
			ButtonChangeEx(tmpType,btnInfo);
		}

	}
}
