namespace Battle
{
    /// <summary>
    /// Values run 1 to 13 in order and are not bit flags, so one int holds one type.
    /// </summary>
    public class TargetType
    {
        public const int SELF = 1;//自身

        public const int DISTANCE = 2;//距离最近距离最远

        public const int HP = 3;//血值

        public const int FURY = 4;//怒气

        public const int HP_PERCENT = 5;//血量百分比

        public const int STRENGTH = 6;//力量

        public const int AGILITY = 7;//敏捷

        public const int INTELEGENCE = 8;//智力

        public const int NOT_INTELEGENCE_CATEGORY = 9;//非智力类角色

        public const int TRIGGER = 10;//触发目标

        public const int UNFULL_FURY = 11;//怒气未满

        public const int SP_REVENGE = 12;//怒气值全满，或者血量少于半的随机一个英雄

        public const int SP_DEAD_TWIST = 13;//将死英雄，将要扭转战局，消灭该英雄    一个英雄挂掉
    }
}
