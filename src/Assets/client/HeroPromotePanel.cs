/*
 * Plays the hero evolve result screen, comparing the hero before and after: old and new growth
 * values, the 3D model, old and new icons, and stars that step up after a delay. ShowEvolveInfo
 * builds all of it from one EvolveInfo after running the one-time Init. OnCloseClick hides the
 * panel, frees the model texture and the three effects, then dispatches EVENT_HERO_EVOLVE_CLOSED
 * for listeners. starNum carries the new star count from ShowEvolveInfo to the delayed ShowStar
 * coroutine.
 */
using Interface.Base;
using Battle;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroEvolvePanel : PopContainer
{
    /// <summary>
    /// Dispatched from OnCloseClick after the model and effects are released.
    /// </summary>
    public const string EVENT_HERO_EVOLVE_CLOSED = "eventHeroEvolveClosed";

    private UIButton btnClose;
    private UILabel txtHeroLv;
    private UILabel txtHeroName;
    private UILabel txtOldStrength;
    private UILabel txtNewStrength;
    private UILabel txtOldInteligence;
    private UILabel txtNewInteligence;
    private UILabel txtOldAgility;
    private UILabel txtNewAgility;
    private UISprite iconCategory;
    private GameObject spModelBg;
    private GameObject star;
    private GameObject oldIcon;
    private GameObject newIcon;

    private UITexture modelTexture;

    private UIEffectDisplay effect_promote;
    private UIEffectDisplay effect_star;
    private UIEffectDisplay effect2;

    private HeroPromote heroPromote;
    /// <summary>
    /// Star count stored for ShowStar, which runs two seconds after ShowEvolveInfo.
    /// </summary>
    private int starNum = 0;

    private bool isInit;

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;

        txtHeroLv = GameUITools.FindChild<UILabel>(gameObject, "txt_lv");
        txtHeroName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");
        txtOldStrength = Find<UILabel>("txt_strength_old");
        txtNewStrength = Find<UILabel>("txt_strength_new");
        txtOldInteligence = Find<UILabel>("txt_intelligence_old");
        txtNewInteligence = Find<UILabel>("txt_intelligence_new");
        txtOldAgility = Find<UILabel>("txt_agility_old");
        txtNewAgility = Find<UILabel>("txt_agility_new");
        iconCategory = FindChild<UISprite>("type");
        spModelBg = FindChild("bg_model");
        star = GameUITools.FindChild(gameObject, "star");
        modelTexture = FindChild<UITexture>("model");
        effect_promote = FindChild("effect_promote").AddComponent<UIEffectDisplay>();
        effect_star = FindChild("effect_star").AddComponent<UIEffectDisplay>();
        effect2 = FindChild("tex").AddComponent<UIEffectDisplay>();
        btnClose = FindChild<UIButton>("btn_close");
        oldIcon = FindChild("hero_old");
        newIcon = FindChild("hero_new");
        EventDelegate.Add(btnClose.onClick, OnCloseClick);
        // The HeroPromote component is added once here, and its from and to points are set once,
        // both at x -194.
        heroPromote = gameObject.AddComponent<HeroPromote>();
        heroPromote.from = new Vector3(-194, 55);
        heroPromote.to = new Vector3(-194, 140);
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    private void OnCloseClick()
    {
        Show(false);
        // Model and effects are released on close, since ShowEvolveInfo creates them again on each
        // opening.
        Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
        effect_promote.DestroyEffect();
        effect_star.DestroyEffect();
        effect2.DestroyEffect();

        DispatchEvent(new CustomEvent(EVENT_HERO_EVOLVE_CLOSED, null));
    }

    public void ShowEvolveInfo(EvolveInfo info)
    {
        Init();
        Show(true);
        txtHeroLv.text = info.heroInfo.level + string.Empty;
        txtHeroName.text = info.heroInfo.name + HeroHelper.GetQualityLevelText(info.heroInfo.qualityLv);
        iconCategory.spriteName = HeroHelper.GetCategoryIconName(info.heroInfo.category);
        HeroHelper.ShowHeroModelFrame(spModelBg, info.heroInfo.qualityLv);

        // show_arg must parse to at least two rows of three numbers: row 0 is the model rotation
        // and row 1 its offset; float.Parse throws on anything else.
        string[,] arr = TemplateUtil.ParseFieldTo2DArray(info.heroInfo.heroTemplate.show_arg);
        // prevGrowAttr holds the growth values before evolving and attribute_grow the values now,
        // for each of the three attributes.
        CreateAttrAdded(info.heroInfo.level, AttributeUtil.Attribute.strength, info.heroInfo.heroTemplate.attribute_grow, txtNewStrength, info.prevGrowAttr, txtOldStrength);
        CreateAttrAdded(info.heroInfo.level, AttributeUtil.Attribute.inteligence, info.heroInfo.heroTemplate.attribute_grow, txtNewInteligence, info.prevGrowAttr, txtOldInteligence);
        CreateAttrAdded(info.heroInfo.level, AttributeUtil.Attribute.agility, info.heroInfo.heroTemplate.attribute_grow, txtNewAgility, info.prevGrowAttr, txtOldAgility);
        Vector3 rotation = new Vector3(float.Parse(arr[0, 0]), float.Parse(arr[0, 1]), float.Parse(arr[0, 2]));
        Vector3 offset = new Vector3(float.Parse(arr[1, 0]), float.Parse(arr[1, 1]), float.Parse(arr[1, 2]));

        Singleton<UIModelDisplay>.inst.Show(modelTexture, info.heroInfo.modelId, rotation, offset, "CommonState.win", null, false);

        starNum = info.heroInfo.starLv;
        effect_promote.PlayEffect(16004, new Vector3(0, 0, 5), null);
        // The star effect is placed by star count: starLv 3 gives x = -288 + 3 * 22 = -222.
        effect_star.transform.localPosition = new Vector3(-288 + info.heroInfo.starLv * 22, -135);
        effect_star.PlayEffect(16005, new Vector3(0, 0, 5), go =>
                {
                    go.transform.localPosition = new Vector3(0, 0, 1);
                });
        // The star row first shows starLv - 1 filled stars, then ShowStar redraws it with the new
        // count after two seconds.
        StartCoroutine(ShowStar());
        HeroHelper.ShowStar(star, 5, info.heroInfo.starLv - 1, "icon-xingxing1-b", "icon-xingxing1-a");

        // The old icon uses starLv - 1 and the new icon starLv, with the same quality and level.
        HeroHelper.ShowHeroIcon(oldIcon, info.heroInfo.heroTemplate.icon, false, info.heroInfo.qualityLv, info.heroInfo.level, info.heroInfo.starLv - 1);
        HeroHelper.ShowHeroIcon(newIcon, info.heroInfo.heroTemplate.icon, false, info.heroInfo.qualityLv, info.heroInfo.level, info.heroInfo.starLv);
        heroPromote.ShowAttrChange(info.heroInfo.battleAttribute, info.prevAttr);
        effect2.PlayEffect(16001, new Vector3(0, 0, 5), null);
    }

    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }

    private IEnumerator ShowStar()
    {
        yield return new WaitForSeconds(2.0f);
        HeroHelper.ShowStar(star, 5, starNum, "icon-xingxing1-b", "icon-xingxing1-a");
    }

    private void CreateAttrAdded(int level, AttributeUtil.Attribute a, string newt, UILabel newl, string oldt, UILabel oldl)
    {
        string str = AttributeUtil.GetAttributeCNName(a);
        float attr_old = AttributeUtil.GetAttributeValue(oldt, a);
        float attr_new = AttributeUtil.GetAttributeValue(newt, a);
        oldl.text = attr_old + " ";
        // The gain is the growth difference times the hero level: old 1.5 and new 2.0 at level 10
        // give "+5.00". The old and new values use default float formatting, unlike the gain.
        newl.text = attr_new + " [25fb06](" + str + "+" + ((attr_new - attr_old) * level).ToString("f2") + ")[-]";
    }
}
