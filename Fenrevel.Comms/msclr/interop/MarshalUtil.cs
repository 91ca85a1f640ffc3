/*
 * Holds disposable nodes that own unmanaged copies of strings, and a marshal_context that disposes
 * a list of such cleanup objects together. A wchar node copies a managed string into HGlobal
 * memory as UTF-16 and hands back the pointer; disposing the node frees that memory. When the
 * context is disposed, its list is walked in insertion order.
 */
namespace msclr.interop
{
    using System;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    class context_node_base
    {
        public context_node_base()
        {
            {
            }
        }
        public static bool _Needs_Context = true;
    }
    class marshal_context
        : IDisposable
    {
        /// <summary>
        /// May hold any objects; CleanUp disposes only those that implement IDisposable and skips
        /// the rest.
        /// </summary>
        internal readonly LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<Object>();
        public marshal_context()
        {
            {
            }
        }
        void CleanUp()
        {
            IDisposable c;
            System.Collections.Generic.LinkedList<System.Object>.Enumerator e = _clean_up_list.GetEnumerator();
            // The first MoveNext guards against an empty list, in which case nothing is disposed.
            if (e.MoveNext())
            {
                do
                {
                    c = (e.Current as IDisposable);
                    if (c != null)
                    {
                        c.Dispose();
                    }

                }
                while (e.MoveNext());
            }

        }

        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

    class context_node_char
        : context_node_base
        , IDisposable
    {
        private unsafe sbyte* _ptr;

        unsafe void Release()
        {
            // Frees the char buffer through Fenrevel.Lib.delete_array, the same call the disposing
            // branch makes directly.
            Fenrevel.Lib.delete_array(_ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Fenrevel.Lib.delete_array(_ptr);
            }
            else
            {
                Release();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

    class context_node_wchar
        : context_node_base
        , IDisposable
    {
        private IntPtr _ip;
        public unsafe context_node_wchar(char** _to_object, string _from_object)
        {
            // StringToHGlobalUni returns IntPtr.Zero for a null string, so the caller receives a
            // null pointer and Release later frees nothing.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (char*)_ip.ToPointer();
        }

        void Release()
        {
            // Zero means no buffer was allocated, which happens when the source string is null.
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }

        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Release();
            }
            else
            {
                Release();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

}
