/*
 * Renders one hero slot of the pirate battle from the assigned battle_element and the hero
 * templates: a 3D model drawn into a texture, a star count, HP and fury bars, and a coloured name.
 * UpdateShow does the drawing and runs both when battleElement is set and when HeroModel is
 * injected, so whichever arrives last draws the slot. Clicking shows a random taunt bubble. Update
 * counts frames to hide the bubble and to replay the model's attack action at a fixed interval.
 */
using System;
using System.Collections.Generic;
using Battle;
using Interface.Base;
using pb;
using UnityEngine;

public class PirateBattleHeroItem : UIContainer
{
    private PirateBattleModel model;

    private HeroModel heroModel;

    private UISlider hp;
    private UISlider mp;

    private UIGrid starGrid;

    private UITexture modelTexture;

    private GameObject talkHero;
    private UILabel labTalk;

    private UILabel labHeroName;

    /// <summary>
    /// Frame counters decremented in Update: talkTime is how long the bubble stays up, and
    /// countTime is how long until the action replays.
    /// </summary>
    private int talkTime = 0;
    private int countTime = 0;

    private battle_element _battleElement;

    void Awake()
    {
        hp = Find<UISlider>("hp");
        mp = Find<UISlider>("mp");
        starGrid = Find<UIGrid>("starGrid");

        modelTexture = Find<UITexture>("model");
        modelTexture.width = 400;
        modelTexture.height = 400;

        talkHero = Find("talkHero");
        talkHero.SetActive(false);
        labTalk = Find<UILabel>("talkHero/Label");

        labHeroName = Find<UILabel>("heroName");
    }

    private void OnClick()
    {
        // isHeroTalk lives on the shared model, so while any item using that model shows a bubble,
        // clicks on the others are ignored.
        if (!model.isHeroTalk)
        {
            talkTime = 150;
            model.isHeroTalk = true;
            talkHero.SetActive(true);

            string[] talkStr = {"谁都不许动我的宝贝！ ", "此地由我守护！ ", "看什么看！没见过宝藏啊？ "};

            // Random.Range with int arguments excludes the upper bound, so the index is 0, 1 or 2.
            labTalk.text = talkStr[UnityEngine.Random.Range(0, talkStr.Length)];
        }
    }

    void Update()
    {
        if (talkHero.activeInHierarchy)
        {
            talkTime--;
            // Starting from 150, talkTime goes below zero after 151 frames, which hides the bubble
            // and frees the shared flag.
            if (talkTime < 0)
            {
                model.isHeroTalk = false;
                talkHero.SetActive(false);
            }
        }

        countTime--;
        // countTime starts at 0, so the action plays on the first frame and then once every 270
        // frames.
        if (countTime <= 0)
        {
            countTime = 270;
            Singleton<UIModelDisplay>.inst.PlayAction(modelTexture, "CommonState.atsk" + 100);
        }
    }


    public void DestroyHero()
    {
        Singleton<UIModelDisplay>.inst.Destroy(modelTexture);
    }

    public battle_element battleElement
    {
        get { return _battleElement; }
        set
        {
            _battleElement = value;
            UpdateShow();
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.pirateBattle; }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as PirateBattleModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new[]
            {
                (int)EnumModel.Id.hero,
            };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        this.heroModel = modelsI[0] as HeroModel;
        UpdateShow();
    }

    private void UpdateShow()
    {
        // Returns early until model, heroModel and battleElement are all present.
        if (model == null || heroModel == null || battleElement == null)
            return;

        HeroTemplate template = heroModel.GetHeroTemplate(battleElement.hero_tmplID, battleElement.star_lv);
        // show_arg parses into rows: row 0 supplies rotation x and y, with z fixed at 4.8, and row
        // 1 supplies position x, y and z.
        string[,] showArgs = TemplateUtil.ParseFieldTo2DArray(template.show_arg);
        Vector3 rotation = new Vector3(float.Parse(showArgs[0, 0]), float.Parse(showArgs[0, 1]), 4.8f);
        Vector3 position = new Vector3(float.Parse(showArgs[1, 0]), float.Parse(showArgs[1, 1]),
            float.Parse(showArgs[1, 2]));

        Singleton<UIModelDisplay>.inst.Show(modelTexture, template.model, rotation, position, "CommonState.atsk" + 100);

        GameUITools.GridChildNum(starGrid, template.star_level);

        if (battleElement.dead == 0)
        {
            // Each bar is current over maximum, e.g. current_hp 300 of hp 1200 gives 0.25; a dead
            // element shows both bars empty.
            mp.value = (float) battleElement.attr.current_fury/battleElement.attr.fury;
            hp.value = (float) battleElement.attr.current_hp/battleElement.attr.hp;
        }
        else
        {
            mp.value = 0;
            hp.value = 0;
        }

        // The colour tag opens before the level and name and [-] closes it, so the quality text
        // after it is not tinted.
        labHeroName.text = GetHeroColor(battleElement.quality_lv) + "lv." + battleElement.hero_lv + " " + template.name + "[-]" + HeroHelper.GetQualityLevelText(battleElement.quality_lv);
    }

    /// <summary>
    /// Quality 1 or less and above 10 both return [ffffff]; the ranges 2–3, 4–6 and 7–10 each have
    /// their own tag, e.g. quality 5 returns [00aeff].
    /// </summary>
    public static string GetHeroColor(int quality)
    {
        if (quality <= 1)
        {
            return "[ffffff]";
        }
        else if (quality <= 3)
        {
            return "[25fb06]";
        }
        else if (quality <= 6)
        {
            return "[00aeff]";
        }
        else if (quality <= 10)
        {
            return "[ff00d8]";
        }
        else
        {
            return "[ffffff]";
        }
    }
}
