/*
 * Log entry for a member regaining fury, where the caster is also the target and the amount is
 * stored as given. Nothing needs computing, so CaculateAll is empty and the hit flags are
 * constants: never immune, always hit, never lethal.
 */
namespace Battle
{
    public class FuryRestoreInfo : LogInfo, IFuryInfo
    {
        private MemberInfo _caster;
        private long _hitValue;

        public FuryRestoreInfo(MemberInfo caster, long hitValueRaw)
        {
            _caster = caster;
            // The value is kept exactly as passed in, with no scaling or sign change.
            _hitValue = hitValueRaw;
        }

        public void CaculateAll()
        {

        }

        public MemberInfo caster
        {
            get
            {
                return _caster;
            }
        }

        public MemberInfo target
        {
            get
            {
                return _caster;
            }
        }

        public bool isImmune
        {
            get
            {
                return false;
            }
        }

        public bool isHit
        {
            get
            {
                return true;
            }
        }

        public bool causeTargetDead
        {
            get
            {
                return false;
            }
        }

        public long hitValue
        {
            get
            {
                return _hitValue;
            }
        }

        public override LogType logType
        {
            get
            {
                return LogType.RESTORE_FURY;
            }
        }
    }
}
