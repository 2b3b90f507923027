/*
 * A character step whose detail type, offset and loop total come from raw data. Its face position
 * and target member come from dependency slot 0, and its caster from slot 1. facePosition applies
 * the offset to the target member if one was injected, otherwise to the injected position. As a
 * caster-dependent step it ends when its package is broken.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class AtskActionInfo : CharacterActionInfo
	{
		private int _detailType;
		public MemberOffset offset;
		/// <summary>
		/// Two fields share slot 0, and injection fills only the one whose type matches the
		/// resolved object exactly, so the slot yields either a position or a member.
		/// </summary>
		[DynamicDepend(0, null)]
		private Vector3 _facePosition;
		[DynamicDepend(0, null)]
		private MemberInfo _target;
		[DynamicDepend(1, null)]
		private MemberInfo _caster;
		private bool _rotateOver;

		public AtskActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
		}
		
		public AtskActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		
		public override int detailType
		{
			get
			{
				return this._detailType;
			}
		}
		
		public bool rotateOver
		{
			get
			{
				return this._rotateOver;
			}
			set
			{
				this._rotateOver = value;
			}
		}
		
		public float castArea
		{
			get
			{
				// Reads the active skill under dependency type 4; without one the area is 0.
				IActiveSkillInfo activeSkillInfo = this._dynamicInfo.FindDepend(new ActionDependInfo(4)) as IActiveSkillInfo;
				return (activeSkillInfo != null) ? activeSkillInfo.castArea : 0f;
			}
		}
		
		public Vector3 facePosition
		{
			get
			{
				if(this._target!=null)
				{
					return this.offset.OffsetBy(this._target);
				}
				return this.offset.OffsetBy(this._facePosition);
			}
		}
		
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			AtskActionInfoRaw atskActionInfoRaw = raw as AtskActionInfoRaw;
			this._detailType = atskActionInfoRaw.detailType;
			this.offset = atskActionInfoRaw.offset;
			this.loopTimes = atskActionInfoRaw.loopTimes;
		}
		
		public override bool isDependOnCaster
		{
			get
			{
				return true;
			}
		}
	}
}
