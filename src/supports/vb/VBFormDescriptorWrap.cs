/*
 * Pairs a VBFormDescriptor with a key it does not itself hold. The title, handle and name are read
 * live from the descriptor, and equality is defined by these three values together with the key.
 */
using UFIDA.U8.Portal.Proxy.UFPortalProxy;

namespace UFIDA.U8.Portal.Proxy.supports.vb
{
    public class VBFormDescriptorWrap
    {
        private VBFormDescriptor _vbFormDescriptor;
        private string _key;

        public override bool Equals(object obj)
        {
            // Null, or any object that is not a VBFormDescriptorWrap, is never equal.
            if (obj == null || !(obj is VBFormDescriptorWrap))
                return false;
            else
            {
                VBFormDescriptorWrap right = (VBFormDescriptorWrap)obj;
                // Two wrappers around different descriptors are equal when the handle, key, name
                // and title all match. Reading these properties throws if either descriptor is
                // null.
                if (right.Handle == Handle
                    && right.Key == Key && right.Name == Name && right.Title == Title)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

        }
        public VBFormDescriptorWrap(VBFormDescriptor vbFormDescriptor)
        {
            _vbFormDescriptor = vbFormDescriptor;
        }

        /// <summary>
        /// Replacing the descriptor changes what Title, Handle and Name return, but Key stays the
        /// same.
        /// </summary>
        public VBFormDescriptor FormDescriptor { get => _vbFormDescriptor; set => _vbFormDescriptor = value; }
        public string Title
        {
            get
            {
                return _vbFormDescriptor.Title;
            }
        }

        public int Handle
        {
            get
            {
                return _vbFormDescriptor.Handle;
            }
        }

        public string Name
        {
            get
            {
                return _vbFormDescriptor.Name;
            }
        }

        /// <summary>
        /// Key is stored only on the wrapper and is set by whoever creates it.
        /// </summary>
        public string Key { get => _key; set => _key = value; }
    }
}
