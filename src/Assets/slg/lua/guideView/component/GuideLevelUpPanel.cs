/*
 * Popup that shows a guide NPC: a model rendered into a texture, a name sprite, dialog text and a
 * glow effect. Its cover panel is always on. DoUpdateData fills the content only after Start has
 * found the children and InjectOtherModels has supplied the hero model; whichever of the two comes
 * last triggers it through UpdateData. Clicking continue or the cover closes the step through the
 * guide model and asks it to check for the next guide.
 */
using System.Collections.Generic;
using Interface;
using Interface.Base;
using UnityEngine;

public class GuideLevelUpPanel : PopContainer
{
    private const int EFFECT_GLOW_ID = 16001;

    public GuideView view;
    private GuideTemplate guideTemplate;
    private UISprite nameIcon;
    private UISprite head;
    private UISprite continueContainer;
    private HeroModel heroModel;
    private UISprite dialogLeft;
    private UILabel dialogTxtLeft;
    private UISprite dialogRight;
    private UILabel dialogTxtRight;
    private UILabel rewardTxt;
    /// <summary>
    /// The initial value 4 maps to the left dialog in GetDialogByDir and GetDialogTxtByDir.
    /// </summary>
    private int dialogDir = 4;
    private GuideModel model;
    private BagModel bagModel;
    private bool initFlag = false;
    private bool updateFlag = false;
    private UITexture modelTexture;
    private UIEffectDisplay glowEffectPlay;
    public GuideLevelUpPanel()
    {
    }

    public override void Start()
    {
        base.Start();
        nameIcon = Find<UISprite>("nameIcon");
        head = Find<UISprite>("head");
        continueContainer = Find<UISprite>("continueContainer");
        dialogTxtLeft = Find<UILabel>("dialogTxtLeft");
        rewardTxt = Find<UILabel>("rewardTxt");
        dialogLeft = Find<UISprite>("dialogLeft");
        dialogTxtRight = Find<UILabel>("dialogTxtRight");
        dialogRight = Find<UISprite>("dialogRight");
        modelTexture = Find<UITexture>("model");
        // Shader.Find returns null when the named shader is not included in the build.
        modelTexture.shader = Shader.Find("Unlit/Premultiplied Colored");

        glowEffectPlay = Find<UIEffectDisplay>("glowEffect");
        AddEventListener();
        initFlag = true;
        UpdateData();
    }

    private void AddEventListener()
    {
        // This replaces any existing onClick on the continue container.
        UIEventListener.Get(continueContainer.gameObject).onClick = OnConfirm;
    }

    /// <summary>
    /// Hides the linked guide view if there is one, closes this step in the model, then asks the
    /// model to check for the next guide. guideTemplate must already be set by Open.
    /// </summary>
    private void OnConfirm(GameObject go)
    {
        if (view != null)
        {
            view.CheckCloseGuide();
        }
        model.CloseCompleteGuide(guideTemplate.template_id);
        model.CheckGuide();
    }

    //--------------------------------------------MVC方法----------------------------------------
    public override int ModelId
    {
        get { return (int)EnumModel.Id.guide; }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as GuideModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.hero }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // The order matches OtherModelId: bag, then hero. Calling UpdateData here covers injection
        // that happens after Start.
        this.bagModel = modelsI[0] as BagModel;
        this.heroModel = modelsI[1] as HeroModel;
        UpdateData();
    }

    /// <summary>
    /// 4 selects the left bubble and 6 the right one. Any other value hides both.
    /// </summary>
    private void SetDialogDir(int dialogDir)
    {
        this.dialogDir = dialogDir;
        UISprite dialogSprite = GetDialogByDir(dialogDir);
        UILabel dialogTxtLabel = GetDialogTxtByDir(dialogDir);
        SetDialogActive(dialogSprite, dialogTxtLabel);
    }

    private void SetDialogActive(UISprite dialog, UILabel dialogTxt)
    {
        dialogLeft.gameObject.SetActive(false);
        dialogTxtLeft.gameObject.SetActive(false);
        dialogRight.gameObject.SetActive(false);
        dialogTxtRight.gameObject.SetActive(false);
        // Unity's bool conversion treats a null or destroyed component as false, so a null from
        // the lookup leaves that part hidden.
        if (dialog)
        {
            dialog.gameObject.SetActive(true);
        }
        if (dialogTxt)
        {
            dialogTxt.gameObject.SetActive(true);
        }
    }

    private UILabel GetDialogTxtByDir(int dialogDir)
    {
        UILabel label = null;
        switch (dialogDir)
        {
            case 4:
                label = dialogTxtLeft;
                break;
            case 6:
                label = dialogTxtRight;
                break;
            default:
                label = null;
                break;
        }
        return label;
    }

    private UISprite GetDialogByDir(int dialogDir)
    {
        UISprite dlg = null;
        switch (dialogDir)
        {
            case 4:
                dlg = dialogLeft;
                break;
            case 6:
                dlg = dialogRight;
                break;
            default:
                dlg = null;
                break;
        }
        return dlg;
    }

    public void CheckCloseGuide()
    {
        Show(false);
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        if (isShowing)
        {
            UpdateData();
        }
        else
        {
            // On hide, the glow and the rendered model are released. This happens only once Start
            // has found glowEffectPlay.
            if (glowEffectPlay != null)
            {
                glowEffectPlay.DestroyEffect();
                UIModelDisplay.inst.Destroy(modelTexture);
            }
        }
    }

    protected override void OnCoverPanel(GameObject go)
    {
        // Clicking the cover acts like continue, then hides the popup.
        OnConfirm(null);
        Show(false);
    }

    public void Open(GuideTemplate guideTemplate)
    {
        this.guideTemplate = guideTemplate;
        Show();
        UpdateData();
    }

    private void UpdateData()
    {
        // Deferred until Start has run and the hero model is injected.
        if (!initFlag || heroModel == null)
        {
            updateFlag = true;
            return;
        }
        DoUpdateData();
    }

    public void DoUpdateData()
    {
        updateFlag = false;
        // npc_dialog fills the reward text. npc_name names a sprite, which MakePixelPerfect
        // resizes to its native size.
        rewardTxt.text = guideTemplate.npc_dialog;
        nameIcon.spriteName = guideTemplate.npc_name;
        nameIcon.MakePixelPerfect();
        UpdateReward();
        // npc_icon must be numeric. An unknown id falls back to a fixed hero template, while the
        // displayed model still uses npc_icon.
        GuideHeroTemplate heroTemplate = model.GetGuideHeroTemplate(int.Parse(guideTemplate.npc_icon));
        if (heroTemplate == null)
        {
            heroTemplate = model.GetGuideHeroTemplate(31011);
        }
        if (heroTemplate != null)
        {

            // Row 0 of show_arg gives the model parameter and row 1 the rotation, three numbers
            // each. Fewer rows or columns, or non-numeric text, throw.
            string[,] showArg = TemplateUtil.ParseFieldTo2DArray(heroTemplate.show_arg);
            Vector3 modelParam = new Vector3(float.Parse(showArg[0, 0]), float.Parse(showArg[0, 1]), float.Parse(showArg[0, 2]));
            Vector3 modelRotation = new Vector3(float.Parse(showArg[1, 0]), float.Parse(showArg[1, 1]), float.Parse(showArg[1, 2]));
            UIModelDisplay.inst.Show(modelTexture, int.Parse(guideTemplate.npc_icon), modelParam, modelRotation, "CommonState.idle");
        }
        // The glow effect is played with a z offset of 3.4.
        glowEffectPlay.PlayEffect(EFFECT_GLOW_ID, new Vector3(0, 0, 3.4f));
    }

    private void UpdateReward()
    {
    }
}
