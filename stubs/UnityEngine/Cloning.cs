// Stand-in helper: copies component fields when Object.Instantiate clones a tree (serializable kinds only: values, strings, Objects remapped into the clone, arrays, List<>).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloning
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> cache = new();

        static List<FieldInfo> Fields(Type type)
        {
            if (cache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != typeof(Component) && t != typeof(Object) && t != null; t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool stub = !t.Assembly.GetName().Name.StartsWith("Assembly-CSharp");
                foreach (var f in t.GetFields(Flags))
                    if (!f.IsInitOnly && Kept(f.FieldType) && !f.IsDefined(typeof(NonSerializedAttribute))
                        && (stub || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        list.Add(f);
            }
            return cache[type] = list;
        }

        static bool Kept(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
            || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace?.StartsWith("System") != true;

        internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType())) f.SetValue(dst, Map(f.GetValue(src), map));
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Map(na.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(Map(e, map));
                    return nl;
                // An instance of a [Serializable] class is shared by the source and the clone
                // here, while Unity's Instantiate gives the clone its own copy.
                default: return v;
            }
        }
    }
}
