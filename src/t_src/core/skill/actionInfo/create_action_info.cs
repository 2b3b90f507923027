/*
 * Runtime bounce creation action, filled from CreateBounceActionInfoRaw by SetRaw. It counts
 * bounces per member and in total. The DynamicDependAttribute on _target names InjectTarget. That
 * method counts each injected member as one bounce and appends it to current. AcceptBounce then
 * checks both limits before another bounce. Both constructors start the counters at zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
	public class CreateBounceActionInfo : CreateActionInfo
	{
		public int bounceConditionType;
		
		public object bounceConditionVal;
		
		public SkillTargetInfo bounceTargetInfo;
		
		public float bounceArea;
		
		public int eachBounceTimes;
		
		public int maxBounceTimes;
		
		private int _totalBounceTimes;
		
		private Dictionary<MemberInfo, int> _memberBounceTimes;
		
		[DynamicDependAttribute(1, "InjectTarget")]
		private MemberInfo _target;
		
		private List<MemberInfo> _current;
		
		public CreateBounceActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
			_memberBounceTimes = new Dictionary<MemberInfo, int>();
			_totalBounceTimes = 0;
			_current = new List<MemberInfo>();
		}
		
		public CreateBounceActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
			_memberBounceTimes = new Dictionary<MemberInfo, int>();
			_totalBounceTimes = 0;
			_current = new List<MemberInfo>();
		}
		
		public override int detailType
		{
			get
			{
				return TargetSelectionType.CREATE_BOUNCE;
			}
		}
		
		public List<MemberInfo> current
		{
			get
			{
				return _current;
			}
		}
		
		/// <summary>
		/// A depend that is not a MemberInfo becomes null, and using null as a dictionary key
		/// throws.
		/// </summary>
		private void InjectTarget(ActionDependInfo info, object depend)
		{
			MemberInfo member = depend as MemberInfo;
			AddMemberBounceTime(member, 1);
			_current.Add(member);
		}
		
		/// <summary>
		/// Registers unseen members with 0 as a side effect. Example with eachBounceTimes 1 and
		/// maxBounceTimes 2: after A is injected, A is refused (1 &lt; 1 fails) and B is accepted
		/// (0 &lt; 1, 1 &lt; 2). After B is injected the total is 2, so every member is refused.
		/// </summary>
		public bool AcceptBounce(MemberInfo memberInfo)
		{
			if (!_memberBounceTimes.ContainsKey(memberInfo))
			{
				_memberBounceTimes[memberInfo] = 0;
			}
			return _memberBounceTimes[memberInfo] < eachBounceTimes && _totalBounceTimes < maxBounceTimes;
		}
		
		/// <summary>
		/// Raises both the member count and the total by the same amount.
		/// </summary>
		public void AddMemberBounceTime(MemberInfo memberInfo, int times = 1)
		{
			if (!_memberBounceTimes.ContainsKey(memberInfo))
			{
				_memberBounceTimes[memberInfo] = 0;
			}
			_memberBounceTimes[memberInfo] += times;
			_totalBounceTimes += times;
		}
		
		/// <summary>
		/// The base copy runs first. The as cast gives null for any other raw type, which makes the
		/// next line throw.
		/// </summary>
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CreateBounceActionInfoRaw createBounceActionInfoRaw = raw as CreateBounceActionInfoRaw;
			bounceConditionType = createBounceActionInfoRaw.bounceConditionType;
			bounceConditionVal = createBounceActionInfoRaw.bounceConditionVal;
			bounceTargetInfo = createBounceActionInfoRaw.bounceTargetInfo;
			bounceArea = createBounceActionInfoRaw.bounceArea;
			eachBounceTimes = createBounceActionInfoRaw.eachBounceTimes;
			maxBounceTimes = createBounceActionInfoRaw.maxBounceTimes;
		}
	}
}
