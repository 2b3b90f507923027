/*
 * Sector range creation action defined by two points, a radius and an angle. Each point is an
 * offset applied to an injected target member when present, otherwise to a stored position. The
 * attribute values 1 and 2 separate the two locate/target pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class CreateSectorRangeActionInfo : CreateRangeActionInfo
	{
		public MemberOffset offset1;

		public MemberOffset offset2;

		public float radius;

		public float angle;

		[DynamicDependAttribute(1, null)]
		private Vector3 _locate1;

		[DynamicDependAttribute(2, null)]
		private Vector3 _locate2;

		[DynamicDependAttribute(1, null)]
		private MemberInfo _target1;

		[DynamicDependAttribute(2, null)]
		private MemberInfo _target2;

		public CreateSectorRangeActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}

		public CreateSectorRangeActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}

		public override int detailType
		{
			get
			{
				return TargetSelectionType.CREATE_SECTOR;
			}
		}

		/// <summary>
		/// An injected _target1 overrides the stored position, so the setter matters only without a
		/// target.
		/// </summary>
		public Vector3 locate1
		{
			get
			{
				if (_target1 != null)
				{
					return offset1.OffsetBy(_target1);
				}
				return offset1.OffsetBy(_locate1);
			}
			set
			{
				_locate1 = value;
			}
		}

		/// <summary>
		/// Resolved like locate1, using offset2, _target2 and _locate2.
		/// </summary>
		public Vector3 locate2
		{
			get
			{
				if (_target2 != null)
				{
					return offset2.OffsetBy(_target2);
				}
				return offset2.OffsetBy(_locate2);
			}
			set
			{
				_locate2 = value;
			}
		}

		/// <summary>
		/// The base copy runs first; the as cast yields null for other raw types, which makes the
		/// next line throw.
		/// </summary>
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateSectorRangeActionInfoRaw createSectorRangeActionInfoRaw = raw as CreateSectorRangeActionInfoRaw;
			offset1 = createSectorRangeActionInfoRaw.offset1;
			offset2 = createSectorRangeActionInfoRaw.offset2;
			radius = createSectorRangeActionInfoRaw.radius;
			angle = createSectorRangeActionInfoRaw.angle;
		}
	}
}
