/*
 * Shows the result of a three-shake round, with the gold from each blow in its own award slot, and
 * offers confirm or shake-again buttons. UpdateShow runs once when the user model is injected and
 * again on every UPDATE_SHAKE_AWARD event from the shake model. Dispose removes that listener.
 * InjectModel must run before InjectOtherModels, which registers the listener on the model.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class ShakeAward3Panel :  PopContainer
{
    private ShakeModel model;
    private UserModel userModel;
    UIButton btnConfirm;
    UIButton btnAgain;
    List<UIContainer> awardItems;

    void Awake()
    {
        btnConfirm = this.Find<UIButton>("btnConfirm");
        btnAgain = this.Find<UIButton>("btnAgain");
        // UpdateShow indexes awardItems by blow position, so this list needs at least as many
        // entries as model.blows has.
        awardItems = this.Find<UIContainer>("awardItem", 0, 2);

        UIEventListener.Get(btnConfirm.gameObject).onClick = OnConfirm;
        UIEventListener.Get(btnAgain.gameObject).onClick = OnAgain;
    }

    void OnAgain(GameObject go)
    {
        // Shaking again resets currShakeTimes to 1, so the next round is a single shake unless the
        // main panel sets 3.
        model.OpenAwardPanel(false);
        model.isStopShake = false;
        model.currShakeTimes = 1;
    }

    void OnConfirm(GameObject go)
    {
        model.OpenAwardPanel(false);
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
    }

    public override void Start()
    {
        base.Start();
    }

    #region IModuleView
    public override int ModelId { get { return (int)EnumModel.Id.shake; } }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as ShakeModel;
    }
    #endregion

    void UpdateShow(IEvent obj = null)
    {
        if (this.model != null)
        {
            //3次
            if (model.currShakeTimes == 3)
            {
                int i = 0;
                foreach (var e in model.blows)
                {
                    string str = string.Empty;
                    // A multiplier of 1 shows no suffix; for example, e = 2 appends " X2".
                    if (e != 1) str = " X" + e + string.Empty;
                    UIContainer container = awardItems[i];
                    UILabel gold = container.Find<UILabel>("gold");
                    // Maps blow i to the shake number it paid for: with times = 7 and three blows,
                    // i = 0, 1, 2 give 5, 6, 7.
                    int times = model.times - (model.blows.Count - (i + 1));
                    ShakeCostTemplate shakeCost = model.GetShakeCostTemplate(times);
                    // With no template for that shake number, the slot keeps its previous text.
                    if (shakeCost != null)
                    {
                        // Gold is 20000 + coin_ele × teamLevel: coin_ele 100 at team level 10
                        // gives 21000, shown as "21000 X2" for a doubled blow.
                        gold.text = (20000 + shakeCost.coin_ele * userModel.myUserInfo.teamLevel) + str;
                    }
                    i++;
                }
            }
        }
    }
    #region IModuleView implementation
    public override int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.user }; } }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        UpdateShow();
        this.model.AddEventListener(ShakeModel.UPDATE_SHAKE_AWARD, UpdateShow);
    }
    #endregion
    public override void Dispose()
    {
        base.Dispose();
        if (this.model != null)
        {
            this.model.RemoveEventListener(ShakeModel.UPDATE_SHAKE_AWARD, UpdateShow);
        }
    }


}
