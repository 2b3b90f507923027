/*
 * Base for actions that change a character; it fixes type to CHARACTER_EFFECT, so subclasses only
 * supply detailType and their own settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class CharacterEffectActionInfo : ActionInfo
    {
        public CharacterEffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public CharacterEffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }
        public override int type { get { return ActionType.CHARACTER_EFFECT; } }
    }
}
