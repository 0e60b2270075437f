/*
 * Composes two member accessors into one path through an intermediate object: accessor2 reads that
 * object from the root, and accessor1 then gets or sets its member on it. A small internal
 * exception type that carries a message is also defined.
 */
using System;
using System.Reflection.Emit;

namespace FastDynamicMemberAccessor
{
    internal sealed class NestedMemberAccessor : IMemberAccessor
    {
        private readonly IMemberAccessor accessor1, accessor2;
        internal NestedMemberAccessor(IMemberAccessor accessor1, IMemberAccessor accessor2)
        {
            this.accessor1 = accessor1; this.accessor2 = accessor2;
        }
        public object Get(object obj)
        {
            return accessor1.Get(accessor2.Get(obj));
        }
        public void Set(object obj, object value)
        {
            accessor1.Set(accessor2.Get(obj), value);
        }
    }
    internal class NullReferenceAccessException : Exception
    {
        internal NullReferenceAccessException(string message) : base(message) { }
    }
}
