/*
 * Log entry for a member restoring its own hit points: caster and target are the same member, and
 * the amount is stored as given. Nothing is derived, so CaculateAll does nothing and every flag is
 * constant: always a hit, never immune, critical or lethal, with effect type HEAL and zero fury on
 * both sides.
 */
namespace Battle {
    public class HpRestoreInfo : LogInfo, IHitInfo {
        MemberInfo _caster;
        long _hitValue;

        public HpRestoreInfo(MemberInfo caster, long hitValueRaw) {
            _caster = caster;
            _hitValue = hitValueRaw;
        }

        public void CaculateAll() { }

        public MemberInfo caster {
            get {
                return _caster;
            }
        }

        public MemberInfo target {
            get {
                return _caster;
            }
        }

        public bool isImmune {
            get {
                return false;
            }
        }

        public bool isHit {
            get {
                return true;
            }
        }

        public bool causeTargetDead {
            get {
                return false;
            }
        }

        public bool isCritical {
            get {
                return false;
            }
        }

        public int skillEffectType {
            get {
                return SkillEffectType.HEAL;
            }
        }

        public int hitType {
            get {
                return 0;
            }
        }


        public long hitValue {
            get {
                // Returned exactly as passed to the constructor, so its sign is whatever the
                // caller chose.
                return _hitValue;
            }
        }

        public float casterFury {
            get {
                return 0;
            }
        }

        public float targetFury {
            get {
                return 0;
            }
        }

        public override LogType logType {
            get {
                return LogType.RESTORE_HP;
            }
        }
    }
}
