/*
 * Instance constants: normal and TYPE_ALITIST types with their start chapters and progress,
 * chapter bounds 1 to 7, wave and challenge result codes, camera placement, troop and model type
 * ids, and chapter title arrays.
 */
using UnityEngine;

public class InstanceConst
{
    public const int TYPE_NORMAL = 0;
    public const int TYPE_ALITIST = 1;
    public const int START_NORMAL_CHAPTER = 1;
    public const int START_ALITIST_CHAPTER = 1;
    public const int START_NORMAL_PROGRESS = 1;
    public const int START_ALITIST_PROGRESS = 1;
    public const int MAX_CHAPTER = 7;
    public const int MIN_CHAPTER = 1;
    public const int HIGHEAST_EVA = 3;
    public const int SWAP_ITEM_ID = 55041;
    public const int ALITIST_OPEN_LV = 11;

	public const int CHAPTER_LIMIT = 7;
    public const int NO_CHALLENGE_REPEAT = -1;

    public const int MAX_WAVE = 3;
    public const int INSTANCE_ID_NONE = -1;
    // 1表示胜利，0表示失败
    public const int CHALLENGE_RESULT_WIN = 1;
    public const int CHALLENGE_RESULT_LOSE = 0;
    /// <summary>
    /// Results are three-valued because timeout is 2, so they cannot be treated as a bool.
    /// </summary>
    public const int CHALLENGE_RESULT_TIMEOUT = 2;

    /// <summary>
    /// These are mutable static Vector3 values: reading one gives a copy, but reassigning the field
    /// changes it for every later reader.
    /// </summary>
    public static Vector3 INSTANCE_CAMERA_POS = new Vector3(-26f, 42.3f, -524.4f);
    public static Vector3 INSTANCE_CAMERA_ROT = new Vector3(54f, 0f, 0f);

    //队伍类型
    public const int TROOP_TYPE_INSTANCE = 0;
    public const int TROOP_TYPE_PIRATE_BATTLE = 1;
    public const int TROOP_TYPE_MERCENARY_START = 2;
    public const int TROOP_TYPE_MERCENARY_ROB = 3;
	public const int TROOP_TYPE_RANKMATCH_ATTACK = 4;
	public const int TROOP_TYPE_RANKMATCH_DEFEND = 5;
    public const int TROOP_TYPE_THE_WELL_OF_ETEMITY = 6;
    public const int TROOP_TYPE_GUARD_ATTACK = 7;
    public const int TROOP_TYPE_GUARD_DEFENSE = 8;
    public const int TROOP_TYPE_DEMO_BATTLE = 9;
    /// <summary>
    /// Troop types run from 0 to 10 without gaps and are numbered separately from MODEL_TYPE
    /// values; for example, rank match is troop 4 or 5 but model 4.
    /// </summary>
    public const int TROOP_TYPE_THE_WELL_OF_ETEMITY_WOMEN = 10;

	//战斗中的名字类型
	public const int MODEL_TYPE_NONE = 0;
	public const int MODEL_TYPE_INSTANCE = 1;
	public const int MODEL_TYPE_PIRATE = 2;
	public const int MODEL_TYPE_MERCENARY = 3;
	public const int MODEL_TYPE_RANKMATCH = 4;
    public const int MODEL_TYPE_THE_WELL_OF_ETEMITY = 5;
    public const int MODEL_TYPE_GUARD = 6;
    public const int MODEL_TYPE_DEMO_BATTLE = 7;

    //还在打天下岛
    public const string ISLAND_NAME = "45002";

    //副本挑战胜利时，开始转动圆盘的特效Id
    public const int EFFECT_PROGRESS = 16507;

    //最大可选择出战的英雄数量.
    public const int MAX_SELECTED_HERO_NUM = 5;

	/// <summary>
	/// Both arrays are indexed from 0, so chapter n, from MIN_CHAPTER to MAX_CHAPTER, sits at index
	/// n - 1. Each holds seven entries to match MAX_CHAPTER.
	/// </summary>
	public static string[] CHAPTER_ORDER = new string[]{"第一章", "第二章", "第三章", "第四章", "第五章", "第六章", "第七章"};
	public static string[] CHAPTER_NAME = new string[]{"守卫家园", "银月危机", "达拉然", "海山圣战", "冰封王座", "厄运真相", "营救娜迦"};
}
