// Stand-in for UnityEngine.AssetBundle: a text file, one line per GameObject indented two spaces a level, `name Component [member=value] ... [tag=Tag] [inactive]` (member=value sets the component before it: text, numbers, enums, a,b lists; an Object-typed member gets a new one named value, a Component-typed one the component of the child at that path when there is one; member.sub=value goes deeper; a quoted "name" may hold spaces).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Read keeps a stack of open parents by indent depth and hangs each parsed line under the
    /// right one. Parse builds the object and its components, and Set fills members by reflection.
    /// Component-typed references are queued in links and bound only after the whole file is read,
    /// so a path may name a child on a later line. Resolve finds component types by simple name,
    /// searching this assembly first, and also caches a miss as null.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        internal static readonly List<AssetBundle> loaded = new();
        static readonly Dictionary<string, Type> types = new();
        static readonly List<Action> links = new();
        internal readonly List<GameObject> roots = new();
        public Object mainAsset => roots.FirstOrDefault();

        /// <summary>
        /// Returns only the root GameObjects, while Unity's LoadAll returns every asset in the
        /// bundle, components included.
        /// </summary>
        public Object[] LoadAll() => roots.ToArray();
        public void Unload(bool unloadAllLoadedObjects)
        {
            loaded.Remove(this);
            // Destroys only the parsed roots, and copies already instantiated from them stay, as
            // in Unity.
            if (unloadAllLoadedObjects) foreach (var r in roots) DestroyImmediate(r);
        }

        internal static AssetBundle Read(string path, string text)
        {
            var b = new AssetBundle { name = System.IO.Path.GetFileNameWithoutExtension(path) };
            var stack = new List<Transform>();
            foreach (var raw in text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                string body = line.TrimStart(' ');
                if (body.Length == 0 || body.StartsWith("#")) continue;
                int depth = Math.Min((line.Length - body.Length) / 2, stack.Count);
                var g = Parse(body);
                if (depth == 0) { g.building = true; b.roots.Add(g); }
                else g.transform.Attach(stack[depth - 1]);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(g.transform);
            }
            foreach (var link in links) link();
            links.Clear();
            loaded.Add(b);
            return b;
        }

        static GameObject Parse(string body)
        {
            string name;
            var tokens = new List<string>();
            if (body.StartsWith("\""))
            {
                int end = body.IndexOf('"', 1);
                name = body.Substring(1, end - 1);
                tokens.AddRange(body.Substring(end + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            else
            {
                var all = body.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int i = 1;
                while (i < all.Length && Resolve(all[i]) == null && all[i] != "inactive" && !all[i].Contains('=')) i++;
                if (i == all.Length) i = 1;
                name = string.Join(" ", all.Take(i));
                tokens.AddRange(all.Skip(i));
            }
            var g = new GameObject(name) { building = true };
            Component last = null;
            foreach (var t in tokens)
            {
                int eq = t.IndexOf('=');
                if (t.StartsWith("tag=")) g.tag = t.Substring(4);
                else if (t == "inactive") g.SetActive(false);
                else if (eq > 0 && last != null)
                    try { Set(last, t.Substring(0, eq), t.Substring(eq + 1)); }
                    catch (Exception e) { Debug.LogWarning($"AssetBundle: '{t}' on '{name}': {e.Message}"); }
                else if (Resolve(t) is Type type) last = type == typeof(Transform) ? g.transform : g.AddComponent(type);
                else Debug.LogWarning($"AssetBundle: no component type '{t}' for '{name}'");
            }
            g.building = false;
            return g;
        }

        static void Set(object target, string key, string value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            int dot = key.IndexOf('.');
            string head = dot < 0 ? key : key.Substring(0, dot);
            var f = target.GetType().GetField(head, all);
            var p = f == null ? target.GetType().GetProperty(head, all) : null;
            var type = f?.FieldType ?? p?.PropertyType;
            if (type == null) { Debug.LogWarning($"AssetBundle: {target.GetType().Name} has no '{head}'"); return; }
            object v = dot < 0 ? Parse(type, value) : (f != null ? f.GetValue(target) : p.GetValue(target)) ?? Parse(type, head);
            if (dot >= 0) Set(v, key.Substring(dot + 1), value);
            else if (v is Component stand && target is Component owner)
                links.Add(() => { if (owner.transform.Find(value)?.GetComponent(type) is Component c) { if (f != null) f.SetValue(target, c); else p.SetValue(target, c); DestroyImmediate(stand.gameObject); } });
            if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
        }

        static object Parse(Type type, string value)
        {
            if (type == typeof(string[])) return value.Split(',');
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(value) { building = true }.AddComponent(type);
            if (type.IsEnum) return Enum.Parse(type, value);
            if (!typeof(Object).IsAssignableFrom(type)) return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = value;
            return o;
        }

        static Type Resolve(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Assembly-CSharp"))
                try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
            var asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a != typeof(Object).Assembly);
            foreach (var a in asms)
            {
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                t = ts.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                if (t != null) break;
            }
            return types[name] = t;
        }
    }
}
