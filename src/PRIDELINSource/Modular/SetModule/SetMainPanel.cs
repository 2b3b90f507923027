using System.Collections.Generic;
using UnityEngine;

public class SetMainPanel : PopContainer
{
    UIButton[] btns;
    UILabel labLog;
    SoundModel soundModel;

    void Awake()
    {
        btns = this.GetComponentsInChildren<UIButton>(true);
        foreach (UIButton btn in btns)
        {
            UIEventListener.Get(btn.gameObject).onClick = OnBtn;
        }
        labLog = this.Find<UILabel>("labLog");
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

    void OnBtn(GameObject go)
    {
        switch (go.name)
        {
            case "btnMusic":
                soundModel.bgMute = !soundModel.bgMute;
                PlayerPrefs.SetString(SetModel.PREFS_BG_MUTE, soundModel.bgMute.ToString());
                break;
        }
        PlayerPrefs.Save();
    }

    public override int[] OtherModelId { get { return new int[] { 36 }; } }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        soundModel = modelsI[0] as SoundModel;
    }
}
