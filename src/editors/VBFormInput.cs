namespace UFIDA.U8.Portal.Proxy.editors {
	using System.Collections;
	using UFIDA.U8.Portal.Framework.MainFrames;
	using UFIDA.U8.Portal.Proxy.supports;
	using UFIDA.U8.Portal.Proxy.supports.vb;
	using UFIDA.U8.Portal.Framework.Actions;
	using UFIDA.U8.Portal.Proxy.UFPortalProxy;


	public delegate void ButtonChange(object sender,ButtonChangeType changeType,IAction action);
	public class VBFormInput:IEditorInput {
		private VBFormDescriptorWrap _vbFormDescriptorWrap;
		private ToolbarSubjectWrap _tsb;
		private VBBusinessWrap _business;
		private Hashtable _actions = new Hashtable();
		private string _editorID = "";
		public event ButtonChange ButtonChange;


		public VBFormInput()
		{
		}
		public VBFormInput(VBFormDescriptorWrap vbfdw) {
			_vbFormDescriptorWrap = vbfdw;
		}


		public VBBusinessWrap Business {
			get {
				return _business;
			}
			set {
				_business = value;
			}
		}


		public VBFormDescriptorWrap VBFormDescriptor {
			get {
				return _vbFormDescriptorWrap;
			}
			set {
				_vbFormDescriptorWrap = value;
			}
		}

		public ToolbarSubjectWrap ToolbarSubject
		{
			get{return _tsb;}
		}

		public Hashtable Actions
		{
			get{return _actions;}
		}

		 public string EditorID
		{
			get{return _editorID;}
			set{_editorID = value;}
		}
		
		public string Key {
			get {
				return _vbFormDescriptorWrap.Key;
			}
		}


		/// <summary>
		/// The new subject is handed to the business object by reference before subscribing, so
		/// changes it raises during that call are not seen here.
		/// </summary>
		public void initVBSupport(Business business) {
			ToolbarSubject tsb = VBBusinessManager.BusinessProxy.GetNewToolbarSubject();
			_tsb = new ToolbarSubjectWrap(tsb);
			business.SettoolbarSubject(ref tsb);
			_tsb.ButtonsChange += new ButtonsChange(_tsb_ButtonsChange);
			_tsb.ButtonChangeEx += new ButtonChangeEx(_tsb_ButtonChangeEx);
		}

		private void _tsb_ButtonChangeEx(ButtonChangeType changeType, ButtonInfo btnInfo)
		{
			RaiseButtonChange(changeType,btnInfo);
		}

		private void RaiseButtonChange(ButtonChangeType changeType, ButtonInfo btnInfo)
		{
			// The action is looked up before the separator check, so GetAction also runs for
			// separators that are then dropped.
			ActionController controller = new ActionController(this);
			IAction action = controller.GetAction(new ButtonInfoWrap(btnInfo));
			if (btnInfo.Style == ToolButtonSyle.Separator)
			{
				//这个按钮不知道该怎么显示，过滤掉。
				return;
			}
			// Only Add stores the action and Remove takes it out, also when _tsb_ButtonsChange has
			// just stored it; Modify still notifies listeners but leaves the table as it is.
			if (changeType == ButtonChangeType.Add)
			{
				if(_actions != null)
				{
					// Keyed by action id, so a later button with the same id replaces the earlier
					// action instead of throwing.
					if(_actions.ContainsKey(action.Id))
					{
						_actions[action.Id] = action;
					}
					else
					{
						_actions.Add(action.Id,action);
					}
				}
			}
			else if (changeType == ButtonChangeType.Remove)
			{
				_actions.Remove(action.Id);
			}
			if(ButtonChange != null) 
			{
				ButtonChange(this,changeType,action);
			}
		}
		/// <summary>
		/// Each button is stored here and again in RaiseButtonChange when the change is an Add;
		/// both writes use the same id, so the result is one entry. For a Remove,
		/// RaiseButtonChange takes it out again.
		/// </summary>
		private  void _tsb_ButtonsChange(ButtonChangeType changeType,ButtonInfoCollection btns) {
			foreach (ButtonInfoWrap buttonInfo in btns) 
			{
				ActionController controller = new ActionController(this);
				IAction action = controller.GetAction(buttonInfo);		
				
				if(_actions.ContainsKey(action.Id))
				{
					_actions[action.Id] = action;
				}
				else
				{
					_actions.Add(action.Id,action);
				}
				RaiseButtonChange(changeType,buttonInfo.ButtonInfo);
			}			
		}

		/// <summary>
		/// Only drops the subject reference; the ButtonsChange handler and stored actions stay in
		/// place.
		/// </summary>
		public void Dispose()
		{
			_tsb = null;
		}
	}

}
