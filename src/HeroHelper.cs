/*
 * Static helpers that turn hero, item and rank numbers into NGUI display. Some map a quality,
 * category or phase to a sprite name or colored label. Others fill a prefab's named children
 * (hero_i, goods_i, star_i, sp_quality and so on) from data and hide the unused slots.
 * GetQualityName, GetHeroModelBgResName and GetQualityFrameName share the same quality bands: 1,
 * 2–3, 4–6 and 7 and up. Slot fillers set repositionNow on the parent UIGrid, if one exists, so
 * NGUI lays out the visible children again. The class holds no state, so calls can come in any
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 英雄Helper
/// </summary>
public class HeroHelper
{
    /// <summary>
    /// 获得质变等级显示文本
    /// </summary>
    public static string GetQualityLevelText(int qualityLevel)
    {
        // Qualities with no '+' step (1, 2, 4, 7) and any out-of-range value fall through the
        // switch and keep this empty string, so callers can append the result unconditionally.
        string result = string.Empty;

        // The suffix counts steps within a band and wraps them in that band's NGUI color tag; e.g.
        // 6 is the second step above 4, so it gives '+2' in the same tag as 5.
        switch(qualityLevel)
        {
            case 3:
                result = "[25fb06]+1[-]";
                break;
            case 5:
                result = "[00aeff]+1[-]";
                break;
            case 6:
                result = "[00aeff]+2[-]";
                break;
            case 8:
                result = "[ff00d8]+1[-]";
                break;
            case 9:
                result = "[ff00d8]+2[-]";
                break;
            case 10:
                result = "[ff00d8]+3[-]";
                break;
        }

        return result;
    }

    /// <summary>
    /// 获得英雄属性图标名称(红绿蓝)
    /// </summary>
    public static string GetCategoryIconName(int category)
    {
        // Categories 1 and 2 get their own icons; every other value, including 0 or negatives,
        // falls through to the third icon.
        if(category == 1)
        {
            return "icon_shuxingli2";
        }
        else if(category == 2)
        {
            return "icon_shuxingmin2";
        }

        return "icon_shuxingzhi2";
    }

    /// <summary>
    /// 获得英雄模型背景资源名称
    /// </summary>
    public static string GetHeroModelBgResName(int quality)
    {
        // Same bands and names as GetQualityFrameName with prefix "3"; e.g. quality 5 fails <2 and
        // <4 and passes <7, giving the third name.
        if(quality < 2)
        {
            return "panel_yingxiongkapai3bai";
        }
        else if(quality < 4)
        {
            return "panel_yingxiongkapai3lv";
        }
        else if(quality < 7)
        {
            return "panel_yingxiongkapai3lan";
        }
        
        return "panel_yingxiongkapai3zi";
    }

    /// <summary>
    /// Fills slots hero_0 to hero_(maxCount-1) under target from infos in order; with maxCount 5
    /// and three infos, hero_3 and hero_4 are turned off.
    /// </summary>
    public static void ShowHero(GameObject target, int maxCount, List<BaseHeroInfo> infos)
    {
        for(int i = 0; i < maxCount; i++)
        {
            GameObject go = GameUITools.FindChild(target, "hero_" + i);

            if(i < infos.Count)
            {
                BaseHeroInfo info = infos[i];
                ShowHeroIcon(go, info.icon, false, info.qualityLv, info.level, info.starLv);
                go.SetActive(true);
            }
            else if(go != null)
            {
                go.SetActive(false);
            }
        }

        // repositionNow defers the grid layout to NGUI's next update, after all the visibility
        // changes above have been applied.
        UIGrid grid = target.GetComponent<UIGrid>();
        if(grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 显示英雄头像
    /// </summary>
    public static void ShowHeroIcon(GameObject target, int icon, bool gray = false, int qualityLv = 0, int level = 0, int starLv = 0)
    {
        // Each named child is looked up and skipped if absent, so one helper serves icon prefabs
        // with or without a frame, overlay, stars or level badge.
        UISprite sp = target.GetComponent<UISprite>();
        if(sp != null)
        {
            IconUtils.LoadIcon(sp, icon);
        }

        GameObject go = GameUITools.FindChild(target, "sp_quality");
        if(go != null)
        {
            go.GetComponent<UISprite>().spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + qualityLv];
        }

        go = GameUITools.FindChild(target, "sp_quality+");
        if(go != null)
        {
            string resName = ResConst.COMMON_NAME_DIC["quality_over_" + qualityLv];

            // An empty dictionary entry means this quality has no overlay, so the child is hidden
            // rather than shown with a blank sprite.
            if(string.IsNullOrEmpty(resName))
            {
                go.SetActive(false);
            }
            else
            {
                go.GetComponent<UISprite>().spriteName = resName;
                go.SetActive(true);
            }
        }

        go = GameUITools.FindChild(target, "star");
        if(go != null)
        {
            ShowStar(go, 5, starLv);
        }

        go = GameUITools.FindChild(target, "bg_lv");
        if(go != null)
        {
            // A level of 0 or below hides the badge and clears the label, so callers can pass the
            // default 0 when no level should show.
            go.SetActive(level > 0);
        }

        go = GameUITools.FindChild(target, "txt_lv");
        if(go != null)
        {
            go.GetComponent<UILabel>().text = level > 0 ? level + "" : string.Empty;
        }
    }

    /// <summary>
    /// 显示技能头像
    /// </summary>
    public static void ShowSkillIcon(GameObject target, int icon, int type)
    {
        UISprite sp = target.GetComponent<UISprite>();
        if(sp != null)
        {
            IconUtils.LoadIcon(sp, icon);
        }

        GameObject go = GameUITools.FindChild(target, "sp_quality");
        if(go != null)
        {
            go.GetComponent<UISprite>().spriteName = ResConst.COMMON_NAME_DIC["color_" + type];
        }
    }

    /// <summary>
    /// 显示物品头象
    /// </summary>
    public static void ShowGoodsIcon(GameObject target, int tId, int qualityLv, int type)
    {
        UISprite sp = target.GetComponent<UISprite>();
        if(sp != null)
        {
            // Items load their icon by template id through LoadItemIcon, whereas heroes and skills
            // pass an icon id to LoadIcon.
            IconUtils.LoadItemIcon(sp, tId);
        }

        GameObject go = GameUITools.FindChild(target, "sp_quality");
        if(go != null)
        {
            go.GetComponent<UISprite>().spriteName = ResConst.COMMON_NAME_DIC["color_" + qualityLv];
        }

        go = GameUITools.FindChild(target, "sp_type");
        if(go != null)
        {
            // Only item types 3 and 5 carry a category marker; any other type hides it, so a
            // reused slot drops a marker left from earlier data.
            if(type == 3 || type == 5)
            {
                go.SetActive(true);
                go.GetComponent<UISprite>().spriteName = ResConst.COMMON_NAME_DIC["item_category_" + type];
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 显示星级
    /// </summary>
    public static void ShowStar(GameObject target, int limit, int level, string limitName, string levelName)
    {
        // Walks a fixed five slots regardless of limit: stars below level get levelName, stars
        // from level up to limit get limitName, and the rest are hidden. E.g. with limit 3 and
        // level 1, star_0 uses levelName, star_1 and star_2 use limitName, and star_3 and star_4
        // are hidden.
        for(int i = 0; i < 5; i++)
        {
            GameObject go = GameUITools.FindChild(target, "star_" + i);

            if(i < level)
            {
                go.SetActive(true);
                go.GetComponent<UISprite>().spriteName = levelName;
            }
            else if(i < limit)
            {
                go.SetActive(true);
                go.GetComponent<UISprite>().spriteName = limitName;
            }
            else if(go != null)
            {
                go.SetActive(false);
            }
        }

        UIGrid grid = target.GetComponent<UIGrid>();
        if(grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 显示星级
    /// </summary>
    public static void ShowStar(GameObject target, int limit, int level)
    {
        // Only slots below limit are visited, so star_limit and beyond keep their previous state;
        // those below level are shown and the rest hidden, and all keep their own sprite.
        for(int i = 0; i < limit; i++)
        {
            GameObject go = GameUITools.FindChild(target, "star_" + i);

            if(i < level)
            {
                go.SetActive(true);
            }
            else if(go != null)
            {
                go.SetActive(false);
            }
        }

        UIGrid grid = target.GetComponent<UIGrid>();
        if(grid != null)
        {
            grid.repositionNow = true;
            // Assigning onReposition replaces any earlier handler on this grid; after each layout
            // it calls Invalidate(true) on every child sprite so they refresh at their new
            // positions.
            grid.onReposition = () =>
            {
                List<Transform> list = grid.GetChildList();
                foreach(Transform trans in list)
                {
                    UISprite sp = trans.gameObject.GetComponent<UISprite>();
                    if(sp != null)
                    {
                        sp.Invalidate(true);
                    }
                }
            };
        }
    }

    /// <summary>
    /// 显示进度
    /// </summary>
    public static void ShowProgress(GameObject target, int width, float value, float limit)
    {
        GameUITools.FindChild<UILabel>(target, "txt").text = value + "/" + limit;
        UISprite sp = GameUITools.FindChild<UISprite>(target, "sp");

        // A value of 0 or below hides the fill sprite instead of sizing it to zero.
        if(value > 0)
        {
            sp.gameObject.SetActive(true);
            // Width scales with value clamped to limit, so the bar never overflows: width 200,
            // value 30, limit 40 gives 200*0.75 = 150, and value 50 gives the full 200.
            sp.width = (int)(width * (Mathf.Min(value, limit) / limit));
        }
        else
        {
            sp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示物品
    /// </summary>
    public static void ShowGoods(GameObject target, BetterList<SimpleGoodsInfo> infos, bool showNumIfOne = false)
    {
        // The loop runs once per child of target and looks up each goods_i by name; a missing
        // goods_i is skipped, and infos beyond the child count are not shown.
        Transform temp = target.transform;

        for(int i = 0; i < temp.childCount; i++)
        {
            GameObject go = GameUITools.FindChild(target, "goods_" + i);
            if(go == null)
            {
                continue;
            }

            if(i < infos.size)
            {
                ShowGoodsIcon(go, infos[i].tId, infos[i].quality, infos[i].type);

                GameObject txtNum = GameUITools.FindChild(go, "txt_num");
                if(txtNum != null)
                {
                    // With showNumIfOne false, an amount of 1 or less leaves the label empty and
                    // only 2 or more is shown; with true the amount always shows, as
                    // EnchantBackPanel requests.
                    if(showNumIfOne)
                    {
                        txtNum.GetComponent<UILabel>().text = infos[i].amount + "";
                    }
                    else
                    {
                        txtNum.GetComponent<UILabel>().text = infos[i].amount > 1 ? (infos[i].amount + "") : string.Empty;
                    }
                }

                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }

        UIGrid grid = target.GetComponent<UIGrid>();
        if(grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 显示排名阶位
    /// </summary>
    public static void ShowRankPhase(UISprite target, int phase)
    {
        target.spriteName = ResNameUtil.GetPhaseResName2(phase);
        target.MakePixelPerfect();

        UISprite sp = GameUITools.FindChild<UISprite>(target.gameObject, "Sprite");

        // Only phases 1 to 12 get the overlay from GetPhaseResName(phase, 0); 0, negatives and 13
        // or more hide it, while the base sprite is set for every phase.
        if(phase > 0 && phase < 13)
        {
            sp.gameObject.SetActive(true);
            sp.spriteName = ResNameUtil.GetPhaseResName(phase, 0);
            sp.MakePixelPerfect();
        }
        else
        {
            sp.gameObject.SetActive(false);
        }
    }

    public static void ShowHeroModelFrame(GameObject target, int qualityLv)
    {
        // The outer frame uses the "4" variant of the quality band name and both inner backgrounds
        // use the "3" variant, so all three follow the same band.
        target.GetComponent<UISprite>().spriteName = GetQualityFrameName(qualityLv, "4");
        GameUITools.FindChild<UISprite>(target, "bg_1").spriteName = GetQualityFrameName(qualityLv, "3");
        GameUITools.FindChild<UISprite>(target, "bg_2").spriteName = GetQualityFrameName(qualityLv, "3");
    }

    public static void ChangeShaders(GameObject obj, Shader shader)
    {
        if(obj == null)
        {
            return;
        }

        SkinnedMeshRenderer[] renderers = obj.GetComponentsInChildren<SkinnedMeshRenderer>();

        foreach(SkinnedMeshRenderer renderer in renderers)
        {
            // Shaders are compared by name, so a renderer already on a same-named shader is left
            // alone; only active skinned meshes are found, because GetComponentsInChildren skips
            // inactive ones by default.
            if(renderer.material.shader.name != shader.name)
                renderer.material.shader = shader;
        }
    }

    public static string GetQualityName(int quality)
    {
        string result = string.Empty;

        // Plain names for qualities 1 to 10, and an empty string for anything else; the groups
        // 2–3, 4–6 and 7–10 are the same bands the frame helpers use.
        switch(quality)
        {
            case 1:
                result = "白色";
                break;
            case 2:
                result = "绿色";
                break;
            case 3:
                result = "绿色+1";
                break;
            case 4:
                result = "蓝色";
                break;
            case 5:
                result = "蓝色+1";
                break;
            case 6:
                result = "蓝色+2";
                break;
            case 7:
                result = "紫色";
                break;
            case 8:
                result = "紫色+1";
                break;
            case 9:
                result = "紫色+2";
                break;
            case 10:
                result = "紫色+3";
                break;
        }

        return result;
    }

    public static string GetQualityNameColor(int quality)
    {
        string result = string.Empty;

        switch(quality)
        {
            case 1:
                result = "白色";
                break;
            case 2:
                result = "[25fb06]绿色[-]";
                break;
            case 3:
                result = "[25fb06]绿色+1[-]";
                break;
            case 4:
                result = "[00aeff]蓝色[-]";
                break;
            case 5:
                result = "[00aeff]蓝色+1[-]";
                break;
            case 6:
                result = "[00aeff]蓝色+2[-]";
                break;
            case 7:
                result = "[ff00d8]紫色[-]";
                break;
            case 8:
                result = "[ff00d8]紫色+1[-]";
                break;
            case 9:
                result = "[ff00d8]紫色+2[-]";
                break;
            case 10:
                result = "[ff00d8]紫色+3[-]";
                break;
        }

        return result;
    }

    /// <summary>
    /// 获得质变模型边框名称
    /// </summary>
    public static string GetQualityFrameName(int qualityLv, string prefix)
    {
        // prefix selects the art variant and the suffix the band (below 2, 2–3, 4–6, 7 or more);
        // e.g. qualityLv 3 with prefix "4" fails <2, passes <4 and gets the second band's name.
        if(qualityLv < 2)
        {
            return "panel_yingxiongkapai" + prefix + "bai";
        }
        else if(qualityLv < 4)
        {
            return "panel_yingxiongkapai" + prefix + "lv";
        }
        else if(qualityLv < 7)
        {
            return "panel_yingxiongkapai" + prefix + "lan";
        }
        return "panel_yingxiongkapai" + prefix + "zi";
    }
}
