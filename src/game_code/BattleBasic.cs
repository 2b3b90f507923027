/*
 * Shared battle tuning constants: timing, speeds, fury cap, effect and character ID bases, and
 * result panel effect IDs.
 */
using UnityEngine;

namespace Battle
{
    public class BattleBasic
    {
        /// <summary>
        /// A 0.04 second frame gives 25 frames per second.
        /// </summary>
        public const float FRAME_TIME = 0.04f;
        public const float BATTLE_SPEED = 1f;

        /// <summary>
        /// Fast mode runs at 1.5 times the normal BATTLE_SPEED of 1.
        /// </summary>
        public const float FAST_BATTLE_SPEED = 1.5f;

        public const float MIN_STOP = 0.2f;

        public const float MIN_ROTATE_STOP = 10;

        public const float MAX_FURY = 1000;

        public readonly static int[] IN_BATTTLE_SKILLS = new int[]
        {
            310032,

        };

        public const int BURST_EXPLODE_EFFECT_ID = 11036;

        public const float UNREADY_WALK_SPEED = 8;

        public const float WALK_SPEED = 4;

        public const float ATTACK_SPEED = 100;

        /// <summary>
        /// The default ATTACK_SPEED of 100 lies between this minimum of 55 and the maximum of 180.
        /// </summary>
        public const float MIN_ATTACK_SPEED = 55;

        public const float MAX_ATTACK_SPEED = 180;

        public const float ATTACK_CD = 3;

        public const float ROTATE_SPEED = 8;

        public const float CAUTION_AREA = 15;

        public const float MODEL_RADIUS_TO_EFFECT_SCALE = 0.5f;

        public const float EFFECT_MAX_SCALE = 2;

        public const float BE_HIT_MAX_HP_PERCENT = 0.1f;

        public const float ALL_READY_ACTIVE_DELAY = 0.2f;

        public const int COMMON_SKILL_CAST_EFFECT = 13040;

        public const int CHARACTER_START_ID = 30000;

        public const int EFFECT_START_ID = 10000;
        public const int BATTLE_LIMIT_TIME = 90;//秒

        public  const int  SURPRISE_EFFECT = 11010;////突袭粒子特效

        public  const int  BATTLE_WIN_PANEL_EFFECT = 16001;//胜负面板特效ID

        public const int BATTLE_LOSE_PANEL_EFFECT = 16002;
    }
}
