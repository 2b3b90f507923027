/*
 * Lets the player pick the team head from the icons of owned heroes. UpdateShow fills a grid with
 * one cloned head for each entry of the hero map and stores the HeroInfo in each clone's date
 * field. It also rings the head that matches the user's current headId. A click reads that
 * HeroInfo back, asks the battle army model to change the head to the hero's icon, and closes the
 * panel. The grid is rebuilt on show and on the hero model's "evnetAddHeroInfo" event.
 */
using Interface.Base;
using UnityEngine;

public class BattleArmyChangeHead : PopContainer
{

    public BattleArmyModel model;
    public HeroModel heroModel;
    public UserModel userModel;

    private UIButton close;
    private UIContainer headTem;
    private UIGrid uiGrid;

    private void Awake()
    {
        close = Find<UIButton>("btnClose");
        headTem = Find<UIContainer>("head");
        uiGrid = Find<UIGrid>("Grid");

        UIEventListener.Get(close.gameObject).onClick = OnClose;
    }

    void OnClickHead(GameObject go)
    {
        UIContainer obj = go.GetComponent<UIContainer>();
        HeroInfo heroInfo = obj.date as HeroInfo;
        model.ChangeArmyHead(heroInfo.heroTemplate.icon);
        Show(false);
    }

    public override void Start()
    {
        base.Start();
    }
    public override int ModelId
    {
        get { return (int)EnumModel.Id.battleArmy; }
    }
    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleArmyModel;
    }
    public override int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.user
        };
        }
    }
    /// <summary>
    /// modelsI follows OtherModelId: hero model, then user model. userModel is set before
    /// UpdateShow runs, because the ring test reads its headId.
    /// </summary>
    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        userModel = modelsI[1] as UserModel;

        UpdateShow();
        heroModel.AddEventListener("evnetAddHeroInfo", UpdateShow);
    }

    private void UpdateShow(IEvent obj = null)
    {
        if (heroModel == null)
        {
            return;
        }
        GameUITools.ClearChild(uiGrid.gameObject);
        foreach (HeroInfo value in heroModel.heroInfoMap.Values) 
        {
            UIContainer item = GameUITools.AddNewChild<UIContainer>(uiGrid.gameObject, headTem.gameObject);
            item.date = value;
            UISprite icon = item.Find<UISprite>("icon");
            UISprite rect = item.Find<UISprite>("rect");
            UISprite over = item.Find<UISprite>("over");
            UISprite ring = item.Find<UISprite>("ring");
            // Each clone's ring is reset to hidden, so only heroes whose icon equals the current
            // headId show one; several heroes sharing that icon would all be ringed.
            ring.gameObject.SetActive(false);
            if (value.heroTemplate.icon == userModel.myUserInfo.headId)
            {
                ring.gameObject.SetActive(true);
            }
            IconUtils.LoadIcon(icon, value.heroTemplate.icon);
            // Frame and overlay sprite names come from the common dictionary keyed by quality
            // level, so qualityLv 2 reads "quality_rect_2" and "quality_over_2".
            rect.spriteName = ResConst.COMMON_NAME_DIC["quality_rect_" + value.qualityLv];
            over.spriteName = ResConst.COMMON_NAME_DIC["quality_over_" + value.qualityLv];
            UIEventListener.Get(item.gameObject).onClick = OnClickHead;
        }

        uiGrid.Reposition();
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        if (isShowing)
        {
            UpdateShow();
        }
    }

    /// <summary>
    /// Removes the hero listener before clearing the clones, then disposes the base.
    /// </summary>
    public override void Dispose()
    {
        if (heroModel != null)
        {
            heroModel.RemoveEventListener("evnetAddHeroInfo", UpdateShow);
        }
        if (uiGrid != null)
        {
            GameUITools.ClearChild(uiGrid.gameObject);
        }
        base.Dispose();
    }
}
