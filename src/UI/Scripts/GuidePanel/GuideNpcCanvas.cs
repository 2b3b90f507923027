/*
 * Shows a guide NPC's dialog text and a 3D model drawn into a UITexture. Open stores the
 * GuideTemplate and shows the canvas. Drawing waits until Start has found the widgets and the hero
 * model is injected; both paths call UpdateData, so whichever comes last draws. The model's
 * position and rotation come from a GuideHeroTemplate's show_arg. Hiding destroys the displayed
 * model.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class GuideNpcCanvas : PopContainer
{
    private GuideTemplate guideTemplate;
    private GuideModel model;
    private GameObject guideNpcGo;
    private HeroModel heroModel;
    private DemoModel demoModel;

    private UISprite dialog;
    private UILabel dialogTxt;

    private UISprite dialogLeft;
    private UILabel dialogTxtLeft;

    private UISprite dialogRight;
    private UILabel dialogTxtRight;

    private UISprite dialogBottomRight;
    private UILabel dialogTxtBottomRight;

    private UISprite dialogBottomLeft;
    private UILabel dialogTxtBottomLeft;

    private UITexture modelTexture;


    private bool initFlag;
    private bool updateFlag;
    /// <summary>
    /// Replaced by the template's npc_dialog_dir in DoUpdateData.
    /// </summary>
    private int dialogDir = 4;

    public override void Start()
    {
        base.Start();

        dialogTxtLeft = Find<UILabel>("dialogTxtLeft");
        dialogLeft = Find<UISprite>("dialogLeft");
        dialogTxtRight = Find<UILabel>("dialogTxtRight");
        dialogRight = Find<UISprite>("dialogRight");
        dialogTxtBottomLeft = Find<UILabel>("dialogTxtBottomLeft");
        dialogBottomLeft = Find<UISprite>("dialogBottomLeft");
        dialogTxtBottomRight = Find<UILabel>("dialogTxtBottomRight");
        dialogBottomRight = Find<UISprite>("dialogBottomRight");
        dialogTxt = Find<UILabel>("dialogTxt");
        dialog = Find<UISprite>("dialog");

        modelTexture = Find<UITexture>("model");
        // Assigned here before any model is displayed into the texture.
        modelTexture.shader = Shader.Find("Unlit/Premultiplied Colored");

        initFlag = true;

        UpdateData();
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.guide;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as GuideModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { 
                (int)EnumModel.Id.hero,
                (int)EnumModel.Id.demo
            };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        heroModel = modelsI[0] as HeroModel;
        demoModel = modelsI[1] as DemoModel;

        UpdateData();
    }

    /// <summary>
    /// 设置对话位置
    /// </summary>
    void SetDialogDir(int dialogDir)
    {
        this.dialogDir = dialogDir;
    }

    public void Open(GuideTemplate guideTemplate)
    {
        this.guideTemplate = guideTemplate;
        Show(true);
    }
    protected override void ToShow()
    {
        base.ToShow();

        if (isShowing)
        {
            UpdateData();

        }
        else
        {
            // Releases the model drawn into the texture when the canvas hides.
            Battle.Singleton<UIModelDisplay>.inst.Destroy(modelTexture, null);
        }
    }
    void UpdateData()
    {
        if (!initFlag || heroModel == null)
        {
            updateFlag = true;
        }
        else
        {
            DoUpdateData();
        }
    }

    /// <summary>
    /// Reads guideTemplate with no check, so Open must have stored a template before this runs.
    /// </summary>
    public void DoUpdateData()
    {
        updateFlag = false;

        SetDialogDir(guideTemplate.npc_dialog_dir);
        dialogTxt.text = guideTemplate.npc_dialog;

        // npc_icon must parse as an int; it is both the lookup key here and the model id passed to
        // Show.
        GuideHeroTemplate ght = model.GetGuideHeroTemplate(int.Parse(guideTemplate.npc_icon));
        // Falls back to a fixed guide hero template when none matches the icon id.
        if (ght == null) ght = model.GetGuideHeroTemplate(31011);
        if (ght != null)
        {
            // Row 0 holds the position and row 1 the rotation, three numbers each; e.g. row 0
            // "0","-1","5" gives position (0,-1,5).
            string[,] pos_tab = TemplateUtil.ParseFieldTo2DArray(ght.show_arg);
            Vector3 position = new Vector3(float.Parse(pos_tab[0, 0]), float.Parse(pos_tab[0, 1]), float.Parse(pos_tab[0, 2]));
            Vector3 rotation = new Vector3(float.Parse(pos_tab[1, 0]), float.Parse(pos_tab[1, 1]), float.Parse(pos_tab[1, 2]));
            // The model id is still npc_icon even when the fallback template supplied the position
            // and rotation.
            Battle.Singleton<UIModelDisplay>.inst.Show(modelTexture, int.Parse(guideTemplate.npc_icon), position, rotation, "CommonState.idle", null, false);
        }
    }

    public void CheckCloseGuide()
    {
        Show(false);
    }
}
