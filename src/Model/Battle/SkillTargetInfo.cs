namespace Battle
{
    /// <summary>
    ///目标选择信息
    /// </summary>
    public class SkillTargetInfo
    {

        /// <summary>
        ///目标选择行的方式 1：自己，2:从攻击范围中，选择一个，3：攻击范围中所有的人
        /// </summary>
        public int type;


        /// <summary>
        ///针对效果为加血，加buff是否有效果（false：对自己全体有效果，true：对敌方有误效果时，自己得到效果）
        /// </summary>
        public bool containsSelf;

        /// <summary>
        ///怒气选择的最高优先级(1:生命最低，2，生命比例最低，3，物理攻击最高，4魔法攻击最高，5：怒气最高， 6：物理防御最高，7：魔法防御最高，8:速度最慢 9,10 特殊职业选择)
        /// </summary>
        public int sortType;

        /// <summary>
        ///0/1/2:敌方/我方/已方&&敌方 身边的武将 根据type选择
        /// </summary>
        public int side; //0/1/2:敌方/我方/已方&&敌方

        /// <summary>
        ///针对战棋攻击距离内最近的几个武将
        /// </summary>
        public int nums;

        /// <summary>
        ///怒气技能专用，代表targetfetch代表怒气选取对象是否附带攻击范围内的武将
        /// </summary>
        public bool isFetch;

        /// <summary>
        ///怒气技能专用，代表targetfetch的数量
        /// </summary>
        public int fetchIndex;
        /// <summary>
        /// These defaults apply only to fields a caller doesn't assign: one target, sortType 1,
        /// side 2, type 2.
        /// </summary>
        public SkillTargetInfo()
        {
            type = 2;
            containsSelf = false;
            sortType = 1;
            side = 2;
            nums = 1;
            isFetch = false;
            fetchIndex = 0;
        }
    }
}
