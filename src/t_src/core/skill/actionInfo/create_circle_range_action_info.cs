/*
 * Circle range creation action whose center is the offset applied either to an injected target
 * member or to a stored position. Radius and offset come from the raw node through SetRaw.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class CreateCircleRangeActionInfo : CreateRangeActionInfo
	{
		public MemberOffset offset;

		public float radius;

		[DynamicDependAttribute(1, null)]
		private Vector3 _center;

		[DynamicDependAttribute(1, null)]
		private MemberInfo _target;

		public CreateCircleRangeActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}

		public CreateCircleRangeActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}

		public override int detailType
		{
			get
			{
				return TargetSelectionType.CREATE_CIRCLE;
			}
		}

		/// <summary>
		/// A non-null _target wins, so the setter changes the result only while no target is
		/// injected.
		/// </summary>
		public Vector3 center
		{
			get
			{
				if (_target != null)
				{
					return offset.OffsetBy(_target);
				}
				return offset.OffsetBy(_center);
			}
			set
			{
				_center = value;
			}
		}

		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateCircleRangeActionInfoRaw createCircleRangeActionInfoRaw = raw as CreateCircleRangeActionInfoRaw;
			offset = createCircleRangeActionInfoRaw.offset;
			radius = createCircleRangeActionInfoRaw.radius;
		}
	}
}
