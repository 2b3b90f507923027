/*
 * Hero constants: ability categories, star range 1 to 5 and quality range 1 to 10, team size,
 * equipment slots, skill types, quality values, effect ids and race values. GetRaceFrameName maps
 * a race to a frame sprite name.
 */
using UnityEngine;

/// <summary>
/// 英雄常量.
/// </summary>
public class HeroConst
{
    //能力分类
    public const int ABILITY_CATEGORY_ALL = 0;
    public const int ABILITY_CATEGORY_TANK = 1;
    public const int ABILITY_CATEGORY_DPS = 2;
    public const int ABILITY_CATEGORY_ASSIST = 3;

    //技能类型
    public const int SKILL_TYPE_0 = 0;

    //英雄最小最大等级
    public const int HERO_MIN_STAR_LV = 1;
    public const int HERO_MAX_STAR_LV = 5;
    public const int HERO_MIN_QUALITY_LV = 1;
    public const int HERO_MAX_QUALITY_LV = 10;
    /// <summary>
    /// Each row pairs an item template id with a number, for example 55002 with 300.
    /// </summary>
    public static int[,] EXP_ITEMS = {
		{55001,60},
		{55002,300},
		{55003,1500}
	};
    //队伍中英雄的个数
    public const int MAX_TEAM_MEM_AMOUNT = 5;

    //云中君战队海盗船参加条件
    public const int TROOP_PIRATE_BATTLE_MIN_LEVEL = 20;
    //装备位
	public static int[] EQUIP_PLACE = {1,2,3,4,5,6};
    //技能类型集合
    public static int[] SKILL_TYPE = { 0, 1, 2, 3, 4 };
    //品质集合
    public static int[] QUALITY = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

	/// <summary>
	/// Races 0 to 3 pick panel_bj3, panel_bj1, panel_bj4 and panel_bj2 in turn. Any other value,
	/// including a negative one, falls back to panel_bj3, the same as race 0.
	/// </summary>
	public static string GetRaceFrameName(int race) {
		string raceFrameName = "panel_bj3";
		switch (race) {
		case 0:
			raceFrameName = "panel_bj3";
			break;
		case 1:
			raceFrameName = "panel_bj1";
			break;
		case 2:
			raceFrameName = "panel_bj4";
			break;
		case 3:
			raceFrameName = "panel_bj2";
			break;
		default:
			break;
		}
		
		return raceFrameName;
	}
    
    public const int EFFECT_STAR = 16005;
    public const int EFFECT_PROMOTE = 16004;
    public const int EFFECT_BTN = 16011;

    /// <summary>
    /// 第一个可召唤的英雄id
    /// </summary>
    public const int FIRST_HERO_ID = 31011;
    //种族类型--加成产地种族英雄
	public const int RACE_REN_ZHU = 0;
	public const int RACE_JING_LING = 1;
	public const int RACE_TIAN_ZAI = 2;
	public const int RACE_SHOU_REN = 3;
}
