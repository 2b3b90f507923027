/*
 * Settings for the mercenary escort scene: scene ID, unlock level, cart types, the X range 508 to
 * 540 robots move along, camera positions and rotation, costs, timers and talk lines. OPEN_LV,
 * TYPES, the camera vectors and TALK_CONTENT are static fields rather than const, so any code may
 * reassign them at runtime.
 */
using UnityEngine;

public class MercenaryConst
{
    public const int MERCENARY_SCENE_ID = 45003;
    public static int OPEN_LV = 14;
    public static int[] TYPES = new int[] { 1, 2, 3, 4 };

    public const float X_POS_STAR = 508;//机器人初始位置
    public const float X_POS_END = 540;//机器人结束位置
    public const float Z_POS_MIN = -186;

    public const float Y_POS = 6;

    public const int MAX_MERCENARY_INDEX = 6;
    public const int TRAN_TIMES = 2;
    public const int CAN_ROBED_TIMES = 3;

    public const int ROB_COST = 6;
    public const int TRAN_COST = 6;

    public static Vector3 cameraPos1 = new Vector3(515, 15, -190);
    public static Vector3 cameraPos2 = new Vector3(530, 15, -190);
    public static Vector3 cameraRot = new Vector3(43, 0, 0);

    public const float CAMERA_MOVE_SPEED = 20;//摄像机移动速度

    public const int REFRESH_COST = 20;//刷新花费
    public const int REFRESH_TIME = 10;//刷新冷却时间
    public const int LOCK_TIME = 60;//回忆锁定时间

    public static string[] TALK_CONTENT = new string[] { "不要抢伦家啦", "再抢，就不爱你啦", "别点我，我害羞" };

    public const int BTN_EFFECT_ID = 16513;

    public const string TALK_PANEL_NAME = "M_TalkPanel";

    public enum ViewPart
    {
        part1,
        part2
    }

    /// <summary>
    /// The unlock level 14 is written into this text literally, so changing OPEN_LV does not update
    /// it.
    /// </summary>
    public const string HELP_INFO = "1、玩家战队等级达到14级开放此功能；\n2、镖车分为4个不同难度等级，根据玩家战队等级开启；\n3、难度越高奖励越丰厚，运镖时间当然也会略长一点咯~~\n4、点击正在运镖的其它玩家，可进行劫镖操作，劫镖成功会有意外奖励哦！\n5、当其它玩家镖车将要到达终点时是不可打劫的哦，想要行动要抓紧啦~~";
}
