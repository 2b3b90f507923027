// Stand-in helper: finds and calls MonoBehaviour messages (Awake, Update, SendMessage ...) by reflection, cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new();

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var m)) return m;
            var all = new List<MethodInfo>();
            for (var t = type; t != null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.ContainsGenericParameters) all.Add(mi);
            m = all.Find(x => x.GetParameters().Length == 0) ?? all.Find(x => x.GetParameters().Length == 1);
            return cache[(type, name)] = m;
        }

        internal static object Call(MonoBehaviour target, string name) => Send(target, name, null, true, false);

        internal static object Send(MonoBehaviour target, string name, object arg, bool startCoroutine = true, bool withArg = true)
        {
            var m = Find(target.GetType(), name);
            if (m == null || !withArg && m.GetParameters().Length > 0) return null;
            try
            {
                var ps = m.GetParameters();
                object r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
                if (startCoroutine && r is IEnumerator e) target.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }
    }
}
