/*
 * Nulls writable reference fields level by level while the type comes from RecycleUtil's own
 * assembly; a null argument throws at GetType.
 */
using System;
using System.Reflection;

/// <summary>
/// 回收：清空对象（到UnityEngine基类为止）声明的引用字段
/// </summary>
public class RecycleUtil
{
    public static void ClearFields(object obj)
    {
        for (Type t = obj.GetType(); t != null && t.Assembly == typeof(RecycleUtil).Assembly; t = t.BaseType)
        {
            // DeclaredOnly takes each level's own fields, so private fields of a base class are
            // cleared when that base is visited.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.FieldType.IsValueType && !f.IsInitOnly)
                {
                    f.SetValue(obj, null);
                }
            }
        }
    }
}
