/*
 * Shows a popup over the message layer with a hero model and a ring effect, and tears both down
 * again when it closes. ToShow drives both directions and copies the final visibility into the
 * shop model's isFindPanelShow. ShowModel is called from ToShow and again after the hero, guide
 * and castle models are injected, and its guard lets whichever call comes second do the drawing.
 * The model and its placement come from shop template 2 and that hero's show_arg field.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class ShopFindPanel : PopContainer
{
    private ShopModel model;
    private HeroModel heroModel;
    private GuideModel guideModel;
    private CastleModel castleModel;

    private UILabel labInfo;
    UIEffectDisplay ring;

    UITexture modelTexture;


    void Awake()
    {
        labInfo = Find<UILabel>("Label");
        ring = Find<UIEffectDisplay>("ring");
        modelTexture = Find<UITexture>("model");
    }

    protected override void ToShow()
    {
        parent = GameUITools.message.gameObject;
        isShowCoverPanel = true;
        base.ToShow();
        // isShowing is read after base.ToShow, so the branch follows the state that the base call
        // leaves behind.
        if (isShowing)
        {
            ShowModel();
        }
        else
        {
            // The hide branch removes the effect and the displayed model, so the next show starts
            // from nothing. The castle and guide calls are skipped if those models were never
            // injected.
            ring.DestroyEffect();
            Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture);
            if (castleModel != null)
            {
                castleModel.WalkToNpc(2);
            }
            if (guideModel != null)
            {
                guideModel.CheckGuide();
                guideModel.CloseUi();
            }
        }
        if (model != null)
        {
            // Skipped if the shop model was never injected.
            model.isFindPanelShow = this.isShowing;
        }
    }

    void ShowModel()
    {
        // Both ToShow and InjectOtherModels call this method, so the model is drawn only once the
        // hero model exists and the panel is visible.
        if (heroModel == null || !isShowing){
            return;
        }
        ring.PlayEffect(16001, new Vector3(0, 0, 5));

        int modelId = model.GetShopTemplate(2).model;
        HeroTemplate hero = heroModel.GetHeroTemplate(modelId);
        string[,] showArg = TemplateUtil.ParseFieldTo2DArray(hero.show_arg);

        // show_arg parses to a 2D string array. Row 0 gives x and y, with z fixed at 4.8; for
        // example "1.5","-2" gives (1.5, -2, 4.8). Row 1 gives three components for the outlook
        // vector. Text that is not numeric makes float.Parse throw.
        Vector3 leftPos = new Vector3(float.Parse(showArg[0, 0]), float.Parse(showArg[0, 1]), 4.8f);
        Vector3 leftOutlook = new Vector3(float.Parse(showArg[1, 0]), float.Parse(showArg[1, 1]), float.Parse(showArg[1, 2]));
        Battle.Singleton<UIModelDisplay>.inst.Show(modelTexture, hero.model, leftPos, leftOutlook, "CommonState.idle");
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

    public override void Start()
    {
        base.Start();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.shop; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as ShopModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.hero, (int)EnumModel.Id.guide, (int)EnumModel.Id.castle }; }
    }

    /// <summary>
    /// The list order matches OtherModelId: hero, guide, castle.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        guideModel = modelsI[1] as GuideModel;
        castleModel = modelsI[2] as CastleModel;
        ShowModel();
    }

    void Update()
    {

    }
}
