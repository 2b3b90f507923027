/*
 * Maps a node's (type, detailType) pair to the raw class that SkillActionParser instantiates.
 * GetActionRawType picks a category method by type, and each category method picks a class by
 * detailType. An unknown category or detail type gives null, and the parser's
 * Activator.CreateInstance call then throws, so any new raw class must be added here before JSON
 * can use it.
 */
using System;
using UnityEngine;

namespace Battle
{
	public sealed class ActionSelector
	{
		public ActionSelector()
		{
		}

		/// <summary>
		/// Returns null for categories not listed here.
		/// </summary>
		public static Type GetActionRawType(int type, int detailType)
		{
			Type result;
			switch (type)
			{
			case ActionType.CHARACTER:
				result = ActionSelector.GetCharacterActionType(detailType);
				break;
			case ActionType.EFFECT:
				result = ActionSelector.GetEffectActionType(detailType);
				break;
			case ActionType.TARGET_SELECTION:
				result = ActionSelector.GetTargetSelectionType(detailType);
				break;
			case ActionType.SPECIAL:
				result = ActionSelector.GetSpecialActionType(detailType);
				break;
			case ActionType.TRIGGER:
				result = ActionSelector.GetTriggerActionType(detailType);
				break;
			case ActionType.CHARACTER_EFFECT:
				result = ActionSelector.GetCharacterEffectActionType(detailType);
				break;
			default:
				result = null;
				break;
			}
			return result;
		}

		/// <summary>
		/// Accepts only detail types that CharacterActionType.IS_AT_SK accepts; every accepted
		/// value maps to the same class.
		/// </summary>
		public static Type GetCharacterActionType(int detailType)
		{
			if (CharacterActionType.IS_AT_SK(detailType))
			{
				return typeof(AtskActionInfoRaw);
			}
			return null;
		}

		/// <summary>
		/// The first three cases use literal values 1 to 3 while the rest use EffectActionType
		/// constants, so a new constant must not reuse those values or the switch will not compile.
		/// </summary>
		public static Type GetEffectActionType(int detailType)
		{
			switch (detailType)
			{
			case 1:
				return typeof(StaticEffectActionInfoRaw);
			case 2:
				return typeof(StaticCollideEffectActionInfoRaw);
			case 3:
				return typeof(P2PEffectActionInfoRaw);
			case EffectActionType.P2C:
				return typeof(P2CEffectActionInfoRaw);
			case EffectActionType.JOINT:
				return typeof(JointEffectActionInfoRaw);
			case EffectActionType.STATIC_BONE:
				return typeof(StaticBoneEffectActionInfoRaw);
			default:
				return null;
			}
		}

		/// <summary>
		/// Every class returned here derives from CreateActionInfoRaw, so the parser's effect id
		/// walk also visits their actionRaw.
		/// </summary>
		public static Type GetTargetSelectionType(int detailType)
		{
			switch (detailType)
			{
			case TargetSelectionType.CREATE_FOR_EACH_TARGET:
				return typeof(CreateActionForEachTargetInfoRaw);
			case TargetSelectionType.CREATE_CIRCLE:
				return typeof(CreateCircleRangeActionInfoRaw);
			case TargetSelectionType.CREATE_SECTOR:
				return typeof(CreateSectorRangeActionInfoRaw);
			case TargetSelectionType.CREATE_RECT:
				return typeof(CreateRectRangeActionInfoRaw);
			case TargetSelectionType.CREATE_BOUNCE:
				return typeof(CreateBounceActionInfoRaw);
			default:
				return null;
			}
		}

		/// <summary>
		/// ContinouseActionInfoRaw also derives from CreateActionInfoRaw, so its actionRaw is
		/// walked for effect ids like the target selection classes.
		/// </summary>
		public static Type GetSpecialActionType(int detailType)
		{
			switch (detailType)
			{
			case SpecialActionType.MOVE_TARGET:
				return typeof(MoveTargetActionInfoRaw);
			case SpecialActionType.BURST_PAUSE:
				return typeof(BurstPauseActionInfoRaw);
			case SpecialActionType.BURST_PLAY:
				return typeof(BurstPlayActionInfoRaw);
			case SpecialActionType.CONTINOUSE:
				return typeof(ContinouseActionInfoRaw);
			case SpecialActionType.CAMERA_SHAKE:
				return typeof(CameraShakeActionInfoRaw);
			case SpecialActionType.SWAP:
				return typeof(SwapActionInfoRaw);
			case SpecialActionType.SOUND:
				return typeof(SoundActionInfoRaw);
			default:
				return null;
			}
		}

		/// <summary>
		/// BlinkBackActionInfoRaw derives directly from ActionInfoRaw, unlike the other classes
		/// returned here.
		/// </summary>
		public static Type GetCharacterEffectActionType(int detailType)
		{
			switch (detailType)
			{
			case CharacterEffectActionType.MOVE:
				return typeof(MoveActionInfoRaw);
			case CharacterEffectActionType.ROTATE:
				return typeof(RotateActionInfoRaw);
			case CharacterEffectActionType.SCALE:
				return typeof(ScaleActionInfoRaw);
			case CharacterEffectActionType.BLINK:
				return typeof(BlinkActionInfoRaw);
			case CharacterEffectActionType.BLINK_BACK:
				return typeof(BlinkBackActionInfoRaw);
			default:
				return null;
			}
		}

		/// <summary>
		/// Summon actions are reached through the trigger category, not the special one.
		/// </summary>
		public static Type GetTriggerActionType(int detailType)
		{
			switch (detailType)
			{
			case TriggerActionType.BEHIT:
				return typeof(InsertBeHitActionInfoRaw);
			case TriggerActionType.BUFF:
				return typeof(AddBuffActionInfoRaw);
			case TriggerActionType.SUMMON:
				return typeof(SummonActionInfoRaw);
			default:
				return null;
			}
		}
	}

}
