/// <summary>
/// Command codes in which several pairs share a value, such as auto_fight_cs and auto_fight_sc.
/// Those pairs compare equal, so one switch cannot list both as cases.
/// </summary>
public enum Command
{
    GET_ENERGY_INFO_10012 = 10012,
    BUY_ENERGY_10013 = 10013,
    CMD_SET_FUNC_11004 = 11004,
    auto_fight_cs = 11005,
    auto_fight_sc = 11005,
    tm_boat_outer_info_cs = 16100,
    tm_boat_outer_info_sc = 16100,
    tm_boat_takegold_cs = 16101,
    tm_boat_battle_info_cs = 16102,
    tm_boat_battle_info_sc = 16102,
    boat_outer_open_box_cs = 16103,
    tm_boat_open_box_sc = 16103,
    boat_refresh_info_cs = 16104,
    boat_refresh_info_sc = 16104,
    battle_boat_info = 16105,
    boat_can_battle_info = 16106,
}
