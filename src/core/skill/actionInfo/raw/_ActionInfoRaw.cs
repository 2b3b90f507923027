/*
 * Defines the dependency descriptor and the base node that every parsed skill action tree is built
 * from. Each node links a follow-on action through next and extra actions through children.
 * ParseToAction turns a node and all its children into runtime ActionInfo objects, which receive
 * callbacks describing those links.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Battle
{
	/// <summary>
	/// An index of -1 marks a dependency with no index.
	/// </summary>
	public class ActionDependInfoRaw
	{
		public int type;
		public int index;

		public ActionDependInfoRaw(int type, int index)
		{
			this.type = type;
			this.index = index;
		}

		public ActionDependInfoRaw(int type)
		{
			this.type = type;
			this.index = -1;
		}

		public ActionDependInfoRaw()
		{
			this.type = 0;
			this.index = -1;
		}

		/// <summary>
		/// Compares index only when this.type is 2. For example, (1, 0) equals (1, 5), but (2, 0)
		/// does not equal (2, 5). This is an overload rather than an override of object.Equals, so
		/// collections using default equality ignore it. A null argument throws.
		/// </summary>
		public bool Equals(ActionDependInfoRaw dependInfo)
		{
			if (this.type == 2)
			{
				return this.type == dependInfo.type && this.index == dependInfo.index;
			}
			return this.type == dependInfo.type;
		}

		public ActionDependInfoRaw Clone()
		{
			return new ActionDependInfoRaw(this.type, this.index);
		}
	}

	public class ActionInfoRaw
	{
		public int conditionType;
		/// <summary>
		/// Set by the parser from conditionType: a float, true, or null.
		/// </summary>
		public object conditionVal;
		
		public int type;
		public int detailType;
		public ActionDependInfoRaw[] depends;
		public ActionInfoRaw next;
		public List<ActionInfoRaw> children = new List<ActionInfoRaw>();

		public ActionInfoRaw()
		{
		}

		/// <summary>
		/// Builds the runtime class by dropping the last three characters ("Raw") from the full
		/// type name, so Battle.AtskActionInfoRaw creates Battle.AtskActionInfo. The type is looked
		/// up in the executing assembly, and its constructor must accept the callback list. A
		/// missing class gives null, and SetRaw then throws.
		/// </summary>
		public ActionInfo ParseToAction()
		{
			string name = GetType().FullName;
			string name2 = name.Substring(0, name.Length - 3);
			object[] args = {
				ParseCallBacks()
			};
			ActionInfo actionInfo = Assembly.GetExecutingAssembly().CreateInstance(name2, false, BindingFlags.Default | BindingFlags.CreateInstance, null, args, null, null) as ActionInfo;
			actionInfo.SetRaw(this);
			return actionInfo;
		}

		/// <summary>
		/// Places next first and then the children in order. next contributes only its condition
		/// with no action built here, while each child is converted eagerly, recursing through its
		/// own subtree.
		/// </summary>
		protected List<ActionCallBackInfo> ParseCallBacks()
		{
			List<ActionCallBackInfo> list = new List<ActionCallBackInfo>();
			if (next != null)
			{
				ActionCallBackInfo actionCallBackInfo = new ActionCallBackInfo(next.conditionType, next.conditionVal);
				actionCallBackInfo.ConfigCallBack(ActionCallBackType.NEXT, null);
				list.Add(actionCallBackInfo);
			}
			foreach (ActionInfoRaw current in children)
			{
				ActionInfo actionInfo = current.ParseToAction();
				ActionCallBackInfo actionCallBackInfo2 = new ActionCallBackInfo(current.conditionType, current.conditionVal);
				actionCallBackInfo2.ConfigCallBack(ActionCallBackType.EXTRA, actionInfo);
				list.Add(actionCallBackInfo2);
			}
			return list;
		}
	}
}
