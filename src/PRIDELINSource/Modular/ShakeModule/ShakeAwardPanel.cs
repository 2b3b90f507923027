/*
 * Shows the result of a single shake: one gold label and confirm or shake-again buttons.
 * UpdateShow fills the label when the user model is injected and on each UPDATE_SHAKE_AWARD event.
 * Dispose removes that listener. InjectModel must precede InjectOtherModels, because the listener
 * is registered on the shake model.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class ShakeAwardPanel : PopContainer
{
    private ShakeModel model;
    private UserModel userModel;
    UIButton btnConfirm;
    UIButton btnAgain;
    UILabel labGold;

    void Awake()
    {
        btnConfirm = this.Find<UIButton>("btnConfirm");
        btnAgain = this.Find<UIButton>("btnAgain");
        labGold = this.Find<UILabel>("gold");

        UIEventListener.Get(btnConfirm.gameObject).onClick = OnConfirm;
        UIEventListener.Get(btnAgain.gameObject).onClick = OnAgain;
    }

    void OnAgain(GameObject go)
    {
        // Resets the round to a single shake before closing the award panel and clearing the stop
        // flag.
        model.currShakeTimes = 1;
        model.OpenAwardPanel(false);
        model.isStopShake = false;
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
            // Only single-shake rounds update this panel; three-shake results belong to
            // ShakeAward3Panel.
            if (model.currShakeTimes == 1)
            {
                // Every blow writes the same label, so the text left showing comes from the last
                // blow whose template exists.
                for (int i = 0; i < model.blows.Count; i++)
                {
                    int e = model.blows[i];
                    string str = string.Empty;
                    if (e != 1) str = " X" + e;
                    // Shake number for blow i: with times = 4 and one blow, i = 0 gives 4.
                    int times = model.times - (model.blows.Count - (i + 1));
                    ShakeCostTemplate shakeCost = model.GetShakeCostTemplate(times);
                    if (shakeCost != null)
                    {
                        // Gold is 20000 + coin_ele × teamLevel, followed by " X" and the
                        // multiplier when it is not 1.
                        labGold.text = (20000 + shakeCost.coin_ele * userModel.myUserInfo.teamLevel) + str;
                    }
                    else
                    {
                        // A missing cost template produces a toast message instead of a label
                        // update.
                        GameUITools.ShowMsg(" 整个人萌萌哒");
                    }
                    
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
