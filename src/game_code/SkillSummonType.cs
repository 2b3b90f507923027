namespace Battle
{
    /// <summary>
    /// Values start at 1, so 0 matches no summon type.
    /// </summary>
    public class SkillSummonType
    {
        public const int SHADOW = 1; //本身的复制

        public const int MONSTER = 2; //小怪

        public const int PANDA = 3; //啊熊之类的事物 需要切模的

        public const int TB = 4; //熊猫BOSS冲锋  需要切模  也需要进场动画
    }
}
