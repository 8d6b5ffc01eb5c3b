/*
 * The four action classes here differ from VBAction only by type. ToolbarManagerController uses
 * that type's full name as the toolbar key and for the dock position, so the class chosen from
 * ACTIONSET decides which toolbar shows the button. VBActionCollection keeps a Hashtable of
 * actions for each form input.
 */
using System.Collections;
using UFIDA.U8.Portal.Proxy.editors;
namespace UFIDA.U8.Portal.Proxy.Actions
{
	/// <summary>
	/// 编辑类操作的集合
	/// </summary>
	public class EditAction:VBAction
	{
        public EditAction(IActionContentProvider actionContentProvider)
            : base(actionContentProvider)
        {
        }

        public EditAction(UFIDA.U8.Portal.Framework.Actions.IActionDelegate actionDelegate, IActionContentProvider actionContentProvider)
            : base(actionDelegate, actionContentProvider)
        {  
           
        }
	}

	public class CommonAction:VBAction
	{

        public CommonAction(IActionContentProvider actionContentProvider)
            : base(actionContentProvider)
        {
        }

        public CommonAction(UFIDA.U8.Portal.Framework.Actions.IActionDelegate actionDelegate, IActionContentProvider actionContentProvider)
            : base(actionDelegate, actionContentProvider)
        {
             
        }
	}

	public class DealAction:VBAction
	{

        public DealAction(IActionContentProvider actionContentProvider)
            : base(actionContentProvider)
        {
        }

        public DealAction(UFIDA.U8.Portal.Framework.Actions.IActionDelegate actionDelegate, IActionContentProvider actionContentProvider)
            : base(actionDelegate, actionContentProvider)
        {
            
        }
	}

	public class SearchAction:VBAction
	{
        public SearchAction(IActionContentProvider actionContentProvider)
            : base(actionContentProvider)
        {
        }

        public SearchAction(UFIDA.U8.Portal.Framework.Actions.IActionDelegate actionDelegate, IActionContentProvider actionContentProvider)
            : base(actionDelegate, actionContentProvider)
        {
           
        }
	}

	/// <summary>
	/// Outer keys are VBFormInput objects, and each value is a Hashtable of that input's actions.
	/// </summary>
	public class VBActionCollection:Hashtable 
	{
		///<summary>
		///添加新的动作集合到集合中
		///input   为当前的编辑器控制器
		///key     作为动作集合唯一标示,该项不能重复
		///value   为动作集合
		///</summary>
		public void Add(VBFormInput input,object key,object value)
		{
			// Hashtable.Add throws ArgumentException if the key is already in this input's table,
			// so an action key may appear only once per input.
			if(ContainsKey(input))
			{
				Hashtable table=(Hashtable)this[input];
				table.Add(key,value);
			}
			else   //不存在
			{
				Hashtable table=new Hashtable();
				table.Add(key,value);
				// Resolves to the Add(VBFormInput, Hashtable) overload below, which stores the new
				// inner table.
				Add(input,table);	
			}
		}

		///<summary>
		///添加新的动作集合到集合中
		///input   为当前的编辑器控制器
		///actions 为动作集合
		///</summary>
		public void Add(VBFormInput input ,Hashtable actions)
		{
			// Unlike the other overload, this replaces an existing input's table as a whole rather
			// than adding to it.
			if(ContainsKey(input))
			{
				base[input]=actions;
			}
			else  //不存在
			{
				base.Add(input,actions);
			}
		}
        public Hashtable this[VBFormInput input]
        {
            get
            {
                // Yields null for an input that has no entry.
                return (Hashtable)base[input];
            }
        }
	}
}
