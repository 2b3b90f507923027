/*
 * Blink-back settings with no destination of their own: a minimum distance and a timer that Update
 * advances and SetRaw zeroes.
 */
using UnityEngine;

using System.Collections.Generic;

namespace Battle
{
    public class BlinkBackActionInfo : CharacterEffectActionInfo
    {
        private float _minDistance;
        private float _time;
        private float _count;


        public BlinkBackActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public BlinkBackActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo) { }


        public override int detailType { get { return CharacterEffectActionType.BLINK_BACK; } }
        public float minDistance { get { return _minDistance; } }


        public bool Update(float count)
        {
            // A total exactly equal to _time still returns false; it must strictly exceed it.
            return (_count += count) > _time;
        }


        public override void SetRaw(ActionInfoRaw raw)
        {
            base.SetRaw(raw);
            // raw must be a BlinkBackActionInfoRaw; any other type leaves actionRaw null and the
            // next line throws.
            var actionRaw = raw as BlinkBackActionInfoRaw;

            this._minDistance = actionRaw.minDistance;
            this._time = actionRaw.time;
            this._count = 0;
        }
    }
}
