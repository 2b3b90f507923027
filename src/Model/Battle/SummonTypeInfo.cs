/*
 * Member type for summoned units: the summon type is fixed at construction, while lifeTime and
 * duration start at 0 and are left for callers to set.
 */
namespace Battle
{
    public class SummonTypeInfo : MemberTypeInfo
    {
        /// <summary>
        /// lifeTime and duration are plain stored values; nothing in this class counts them down.
        /// </summary>
        private float _lifeTime;

        private float _duration;

        private int _summonType;

        public SummonTypeInfo(BaseHeroInfo baseInfo, int summonType) : base(baseInfo)
        {
            _summonType = summonType;
        }

        public override BattleMemberType type
        {
            get
            {
                return BattleMemberType.SUMMON;
            }
        }

        public float lifeTime
        {
            get
            {
                return this._lifeTime;
            }
            set
            {
                this._lifeTime = value;
            }
        }

        public float duration
        {
            get
            {
                return this._duration;
            }
            set
            {
                this._duration = value;
            }
        }

        public int summonType
        {
            get
            {
                return this._summonType;
            }
        }
    }
}
