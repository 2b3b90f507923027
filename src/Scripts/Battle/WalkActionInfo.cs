/*
 * A looping character step (detail type 1) that walks toward either a fixed point or a member,
 * with a stop distance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class WalkActionInfo : CharacterActionInfo, IActionInfo, IPathInfo, IStraightPathInfo
	{
		public WalkActionType walkType;
		public Vector3 dest;
		public MemberInfo target;
		public float stopDistance;
		
		public WalkActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public WalkActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		
		public override int detailType
		{
			get
			{
				return 1;
			}
		}
		
		public override bool looping
		{
			get
			{
				return true;
			}
		}
		
		public Vector3 to
		{
			get
			{
				// For CHARACTER walks the destination tracks the target member's current position
				// on every read; otherwise it is the fixed dest.
				return (this.walkType == WalkActionType.CHARACTER) ? this.target.position : this.dest;
			}
		}
		
		public bool rotate
		{
			get
			{
				return true;
			}
		}
	}
}
