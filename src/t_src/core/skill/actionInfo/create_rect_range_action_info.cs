/*
 * Rectangle range creation action defined by two points plus width and height. Each point resolves
 * like a circle center: its offset applied to an injected target member if present, otherwise to a
 * stored position. The first locate/target pair carries DynamicDependAttribute with 1 and the
 * second with 2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	internal class CreateRectRangeActionInfo : CreateRangeActionInfo
	{
		public MemberOffset offset1;

		public MemberOffset offset2;

		public float width;

		public float height;

		[DynamicDependAttribute(1, null)]
		private Vector3 _locate1;

		[DynamicDependAttribute(2, null)]
		private Vector3 _locate2;

		[DynamicDependAttribute(1, null)]
		private MemberInfo _target1;

		[DynamicDependAttribute(2, null)]
		private MemberInfo _target2;

		public CreateRectRangeActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}

		public CreateRectRangeActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}

		public override int detailType
		{
			get
			{
				return TargetSelectionType.CREATE_RECT;
			}
		}

		/// <summary>
		/// An injected _target1 takes priority, so setting locate1 has no visible effect while it
		/// is non-null.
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
		/// The as cast yields null for other raw types, and the first assignment then throws.
		/// </summary>
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateRectRangeActionInfoRaw createRectRangeActionInfoRaw = raw as CreateRectRangeActionInfoRaw;
			offset1 = createRectRangeActionInfoRaw.offset1;
			offset2 = createRectRangeActionInfoRaw.offset2;
			width = createRectRangeActionInfoRaw.width;
			height = createRectRangeActionInfoRaw.height;
		}
	}
}
