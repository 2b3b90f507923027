/*
 * Prompt shown when today's reward is taken but the VIP level is too low for the double. Its text
 * is built once in Init from signModel.doubleLv when the model is injected, so a later change to
 * doubleLv is not reflected. Confirm only shows a "not yet available" message, and cancel closes
 * the panel.
 */
using Interface.Base;
using UnityEngine;


public class SignTipPanel : PopContainer 
{

    bool isInit = false;

    UIButton btnEnsure;

    UIButton btnCancel;

    UILabel txt;

    SignModel signModel;

    void Awake()
    {
        btnEnsure = this.Find<UIButton>("btn_ensure");
        btnCancel = this.Find<UIButton>("btn_cancel");
        this.txt = this.Find<UILabel>("txt_desc");
        UIEventListener.Get(btnEnsure.gameObject).onClick = OnClick;
        UIEventListener.Get(btnCancel.gameObject).onClick = OnClose;
    }

    public void Init()
    {
        if (isInit) return;

        isInit = true;
        // Built once here, because Init returns early on every later call.
        this.txt.text = "今日奖励已领取，VIP " + signModel.doubleLv + "级可领取双倍奖励，是否前往充值？";
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;

        isShowTweenDown = true;

        base.ToShow();
    }
    public void OnClick(GameObject go)
    {
        GameUITools.ShowMsg("暂未开放，敬请期待！");
    }

    public override void InjectModel(IModel modelI)
    {
        signModel = modelI as SignModel;
        Init();

    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.sign;
        }
    }
}
