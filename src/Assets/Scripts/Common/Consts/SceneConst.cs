/// <summary>
/// @description 场景使用常量
/// </summary>
internal class SceneConst
{
    /// <summary>
    /// Scene ids are five digits. ID_PIRATE_SCENE shares 41003 with RankMatchConst.BATTLE_SCENE_ID.
    /// </summary>
    public const int ID_NONE = 0;

    //! 主城地图ID
    public const int ID_MAIN_CASTLE = 45001;

    //! 海盗岛地图ID
    public const int ID_PIRATE_LAND_SCENE = 45004;

    //! 海盗副本ID
    public const int ID_PIRATE_SCENE = 41003;
}
