/*
 * Shows one rune stack in the rune panel lists: its name, the attribute it raises, the count held,
 * the bonus value, and a red marker when the rune can be socketed at the current team level.
 * UpdateData keeps the info but renders only after Awake has found the widgets and the rune model
 * is injected. Awake and InjectOtherModels call UpdateData again to catch up. The model's
 * EVENT_RUNE_DESTROY_EFFECT is routed to DestroyEffect.
 */
using UnityEngine;
using Battle;
using System.Collections.Generic;
using Interface.Base;

public class RuneItemCell : PopContainer
{
	const int EFFECT_EQUIP = 16509;
    private UILabel txtName;
    private UILabel txtProperty;
    private UILabel txtCount;
    private UILabel txtValue;
    private UISprite icon;
    public RuneItemInfo info;
    private UIEffectDisplay equipEffectPlay;
    public UISprite redPointRune;
    public float POS_EFFECT_EQUIP = 0.58f;
 
    RuneModel model;
    UserModel userModel;

    bool initFlag;
    bool updateFlag;

    void Awake()
    {
        txtName = Find<UILabel>("txtName");
        txtProperty = Find<UILabel>("txtProperty");
        txtCount = Find<UILabel>("txtCount");
        txtValue = Find<UILabel>("txtValue");
        icon = Find<UISprite>("iconRune");

        equipEffectPlay = Find<UIEffectDisplay>("equipEffect");
        equipEffectPlay.gameObject.SetActive(false);

        redPointRune = Find<UISprite>("redPointRune");

        // initFlag must be set before this call, or UpdateData would only store the info again.
        initFlag = true;
        UpdateData(info);
    }

    public override int ModelId
    {
        get
        {
            return  (int)EnumModel.Id.rune;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as RuneModel;

        this.model.AddEventListener("EVENT_RUNE_DESTROY_EFFECT", OnDestroyRuneEffect);
    }

    public override int[] OtherModelId
    {
        get { return new int[] {(int)EnumModel.Id.user}; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        this.userModel = modelsI[0] as UserModel;

        UpdateData(info);
    }

    void OnDestroyRuneEffect(IEvent obj)
    {
        DestroyEffect();
    }

     
    public void UpdateData(RuneItemInfo info)
    {
        this.info = info;
        // Until both the widgets and the model exist, the info is stored for a later call.
        if (!initFlag || model == null)
        {
            updateFlag = true;
            return;
        }

        DoUpdateData();
    }

    protected override void ToShow()
    {
        base.ToShow();
        if (!isShowing)
        {
            DestroyEffect();   
        }
    }

    public void DestroyEffect()
    {
    }

    public void DoUpdateData()
    {
        if (info != null)
        {
            // GetAttr splits the attribute into at least three parts: attribute type, level and
            // bonus amount.
            var attrs = RuneConst.GetAttr(info.template.attribute); 
            var type = attrs[0];
            var level = attrs[1];
            var add = attrs[2];

            txtName.text = "[ffd619]"+ info.template.name+"[-]";
            txtProperty.text = RuneConst.GetPropertyName(attrs[0]);
            txtCount.text = "x"+info.count;

            IconUtils.LoadItemIcon(this.icon, info.template.icon);
            // Only heal is a percentage, so a heal bonus of 5 shows "+5%" and an attack bonus of 5
            // shows "+5".
            var addShow = attrs[0] == "heal" ? add + "%" : add;
            txtValue.text = "+" + addShow;


            // This also reads userModel, so it relies on InjectOtherModels having run.
            var showRedPoint = model.canBeSocked(info.runeId, (int)userModel.myUserInfo.teamLevel);
            redPointRune.gameObject.SetActive(showRedPoint);
        }

    }
}
