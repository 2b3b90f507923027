/*
 * Builds AI profiles as tables mapping combined conditions to handlers. Shared static conditions
 * are composed with &, | and ! into keys, and the base constructor calls the virtual
 * InitialCommon, which each profile overrides to fill _common after calling the base version that
 * creates the empty dictionaries. NormalAIInfo adds a delay step plus walk and follow rules,
 * StillAIInfo adds none, and type tells the profiles apart.
 */
namespace Battle
{
	using System.Collections.Generic;

	public class MemberAIInfo : IMemberAIInfo
	{
		public MemberAIInfo()
		{
			// Because this virtual call runs inside the base constructor, an override runs before
			// the derived constructor's body.
			InitialCommon();
		}

		#region Contidition
		public static IntAICondition editorEnv = new IntAICondition( AIConditionType.ENV, 3, Env.EDITOR );
		public static IntAICondition mineSide = new IntAICondition( AIConditionType.SIDE, 3, 1 );

		public static BoolAICondition alive = new BoolAICondition( AIConditionType.ALIVE, 3, true );

		public static BoolAICondition ready = new BoolAICondition( AIConditionType.READY, 3, true );

		public static BoolAICondition allReady = new BoolAICondition( AIConditionType.ALL_RAEDY, 3, true );
		public static BoolAICondition allReadyDelay = new BoolAICondition( AIConditionType.ALL_READY_DELAY, 3, true );

		public static BoolAICondition inCausionArea = new BoolAICondition( AIConditionType.TARGET_IN_CAUSION_AREA, 3, true );

		public static BoolAICondition attacking = new BoolAICondition( AIConditionType.ATTACK, 3, true );
		public static BoolAICondition skilling = new BoolAICondition( AIConditionType.SKILL, 3, true );
		public static BoolAICondition bursting = new BoolAICondition( AIConditionType.BURST, 3, true );

		public static BoolAICondition betray = new BoolAICondition( AIConditionType.BETRAY, 3, true );
		public static BoolAICondition summonType = new BoolAICondition( AIConditionType.SUMMON_TYPE, 3, true );

		public static BoolAICondition shapeShift = new BoolAICondition( AIConditionType.SHAPE_SHIFT, 3, true );

		public static BoolAICondition walkEnable = new BoolAICondition( AIConditionType.WALK_ENABLE, 3, true );

		/// <summary>
		/// Each read builds a fresh combination: the member must be alive, and in the editor
		/// environment it must also match mineSide.
		/// </summary>
		public static AndCondition premise
		{
			get { return alive & !( editorEnv & !mineSide ); }
		}

		/// <summary>
		/// Met when any of the attacking, skilling or bursting conditions holds.
		/// </summary>
		public static OrCondition atskbring
		{
			get { return attacking | skilling | bursting; }
		}

		protected virtual void InitialCommon()
		{
			// An override must call this first; otherwise _common is still null when it adds
			// rules.
			_common = new Dictionary<AICondition, AIHandler>();
			_common_solid = new Dictionary<AICondition, AIHandler>();
			_events = new Dictionary<EventCondition, EventAIHandler>();
			_events_solid = new Dictionary<EventCondition, EventAIHandler>();
		}
		#endregion

		#region impliment
		protected Dictionary<AICondition, AIHandler> _common;

		protected Dictionary<AICondition, AIHandler> _common_solid;

		protected Dictionary<EventCondition, EventAIHandler> _events;

		protected Dictionary<EventCondition, EventAIHandler> _events_solid;

		public Dictionary<AICondition, AIHandler> common
		{
			get { return _common; }
		}

		public Dictionary<AICondition, AIHandler> common_solid
		{
			get { return _common_solid; }
		}

		public Dictionary<EventCondition, EventAIHandler> events
		{
			get { return _events; }
		}

		public Dictionary<EventCondition, EventAIHandler> events_solid
		{
			get { return _events_solid; }
		}

		public float sensitivity
		{
			get { return 0.2f; }
		}

		public virtual int type
		{
			get { return -1; }
		}
		#endregion
	}

	public class NormalAIInfo : MemberAIInfo
	{
		public NormalAIInfo()
		{

		}

		/// <summary>
		/// Before allReadyDelay is met, AlllReadyDelayHandler runs; after it, a member with
		/// walkEnable that isn't attacking, skilling or bursting walks forward when nothing is in
		/// its caution area and it isn't betraying, or follows the target when something is.
		/// </summary>
		protected override void InitialCommon()
		{
			base.InitialCommon();

			_common
				.Add(
					premise & allReady & !allReadyDelay,
					new AlllReadyDelayHandler() );

			_common
				.Add(
					premise & allReady & allReadyDelay & walkEnable & !atskbring & !inCausionArea & !betray,
					new WalkForwardAIHandler() );

			_common
				.Add(
					premise & allReady & allReadyDelay & walkEnable & !atskbring & inCausionArea,
					new FollowTargetHandler() );
		}

		public override int type
		{
			get { return (int)AIType.NORMAL; }
		}
	}

	public class StillAIInfo : MemberAIInfo
	{
		public StillAIInfo()
		{

		}

		/// <summary>
		/// Adds no rules, so every table stays empty.
		/// </summary>
		protected override void InitialCommon()
		{
			base.InitialCommon();


		}

		public override int type
		{
			get { return (int)AIType.STILL; }
		}
	}
}
