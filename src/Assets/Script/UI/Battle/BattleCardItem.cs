/*
 * One card in the battle's wave track: it shows the icon of a wave's monster group, marks the wave
 * passed with a kill stamp animation when the instance reaches it, and asks the battle model to
 * open the boss panel when the instance is one wave short of this boss card. Injecting the other
 * models reads wave and monsterGroupId and uses the battle model immediately, so those fields and
 * InjectModel must come first.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class BattleCardItem : UIContainer
{
    private BattleModel     model;
    private HeroModel       heroModel;
    private InstanceModel   instanceModel;

    private UISprite        icon;
    private UISprite        rect;
    private GameObject      line;
    private UISprite        line_0;
    private UISprite        line_1;
    private GameObject      pass_0;
    private GameObject      pass_1;
    private UISprite        kill;
    private UISprite        killBg;
    private TweenScale      killTweenScale;

    public int              wave;
    public int              monsterGroupId;

    private bool            _isBoss;

    void Awake()
    {
        icon = this.Find<UISprite>("icon");
        rect = this.Find<UISprite>("rect");
        line = Find("line");
        line_0 = this.Find<UISprite>("line_0");
        line_1 = this.Find<UISprite>("line_1");
        pass_0 = Find("pass_0");
        pass_1 = Find("pass_1");
        kill = this.Find<UISprite>("kill");
        killBg = this.Find<UISprite>("killBg");
        killTweenScale = this.Find<TweenScale>("kill");
        killTweenScale.SetOnFinished(KillTweenFinished);

        // Passed and kill background visuals start hidden; OnUpdateWave and the kill tween reveal
        // them.
        line_1.gameObject.SetActive(false);
        pass_1.gameObject.SetActive(false);
        killBg.gameObject.SetActive(false);
    }

    public bool isBoss {
        get {
            return _isBoss;
        }
        set {
            _isBoss = value;
            // The boss card hides its connecting line.
            line.SetActive(!_isBoss);
        }
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.battle;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleModel;
    }

    public override int[] OtherModelId {
        get {
            return new int[]{(int)EnumModel.Id.hero, (int)EnumModel.Id.instance};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // Indices follow OtherModelId: hero first, instance second.
        heroModel = modelsI[0] as HeroModel;
        instanceModel = modelsI[1] as InstanceModel;
        // Listens for wave changes and applies the current wave at once; Dispose removes the
        // listener.
        instanceModel.AddEventListener("EVENT_UPDATE_MONSTER_WAVE", OnUpdateWave);
        OnUpdateWave();
        UpdateShow();
    }

    public override void Dispose()
    {
        if(instanceModel != null)
        {
            instanceModel.RemoveEventListener("EVENT_UPDATE_MONSTER_WAVE", OnUpdateWave);
        }
        base.Dispose();
    }

    private void UpdateShow()
    {
        // The loop stops at the first monster with boss_flag 1, or else ends on the last one
        // listed, whose icon is then shown. Each row's second field is parsed as the monster id.
        MonsterGroupTemplate groupTemplate = model.GetMonsterGroupTemplate(monsterGroupId);
        List<string[]> monsterList = TemplateUtil.ParseFieldTo2DList(groupTemplate.monster_list);
        MonsterTemplate monsterTemplate = null;
        foreach(string[] monster in monsterList)
        {
            int monsterId = int.Parse(monster[1]);
            monsterTemplate = model.GetMonsterTemplate(monsterId);
            if(monsterTemplate.boss_flag == 1)
            {
                break;
            }
        }
        IconUtils.LoadIcon(icon, monsterTemplate.icon);
        // The frame always uses quality 0.
        rect.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + 0];
    }

    private void OnUpdateWave(IEvent obj = null)
    {
        // The instance has reached this card's wave: the passed line and stamp are shown and the
        // kill tween plays, whose end shows killBg.
        if(instanceModel.monsterWave == wave)
        {
            pass_1.gameObject.SetActive(true);
            line_1.gameObject.SetActive(true);
            line_0.gameObject.SetActive(false);
            killTweenScale.enabled = true;
            killTweenScale.PlayForward();
        }
        // The instance is one wave short of this card: pass_0 is hidden, and a boss card opens the
        // boss panel.
        if(instanceModel.monsterWave + 1 == wave)
        {
            pass_0.gameObject.SetActive(false);
            if(isBoss)
            {
                model.OpenBossPanel();
            }
        }
    }

    private void KillTweenFinished()
    {
        killBg.gameObject.SetActive(true);
    }
}
