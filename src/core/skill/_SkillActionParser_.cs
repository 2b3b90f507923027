/*
 * Turns skill action JSON text into a tree of ActionInfoRaw nodes, caches each tree under its
 * exact source string, and reads the first character action name and every effect id from a tree.
 * Parse calls ParseRaw, which reads the text into a Dictionary<string, object>. ParseActionClass
 * then picks the concrete raw class from "type" and "detailType" through ActionSelector and
 * creates it. EvaluateMemberValue fills that object's public fields and writable properties by
 * reflection. ParseTypeValue converts each value and recurses into arrays, generic lists,
 * dictionaries, nested action nodes and other classes.
 */
using System;
using System.Collections.Generic;
using JsonFx.Serialization;
using UnityEngine;

namespace Battle
{
	public class SkillActionParser : Singleton<SkillActionParser>
	{
		/// <summary>
		/// Keyed by the whole JSON string, so two texts that differ only in whitespace get separate
		/// entries; the cached trees are shared by every caller.
		/// </summary>
		private Dictionary<string, ActionInfoRaw> map;

		public SkillActionParser()
		{
			map = new Dictionary<string, ActionInfoRaw >();
		}

		/// <summary>
		/// Parses only when rebuild is true or the string is not cached yet, so a returned tree
		/// that a caller mutates is seen by later callers. If ParseRaw throws, nothing is stored.
		/// </summary>
		public ActionInfoRaw Parse(string raw, bool rebuild = false)
		{
			if (rebuild || !map.ContainsKey(raw))
			{
				map[raw] = ParseRaw(raw);
			}
			if (map.ContainsKey(raw))
			{
				return map[raw];
			}
			return null;
		}

		public string GetSkillActionName(string raw)
		{
			return GetSkillActionName(Parse(raw));
		}

		/// <summary>
		/// Every path through the loop ends in break, so the loop acts as a null check. A character
		/// action node gives its name directly. A range creation node is searched only through its
		/// actionRaw. Any other node searches next first, then children in order, and stops at the
		/// first non-empty name. Example: root with next = null and children [sound, atsk] searches
		/// next (null), then the sound node (empty), then returns the atsk name.
		/// </summary>
		public string GetSkillActionName(ActionInfoRaw raw)
		{
			string result = null;
			while (raw != null)
			{
				if (raw is AtskActionInfoRaw)
				{
					result = CharacterActionType.TO_NAME_HASH(raw.detailType);
				}
				else if (raw is CreateRangeActionInfoRaw)
				{
					result = GetSkillActionName((raw as CreateRangeActionInfoRaw).actionRaw);
				}
				else
				{
					result = GetSkillActionName(raw.next);
					if (!string.IsNullOrEmpty(result))
					{
						break;
					}
					foreach (ActionInfoRaw current in raw.children)
					{
						result = GetSkillActionName(current);
						if (!string.IsNullOrEmpty(result))
						{
							break;
						}
					}
				}
				if (!string.IsNullOrEmpty(result))
				{
					break;
				}
				break;
			}
			return result;
		}

		public List<int> GetSkillEffectIds(string raw)
		{
			return GetSkillEffectIdsFromRaw(Parse(raw));
		}

		/// <summary>
		/// Walks depth first: the node's own effectId, or the ids under a creation node's
		/// actionRaw, then the ids from children in order, then next. Duplicates are kept and a
		/// null node gives an empty list. Example: effect 5 whose child creates effect 7 and whose
		/// next is effect 9 gives [5, 7, 9].
		/// </summary>
		public List<int> GetSkillEffectIdsFromRaw(ActionInfoRaw raw)
		{
			List<int> list = new List<int>();
			if (raw != null)
			{
				if (raw is EffectActionInfoRaw)
				{
					list.Add((raw as EffectActionInfoRaw).effectId);
				}
				else if (raw is CreateActionInfoRaw)
				{
					list.AddRange(GetSkillEffectIdsFromRaw((raw as CreateActionInfoRaw).actionRaw));
				}
				foreach (ActionInfoRaw current in raw.children)
				{
					list.AddRange(GetSkillEffectIdsFromRaw(current));
				}
				list.AddRange(GetSkillEffectIdsFromRaw(raw.next));
			}
			return list;
		}

		/// <summary>
		/// The top level must be a JSON object; ParseTypeValue expects nested objects as
		/// Dictionary&lt;string, object&gt; and arrays as object[].
		/// </summary>
		private ActionInfoRaw ParseRaw(string raw)
		{
			JsonReaderSettings readerSettings = new JsonReaderSettings();
			readerSettings.AllowNullValueTypes = true;
			JsonReader jsonReader = new JsonReader(raw, readerSettings);
			Dictionary<string, object> value = jsonReader.Read(typeof(Dictionary<string, object>), false) as Dictionary<string, object>;
			return ParseActionClass(value);
		}

		/// <summary>
		/// Matches JSON keys to public members by exact name; keys with no matching member are
		/// ignored. Values are assigned in dictionary order, so ParseActionClass later overwrites
		/// whatever conditionVal gets here.
		/// </summary>
		private void EvaluateMemberValue(object raw, Dictionary<string, object> info)
		{
			Type type = raw.GetType();
			foreach (KeyValuePair<string, object> current in info)
			{
				System.Reflection.FieldInfo field = type.GetField(current.Key);
				System.Reflection.PropertyInfo property = type.GetProperty(current.Key);
				if (field != null && field.IsPublic)
				{
					object value = ParseTypeValue(field.FieldType, current.Value);
					field.SetValue(raw, value);
				}
				if (property != null && property.CanWrite)
				{
					object value2 = ParseTypeValue(property.PropertyType, current.Value);
					property.SetValue(raw, value2, null);
				}
			}
		}

		/// <summary>
		/// "type" and "detailType" must be present and boxed as int, or the unboxing casts throw.
		/// An unknown pair gives a null type, which makes Activator.CreateInstance throw.
		/// </summary>
		private ActionInfoRaw ParseActionClass(Dictionary<string, object> info)
		{
			int type = (int)info["type"];
			int detailType = (int)info["detailType"];
			Type actionRawType = ActionSelector.GetActionRawType(type, detailType);
			ActionInfoRaw actionInfoRaw = Activator.CreateInstance(actionRawType) as ActionInfoRaw;
			this.EvaluateMemberValue(actionInfoRaw, info);
			// Normalises conditionVal from conditionType. A value of 1 parses the JSON value's
			// text as a float with the current culture, e.g. "0.5" gives 0.5f. A value of 2 forces
			// true, and any other value discards the JSON value and sets null.
			switch (actionInfoRaw.conditionType)
			{
			case 1:
				actionInfoRaw.conditionVal = float.Parse(info["conditionVal"].ToString());
				break;
			case 2:
				actionInfoRaw.conditionVal = true;
				break;
			default:
				actionInfoRaw.conditionVal = null;
				break;
			}
			return actionInfoRaw;
		}

		/// <summary>
		/// Needs a parameterless constructor. When info is null, the default-constructed object is
		/// returned unchanged.
		/// </summary>
		private object ParseCommonClass(Type type, Dictionary<string, object> info)
		{
			object obj = Activator.CreateInstance(type);
			if (obj != null && info != null)
			{
				this.EvaluateMemberValue(obj, info);
			}
			return obj;
		}

		/// <summary>
		/// Converts each element to the array's element type. It throws on .Length when the JSON
		/// value was not an array.
		/// </summary>
		private Array ParseArray(Type type, object[] array)
		{
			Type elementType = type.GetElementType();
			Array array2 = Array.CreateInstance(elementType, array.Length);
			int num = 0;
			foreach (object obj in array)
			{
				array2.SetValue(this.ParseTypeValue(elementType, obj), num);
				num++;
			}
			return array2;
		}

		/// <summary>
		/// The target type must implement IList and have a parameterless constructor; each item is
		/// converted to the first generic argument.
		/// </summary>
		private System.Collections.IList ParseList(Type type, System.Collections.IEnumerable value)
		{
			System.Collections.IList list = Activator.CreateInstance(type) as System.Collections.IList;
			Type[] genericArguments = type.GetGenericArguments();
			foreach (object current in value)
			{
				list.Add(this.ParseTypeValue(genericArguments[0], current));
			}
			return list;
		}

		/// <summary>
		/// Keys are converted too. For CameraShakeActionInfoRaw.d2ds, the JSON object's string key
		/// "3" becomes the int 3. Keys that collide after conversion make Add throw.
		/// </summary>
		private System.Collections.IDictionary ParseDictionary(Type type, System.Collections.IDictionary value)
		{
			System.Collections.IDictionary dictionary = Activator.CreateInstance(type) as System.Collections.IDictionary;
			Type[] genericArguments = type.GetGenericArguments();
			var enumerator = value.GetEnumerator();
			while (enumerator.MoveNext())
			{
				dictionary.Add(this.ParseTypeValue(genericArguments[0], enumerator.Key), this.ParseTypeValue(genericArguments[1], enumerator.Value));
			}
			return dictionary;
		}

		/// <summary>
		/// Primitives, string and object go through Convert.ChangeType, so a JSON integer 2
		/// assigned to a float field becomes 2f. Convert.ChangeType throws when the value is null
		/// and the target is a value type. A null value for any other type stays null.
		/// </summary>
		private object ParseTypeValue(Type type, object value)
		{
			object obj = value;
			if (!type.IsPrimitive && !type.Equals(typeof(string)) && !type.Equals(typeof(object)))
			{
				if (value != null)
				{
					if (type.IsArray)
					{
						obj = this.ParseArray(type, value as object[]);
					}
					else if (type.IsGenericType)
					{
						if (typeof(System.Collections.IList).IsAssignableFrom(type))
						{
							obj = this.ParseList(type, value as System.Collections.IEnumerable);
						}
						else if (typeof(System.Collections.IDictionary).IsAssignableFrom(type))
						{
							obj = this.ParseDictionary(type, value as System.Collections.IDictionary);
						}
						else
						{
							// Other generic types are logged and obj keeps the raw JSON value,
							// which the caller then tries to assign as is.
							DebugUtil.LogError("不支持该类型的反序列化: " + type);
						}
					}
					else if (type.IsSubclassOf(typeof(ActionInfoRaw)) || type.Equals(typeof(ActionInfoRaw)))
					{
						// The node's own "type"/"detailType" choose the concrete class, so the
						// created object can be more derived than the declared member type.
						obj = this.ParseActionClass(value as Dictionary<string, object>);
					}
					else
					{
						// Covers plain data classes and structs such as MemberOffset or Vector3,
						// whose public x, y, z fields are set by name.
						obj = this.ParseCommonClass(type, value as Dictionary<string, object>);
					}
				}
			}
			else
			{
				obj = Convert.ChangeType(obj, type);
			}
			return obj;
		}
	}
}
