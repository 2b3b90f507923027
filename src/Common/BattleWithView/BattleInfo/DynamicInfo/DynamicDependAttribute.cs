/*
 * Tags a field with a depend slot index and an optional method name; several fields may share one
 * index, as the point and member fields of the actions do.
 */
using System;

namespace Battle
{
    public class DynamicDependAttribute : Attribute
    {
        public DynamicDependAttribute(int index, string initialMethodName = null)
        {
            this._index = index;
            this._initialMethodName = initialMethodName;
        }


        private int _index;
        public int index { get { return this._index; } }
        private string _initialMethodName;
        public string initialMethodName { get { return this._initialMethodName; } }
    }
}
