/*
 * Dialog for naming the battle team. Each setup and each show calls OnRandom to ask the battle
 * army model for a name, and the model's UPDATE_IS_REPEAT event writes randomNickName into the
 * input. Confirming checks the name against the word filter and a length budget. A team still on
 * its empty or "ID:" default name is renamed straight away; any other team first gets a crystal
 * cost prompt. Closing fires the guide checks, the castle mask check and EVENT_CLOSE, and the
 * panel is also a guide target under "BattleArmyChangeName".
 */
using Interface.Base;
using System;
using System.Text;
using UnityEngine;

public class BattleArmyChangeName : PopContainer, IGuideView
{
    private BattleArmyModel model;

    private UIButton btnNo;
    private UIButton btnYes;
    private UIInput textName;
    private UIButton btnRandom;

    private UserModel userModel;
    private GuideModel guideModel;
    private CastleModel castleModel;
    private MyUserInfo myUserInfo;

    private UILabel labName;
    private UILabel labTitle;

    private int updateIsRepeatType = 0;

    private bool showCancel = true;

    private void Awake()
    {
        btnNo = Find<UIButton>("btnCancel");
        btnYes = Find<UIButton>("btnConfirm");
        btnRandom = Find<UIButton>("btnRandom");
        textName = Find<UIInput>("name");
        labName = Find<UILabel>("name/Label");
        labTitle = Find<UILabel>("labTitle");
        UIEventListener.Get(btnNo.gameObject).onClick = OnBtnNo;
        UIEventListener.Get(btnYes.gameObject).onClick = OnBtnYes;
        UIEventListener.Get(btnRandom.gameObject).onClick = OnRandom;
        UIEventListener.Get(textName.gameObject).onClick = OnClickTextName;
        RegisterGuidePanel();
    }

    /// <summary>
    /// Switches the input and its label from the grey used for code-driven suggestions to white.
    /// </summary>
    void OnClickTextName(GameObject go)
    {
        textName.activeTextColor = new Color(255f / 255, 255f / 255, 255f / 255, 255f/ 255);
        labName.color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
    }

    /// <summary>
    /// A null go means the call came from code rather than the button, so the suggestion is drawn
    /// grey; a button press draws it white. After resetting requiredNameCount to 0 it calls
    /// model.UpdateIsRepeat(true), the same model call the controller makes on a 10024 reply.
    /// </summary>
    private void OnRandom(GameObject go = null)
    {
        if (model == null)
        {
            return;
        }
        if (go == null)
        {
            textName.activeTextColor = new Color32((byte)164, (byte)164, (byte)164, (byte)255);
            labName.color = new Color(164f / 255, 164f / 255, 164f / 255, 255f / 255);
        }
        else
        {
            textName.activeTextColor = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
            labName.color = new Color(255f / 255, 255f / 255, 255f / 255, 255f / 255);
        }
        model.requiredNameCount = 0;
        model.UpdateIsRepeat(true);
    }

    void OnUpdateIsRepeat(IEvent obj)
    {
        if (textName == null || model == null)
        {
            return;
        }
        textName.value = model.randomNickName;
    }


    public override void Start()
    {
        base.Start();
    }

    private void OnBtnNo(GameObject go)
    { 
        Show(false); 
    }

    /// <summary>
    /// An empty input is ignored without a message. The word filter rejects any name it would
    /// change.
    /// </summary>
    private void OnBtnYes(GameObject go)
    {
        if (textName.value == string.Empty)
        {
            return;
        }

        string tName = textName.value;
        if (tName != Battle.Singleton<WordsFilter>.inst.Filter(tName))
        {
            GameUITools.ShowMsg("战队名字含有敏感词");
            return;
        }

        // Length budget: a character whose default-encoding byte count equals that of "啊" costs 2,
        // one that matches "a" costs 1, and any other length costs nothing. With a multi-byte
        // default encoding, six Chinese characters cost 12 and pass, while seven cost 14 and fail.
        int count = 0;
        char[] sign = tName.ToCharArray();
        foreach (char a in sign)
        {
            if (System.Text.Encoding.Default.GetBytes(a + "").Length == System.Text.Encoding.Default.GetBytes("啊").Length)
                count += 2;
            if (System.Text.Encoding.Default.GetBytes(a + "").Length == System.Text.Encoding.Default.GetBytes("a").Length)
                count += 1;
        }
        if (count > 12)
        {
            GameUITools.ShowMsg("战队名称至多6个汉字或12个英文");
            return;
        }

        // A team with an empty name, or the default "ID:" plus account id, is renamed at once and
        // flagged isFirstChangeName, which the controller reads on success. Any other name first
        // needs the player to accept the crystal cost alert.
        string defaultName = "ID:" + myUserInfo.accountId;
        if (myUserInfo.teamName == string.Empty || myUserInfo.teamName == defaultName)
        {
            model.isFirstChangeName = true;
            OnConfirm();
            return;
        }

        AlertContainer.ShowAlert("确定需要花费[ff5400]100水晶[-]，给站队起个[25fb06]新名字[-]？", OnConfirm, null, true);
    }

    private void OnConfirm()
    {
        model.ChangeArmyName(textName.value);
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
        get { return new int[]{
            (int)EnumModel.Id.user,

            (int)EnumModel.Id.guide,

            (int)EnumModel.Id.castle,
        }; }
    }
    /// <summary>
    /// modelsI follows OtherModelId: user, guide, castle. The listener is added before OnRandom, so
    /// an UPDATE_IS_REPEAT raised from that call already reaches OnUpdateIsRepeat.
    /// </summary>
    public override void InjectOtherModels(System.Collections.Generic.List<IModel> modelsI)
    {
        userModel = modelsI[0] as UserModel;
        guideModel = modelsI[1] as GuideModel;
        castleModel = modelsI[2] as CastleModel;
        myUserInfo = userModel.myUserInfo;
        CheckCancelBtnShowState();
        model.AddEventListener(BattleArmyModel.UPDATE_IS_REPEAT, OnUpdateIsRepeat);
        OnRandom();
    }

    public override void Dispose()
    {
        base.Dispose();
        if (model != null)
        {
            model.RemoveEventListener(BattleArmyModel.UPDATE_IS_REPEAT, OnUpdateIsRepeat);
        }
    }

    /// <summary>
    /// The cover and tween flags are set before base.ToShow. On hide, the guide checks run only if
    /// a guide model exists, but the castle mask check and EVENT_CLOSE always follow.
    /// PanelStateManager gets the new state in both cases.
    /// </summary>
    protected override void ToShow()
    {
        isShowCoverPanel = true;
        isShowTweenDown = true;
        base.ToShow();
        if (isShowing)
        {
            CheckCancelBtnShowState();
        }
        else
        {
            if (guideModel != null)
            {
                CheckGuideOnClose();
                guideModel.CheckGuide();

                guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "RankMatchMainPanel"));
            }

            castleModel.CheckShowMask();
            DispatchEvent(new CustomEvent(EVENT_CLOSE));
        }

        if (isShowing)
        {
            OnRandom();
        }
        Battle.Singleton<PanelStateManager>.inst.UpdatePanelState("BattleArmyChangeName", isShowing);
    }

    /// <summary>
    /// A non-empty team name without "ID" in it shows the cancel button. An empty or default name
    /// hides the button and triggers the guide check. Any name containing "ID", such as "MyIDTeam",
    /// is treated like the default.
    /// </summary>
    private void CheckCancelBtnShowState()
    {
        if (btnYes == null || myUserInfo == null)
        {
            return;
        }

        Vector3 pos = btnYes.transform.localPosition;
        if (myUserInfo.teamName != null && myUserInfo.teamName != string.Empty && myUserInfo.teamName.IndexOf("ID") < 0)
        {
            btnNo.gameObject.SetActive(true);
            labTitle.text = "为你的战队取个名字";
        }
        else
        {
            btnNo.gameObject.SetActive(false);
            labTitle.text = "命名战队";
            CheckGuideState();
        }
    }

    /// <summary>
    /// Entry point for the controller's "changeName" view request.
    /// </summary>
    public void Open(bool showCancel)
    {
        this.showCancel = showCancel;
        Show();
    }

    /// <summary>
    /// Any guide key is looked up as a child path of this panel, and the result is null if the path
    /// is absent.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject element = null;
        element = Find(key);
        return element;
    }
    public bool Showing()
    {
        return this.isShowing;
    }
    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
    }
    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,"BattleArmyChangeName"));
    }
    public void RegisterGuidePanel()
    {
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("BattleArmyChangeName",this);
    }
}
