/*
 * Resource names for UI art: atlas names and a dictionary mapping keys of the form prefix_n to
 * sprite names. The dictionary is built on the first read, and later reads return the same
 * instance.
 */
using System.Collections.Generic;

public class ResConst
{
    //! 图集必须存放在Atlas目录下面
    public const string ICON_HERO_HEAD = "Icon_HeroHead";
    public const string COMMON_VIEW_ATLAS = "CommonViewAtlas";
    public const string ICON_GOODS = "Icon_Goods";
    /// <summary>
    /// Two atlas names joined by '|' in one string; a reader must split on that character to get
    /// both.
    /// </summary>
    public const string HERO_COMMON_ATLAS = "HeroCommonViewAtlas|HeroCommonViewAtlas1";

    private static Dictionary<string, string> _COMMON_NAME_DIC;

    public static Dictionary<string, string> COMMON_NAME_DIC
    {
        get
        {
            if (_COMMON_NAME_DIC == null)
            {
                _COMMON_NAME_DIC = new Dictionary<string, string>();
                // color_0 to color_5 each map to a distinct frame sprite.
                _COMMON_NAME_DIC["color_0"] = "panel-kuanghui";
                _COMMON_NAME_DIC["color_1"] = "panel-kuangbai";
                _COMMON_NAME_DIC["color_2"] = "panel-kuanglv";
                _COMMON_NAME_DIC["color_3"] = "panel-kuanglan";
                _COMMON_NAME_DIC["color_4"] = "panel-kuangzi";
                _COMMON_NAME_DIC["color_5"] = "panel-kuanghong";

                // Quality 0–10 collapses onto four frames: 0–1 share one, 2–3 the next, 4–6 the
                // next and 7–10 the last. Quality 5 therefore yields the same frame as quality 4.
                _COMMON_NAME_DIC["quality_rect_0"] = "panel-kuangbai";
                _COMMON_NAME_DIC["quality_rect_1"] = "panel-kuangbai";
                _COMMON_NAME_DIC["quality_rect_2"] = "panel-kuanglv";
                _COMMON_NAME_DIC["quality_rect_3"] = "panel-kuanglv";
                _COMMON_NAME_DIC["quality_rect_4"] = "panel-kuanglan";
                _COMMON_NAME_DIC["quality_rect_5"] = "panel-kuanglan";
                _COMMON_NAME_DIC["quality_rect_6"] = "panel-kuanglan";
                _COMMON_NAME_DIC["quality_rect_7"] = "panel-kuangzi";
                _COMMON_NAME_DIC["quality_rect_8"] = "panel-kuangzi";
                _COMMON_NAME_DIC["quality_rect_9"] = "panel-kuangzi";
                _COMMON_NAME_DIC["quality_rect_10"] = "panel-kuangzi";

                // Overlay per quality: entries 0, 1, 2, 4 and 7 are empty. The others add a +n
                // suffix that counts steps within their frame group, so quality 9 gives the +2
                // overlay of the 7–10 frame.
                _COMMON_NAME_DIC["quality_over_0"] = "";
                _COMMON_NAME_DIC["quality_over_1"] = "";
                _COMMON_NAME_DIC["quality_over_2"] = "";
                _COMMON_NAME_DIC["quality_over_3"] = "panel_100x100kuanglv+1";
                _COMMON_NAME_DIC["quality_over_4"] = "";
                _COMMON_NAME_DIC["quality_over_5"] = "panel_100x100kuanglan+1";
                _COMMON_NAME_DIC["quality_over_6"] = "panel_100x100kuanglan+2";
                _COMMON_NAME_DIC["quality_over_7"] = "";
                _COMMON_NAME_DIC["quality_over_8"] = "panel_100x100kuangzi+1";
                _COMMON_NAME_DIC["quality_over_9"] = "panel_100x100kuangzi+2";
                _COMMON_NAME_DIC["quality_over_10"] = "panel_100x100kuangzi+3";

                _COMMON_NAME_DIC["category_0"] = "";
                _COMMON_NAME_DIC["category_1"] = "icon_shuxingli2";
                _COMMON_NAME_DIC["category_2"] = "icon_shuxingmin2";
                _COMMON_NAME_DIC["category_3"] = "icon_shuxingzhi2";

                // Cost keys are sparse: 4, 6, 8 and 9 have no entry, so indexing with cost_4
                // throws KeyNotFoundException.
                _COMMON_NAME_DIC["cost_0"] = "";
                _COMMON_NAME_DIC["cost_1"] = "icon_jinbi";
                _COMMON_NAME_DIC["cost_2"] = "icon_zuanshi";
                _COMMON_NAME_DIC["cost_3"] = "meishuzi_EPX1";
                _COMMON_NAME_DIC["cost_5"] = "icon_tili";//体力
                _COMMON_NAME_DIC["cost_7"] = "icon_shihunbi";
                _COMMON_NAME_DIC["cost_10"] = "icon_longhunbi";
                _COMMON_NAME_DIC["cost_11"] = "icon_juanzhang";


                // Keys 0 to 8 cover ItemConst's item types 1–8 plus 0; only 3 and 5 name a sprite.
                _COMMON_NAME_DIC["item_category_0"] = "";
                _COMMON_NAME_DIC["item_category_1"] = "";
                _COMMON_NAME_DIC["item_category_2"] = "";
                _COMMON_NAME_DIC["item_category_3"] = "icon_linghunshi";
                _COMMON_NAME_DIC["item_category_4"] = "";
                _COMMON_NAME_DIC["item_category_5"] = "panel_suipian";
                _COMMON_NAME_DIC["item_category_6"] = "";
                _COMMON_NAME_DIC["item_category_7"] = "";
                _COMMON_NAME_DIC["item_category_8"] = "";
            }

            return _COMMON_NAME_DIC;
        }
    }
}
