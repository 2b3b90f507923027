/*
 * Base for visual effect actions: it fixes type to EFFECT and reads effectId from the raw, and
 * subclasses extend this with their own settings.
 */
using System.Collections.Generic;

namespace Battle
{
    public class EffectActionInfo : ActionInfo
    {
        public EffectActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public EffectActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }
        public override int type { get { return ActionType.EFFECT; } }
        public int effectId;


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            // raw must be an EffectActionInfoRaw; otherwise actionRaw is null and reading effectId
            // throws.
            var actionRaw = raw as EffectActionInfoRaw;

            this.effectId = actionRaw.effectId;
        }
    }
}
