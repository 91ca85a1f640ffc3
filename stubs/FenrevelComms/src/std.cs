// Stands in for the C++ standard library containers the native comms library hands to its callbacks
// (std::string, std::vector<char>, std::map<int, int>). Strings and vectors own a buffer on the
// native heap; the map keeps its entries in a sorted tree.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace std
{
    /// <summary>
    /// std::string: UTF-8 bytes with a terminating zero. A zeroed value is the empty string.
    /// </summary>
    internal unsafe struct basic_string
    {
        private sbyte* _ptr;
        private ulong _size;

        internal static basic_string From(string value)
        {
            var result = new basic_string();
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            fixed (byte* p = bytes)
            {
                result.assign((sbyte*)p, (ulong)bytes.Length);
            }
            return result;
        }

        internal sbyte* c_str()
        {
            return _ptr;
        }

        internal ulong size()
        {
            return _size;
        }

        internal void assign(sbyte* s, ulong count)
        {
            Destructor();
            _ptr = (sbyte*)Marshal.AllocHGlobal((IntPtr)(long)(count + 1));
            Buffer.MemoryCopy(s, _ptr, (long)count, (long)count);
            _ptr[count] = 0;
            _size = count;
        }

        public override string ToString()
        {
            return _size == 0 ? string.Empty : new string(_ptr, 0, (int)_size, Encoding.UTF8);
        }

        internal void Destructor()
        {
            Marshal.FreeHGlobal((IntPtr)_ptr);
            _ptr = null;
            _size = 0;
        }
    }

    /// <summary>
    /// std::vector&lt;char&gt;.
    /// </summary>
    internal unsafe struct vector_char_tag
    {
        private sbyte* _first;
        private ulong _size;

        internal sbyte* data()
        {
            return _first;
        }

        internal ulong size()
        {
            return _size;
        }

        internal void assign(sbyte* first, ulong count)
        {
            Destructor();
            _first = (sbyte*)Marshal.AllocHGlobal((IntPtr)(long)count);
            Buffer.MemoryCopy(first, _first, (long)count, (long)count);
            _size = count;
        }

        internal byte[] ToArray()
        {
            var result = new byte[_size];
            Marshal.Copy((IntPtr)_first, result, 0, result.Length);
            return result;
        }

        internal void Destructor()
        {
            Marshal.FreeHGlobal((IntPtr)_first);
            _first = null;
            _size = 0;
        }
    }

    /// <summary>
    /// std::map&lt;int, int&gt;: the tree is kept behind a handle.
    /// </summary>
    internal struct map_int_int
    {
        private IntPtr _tree;

        internal static map_int_int Create()
        {
            return new map_int_int { _tree = GCHandle.ToIntPtr(GCHandle.Alloc(new SortedDictionary<int, int>())) };
        }

        internal SortedDictionary<int, int> Tree => (SortedDictionary<int, int>)GCHandle.FromIntPtr(_tree).Target;

        /// <summary>
        /// Like std::map::insert, an existing key keeps its value.
        /// </summary>
        internal void insert(int key, int value)
        {
            if (!Tree.ContainsKey(key))
            {
                Tree.Add(key, value);
            }
        }

        internal void Destructor()
        {
            GCHandle.FromIntPtr(_tree).Free();
            _tree = IntPtr.Zero;
        }
    }
}
