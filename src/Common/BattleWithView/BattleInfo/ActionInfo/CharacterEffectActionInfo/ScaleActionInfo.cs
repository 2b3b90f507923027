/*
 * Scale settings: a speed and a uniform target scale, both copied from the raw by SetRaw.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
    public class ScaleActionInfo : CharacterEffectActionInfo
    {
        public float speed;
        public Vector3 scale;


        public ScaleActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public ScaleActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return CharacterEffectActionType.SCALE; } }



        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            var actionRaw = raw as ScaleActionInfoRaw;

            this.speed = actionRaw.speed;
            // The raw holds one number, which is spread to all three axes; 1.5 becomes (1.5, 1.5,
            // 1.5).
            this.scale = new Vector3(actionRaw.scale, actionRaw.scale, actionRaw.scale);
        }
    }
}
