using System;
using UnityEngine;
using Extensions;

namespace Battle
{
	public sealed class ActionSelector
	{
		public ActionSelector()
		{
		}

		public static Type GetActionRawType(int type, int detailType)
		{
			Type result;
			switch (type)
			{
			case ActionType.ACTION_CHARACTER:
				result = ActionSelector.GetCharacterActionType(detailType);
				break;
			case ActionType.ACTION_EFFECT:
				result = ActionSelector.GetEffectActionType(detailType);
				break;
			case ActionType.ACTION_SELECTION:
				result = ActionSelector.GetTargetSelectionType(detailType);
				break;
			case ActionType.ACTION_SPECIAL:
				result = ActionSelector.GetSpecialActionType(detailType);
				break;
			case ActionType.ACTION_TRIGGER:
				result = ActionSelector.GetTriggerActionType(detailType);
				break;
			case ActionType.ACTION_CHARACTER_EFFECT:
				result = ActionSelector.GetCharacterEffectActionType(detailType);
				break;
			default:
				result = null;
				break;
			}
			return result;
		}

		public static Type GetCharacterActionType(int detailType)
		{
			if (CharacterActionType.IS_AT_SK(detailType))
			{
				return typeof(AtskActionInfoRaw);
			}
			return null;
		}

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
			case EffectActionType.P2C_EFFECT:
				return typeof(P2CEffectActionInfoRaw);
			case EffectActionType.JOINT_EFFECT:
				return typeof(JointEffectActionInfoRaw);
			case EffectActionType.STATIC_BONE_EFFECT:
				return typeof(StaticBoneEffectActionInfoRaw);
			default:
				return null;
			}
		}

		public static Type GetTargetSelectionType(int detailType)
		{
			switch (detailType)
			{
			case CreateActionType.FOR_EACH:
				return typeof(CreateActionForEachTargetInfoRaw);
			case CreateActionType.CIRCLE_RANGE:
				return typeof(CreateCircleRangeActionInfoRaw);
			case CreateActionType.SECTOR_RANGE:
				return typeof(CreateSectorRangeActionInfoRaw);
			case CreateActionType.RECT_RANGE:
				return typeof(CreateRectRangeActionInfoRaw);
			case CreateActionType.BOUNCE:
				return typeof(CreateBounceActionInfoRaw);
			default:
				return null;
			}
		}

		public static Type GetSpecialActionType(int detailType)
		{
			switch (detailType)
			{
			case TriggerActionType.MOVE_TARGET:
				return typeof(MoveTargetActionInfoRaw);
			case TriggerActionType.BURST_PAUSE:
				return typeof(BurstPauseActionInfoRaw);
			case TriggerActionType.BURST_PLAY:
				return typeof(BurstPlayActionInfoRaw);
			case EffectActionType.CONTINOUSE:
				return typeof(ContinouseActionInfoRaw);
			case TriggerActionType.CAMERA_SHAKE:
				return typeof(CameraShakeActionInfoRaw);
			case TriggerActionType.SWAP:
				return typeof(SwapActionInfoRaw);
			case SoundActionType.SOUND:
				return typeof(SoundActionInfoRaw);
			default:
				return null;
			}
		}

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

		public static Type GetTriggerActionType(int detailType)
		{
			switch (detailType)
			{
			case TriggerActionType.INSERT_BEHIT:
				return typeof(InsertBeHitActionInfoRaw);
			case TriggerActionType.ADD_BUFF:
				return typeof(AddBuffActionInfoRaw);
			case TriggerActionType.SUMMON:
				return typeof(SummonActionInfoRaw);
			default:
				return null;
			}
		}
	}

}
