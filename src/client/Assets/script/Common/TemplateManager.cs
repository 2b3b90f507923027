/*
 * Loads all configuration templates from one binary file when constructed and serves them by type
 * and key. Parse builds each record by reflection and files it in templateMap under its class name
 * and a key joined from chosen properties. The getters only read that map.
 */
using System.Collections.Generic;
using System.IO;
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public class TemplateManager
{

    private MonoBehaviour ticker;

    /// <summary>
    /// Lookups use typeof(T).Name, so they match only when the class name stored in the file is the
    /// simple type name.
    /// </summary>
    private Dictionary<string, Dictionary<string, object>> templateMap;

    public TemplateManager()
    {
        Parse(Driver.GetConfigPath("config/SDATA.dat"));
    }

    /// <summary>
    /// Layout: an int32 class count; per class a type name, an int32 record count and
    /// comma-separated key property names; per record one name/value pair per non-generic property.
    /// An exception is logged with the current class and ends the parse, keeping the classes
    /// already loaded.
    /// </summary>
    private void Parse(string path)
    {
        templateMap = new Dictionary<string, Dictionary<string, object>>();
        FileStream fs = null;
        BinaryReader reader = null;
        string className = null;
        Type t = null;
        try
        {
            WWW server = new WWW(path);
            // Spins, blocking the caller, until the WWW download finishes, since the reader needs
            // the whole byte array.
            while (true)
            {
                if (server.isDone)
                {
                    MemoryStream stream = new MemoryStream(server.bytes);
                    reader = new BinaryReader(stream);
                    
                    break;
                }
            }
            int classCount = reader.ReadInt32();
            for (int q = 0; q < classCount; q++)
            {
                className = reader.ReadString();
                int length = reader.ReadInt32();
                string[] keystring = reader.ReadString().Split(new char[] { ',' });
                t = Type.GetType(className);
                PropertyInfo[] properties = t.GetProperties();
                Dictionary<string, object> templateDict = new Dictionary<string, object>();
                this.templateMap.Add(className, templateDict);
                for (int i1 = 0; i1 < length; i1++)
                {
                    object obj = Activator.CreateInstance(t);
                    for (int j = 0; j < properties.Length; j++)
                    {
                        if (properties[j].PropertyType.IsGenericType) continue;

                        string name = reader.ReadString();
                        // Each property is found by the name read from the file, so the file's
                        // order need not match reflection order.
                        PropertyInfo p = t.GetProperty(name);
                        // Strings also fill a name_1dList property or, failing that, a name_2dList
                        // property when one exists; any other type is read as int32.
                        if (p.PropertyType == typeof(string))
                        {
                            string value = reader.ReadString();
                            p.SetValue(obj, value, null);
                            p = t.GetProperty(name + "_1dList");
                            if (p != null)
                            {
                                p.SetValue(obj, TemplateUtil.ParseFieldToList(value), null);
                            }
                            else
                            {
                                p = t.GetProperty(name + "_2dList");
                                if (p != null)
                                    p.SetValue(obj, TemplateUtil.ParseFieldTo2DList(value), null);
                            }
                        }
                        else
                        {
                            int value = reader.ReadInt32();
                            p.SetValue(obj, value, null);
                        }
                    }
                    // Keys id,level with values 101 and 3 give "101_3"; a repeated key makes Add
                    // throw, which ends the parse.
                    StringBuilder sb = new StringBuilder();
                    foreach (string s in keystring)
                    {
                        sb.Append(t.GetProperty(s).GetValue(obj, null) + "_");
                    }
                    sb.Remove(sb.Length - 1, 1);
                    templateDict.Add(sb.ToString(), obj);
                }
            }
        }
        catch (System.Exception ex)
        {
            DebugUtil.LogError((t == null ? "null" : t.Name) + "class: " + className + "   " + ex.StackTrace);
        }
        finally
        {
            if (fs != null)
                fs.Close();
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Returns default(T) when the class or the key is absent.
    /// </summary>
    public T GetTemplate<T>(string key)
    {
        Dictionary<string, object> map = this.GetTemplateMap<T>();
        if (map != null && map.ContainsKey(key))
        {
            return (T)map[key];
        }
        return default(T);
    }

    public Dictionary<string, object> GetTemplateMap<T>()
    {
        if (templateMap.ContainsKey(typeof(T).Name))
        {
            return templateMap[typeof(T).Name];
        }
        return null;
    }

    /// <summary>
    /// Null when the class was not loaded; otherwise the records in dictionary enumeration order.
    /// </summary>
    public List<T> GetTemplateList<T>()
    {
        if (templateMap.ContainsKey(typeof(T).Name))
        {
            List<T> list = new List<T>();
            Dictionary<string, object> map = this.GetTemplateMap<T>();
            if (map != null)
            {
                foreach (KeyValuePair<string, object> kv in map)
                {
                    list.Add((T)kv.Value);
                }
                return list;
            }
        }
        return null;
    }
}
