/*
 * Typed view over TableBase whose indexer returns a key's entry as IEditorInput, or null when the
 * stored value is some other type.
 */
namespace UFIDA.U8.Portal.Proxy.supports {
	using UFIDA.U8.Portal.Common;
	using UFIDA.U8.Portal.Framework.MainFrames;

	/// <summary>
	/// Summary description for EditorInputTable.
	/// </summary>
	public class EditorInputTable:TableBase {
		public EditorInputTable() {
		}

		public IEditorInput this[string key] {
			get {
				return base[key] as IEditorInput;
			}
		}
	}
}
