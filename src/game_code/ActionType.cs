/*
 * Integer codes for action kinds, from character and effect actions to target selection, triggers
 * and special actions.
 */
namespace Battle
{
    public class ActionType
    {
        public const int NONE = 0;//无

        public const int CHARACTER = 1; //角色动作

        public const int EFFECT = 2; //特效动作

        public const int CHARACTER_EFFECT = 3; //角色对应的子特效动作

        public const int TARGET_SELECTION = 4; //选取目标动作

        public const int TRIGGER = 5; //触发技能

        public const int SPECIAL = 11; //特殊动作



    }
}
