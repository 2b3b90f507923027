/*
 * Runs the in-battle pause panel: Awake binds the exit, sound and resume buttons, and the
 * framework injects the battle model plus the sound, guide and instance models. Exit either leaves
 * at once or asks the battle model to force an end, and OnStateChange finishes the exit when the
 * model reports the forced quit. ExitBattle closes the pause and main panels, queues the instance
 * block panel for mode 1, then hands off to the model.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using Battle;
using Utils;

/// <summary>
/// 战斗场景中暂停界面
/// </summary>
public class BattleStopPanel : PopContainer {

    BattleModel model;
    SoundModel soundModel;
    GuideModel guideModel;
    InstanceModel instanceModel;

    //退出按钮
    UIButton btnExit;
    //音效按钮
    UIButton btnSound;
    //继续游戏按钮
    UIButton btnPlay;
    
    private void Awake()
    {
        btnExit = this.Find<UIButton>("btnExit");
        btnSound = this.Find<UIButton>("btnSound");
        btnPlay = this.Find<UIButton>("btnPlay");
        UIEventListener.Get(btnExit.gameObject).onClick = OnBtnExit;
        UIEventListener.Get(btnSound.gameObject).onClick = OnBtnSound;
        UIEventListener.Get(btnPlay.gameObject).onClick = OnBtnPlay;
    }

    private void OnBtnExit(GameObject go)
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
        // Out of battle the exit runs at once; in battle only ForceEndBattle is called here, and
        // ExitBattle is reached later through OnStateChange.
        if (Battle.UIManager.isInBattle)
        {
            model.ForceEndBattle();
        }
        else
        {
            ExitBattle();
        }
    }

    public override void Dispose()
    {
        // Pairs with the subscription made in InjectModel, so the model stops calling
        // OnStateChange on a disposed panel.
        model.RemoveEventListener("state_change", OnStateChange);
        base.Dispose();
    }

    private void OnBtnSound(GameObject go)
    {
        soundModel.mute = !soundModel.mute;
    }

    private void OnBtnPlay(GameObject go)
    {
        model.OpenStopPanel(false);
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    public override void Start()
    {
        base.Start();
    }

    private void Update()
    {

    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.battle; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleModel;
        model.AddEventListener("state_change", OnStateChange);
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.sound, (int)EnumModel.Id.guide, (int)EnumModel.Id.instance };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // Indexes follow the order of OtherModelId: sound, guide, instance.
        soundModel = modelsI[0] as SoundModel;
        guideModel = modelsI[1] as GuideModel;
        instanceModel = modelsI[2] as InstanceModel;
    }

    private void OnStateChange(IEvent obj)
    {
        // Both tests are needed: state OUT alone does not exit; only an OUT state whose last loss
        // type is FORCE_QUIT does.
        if (model!=null && (int)model.battleState == (int)BattleState.OUT && (int)model.lastBattleLoseType == (int)BattleLoseType.FORCE_QUIT)
        {
            ExitBattle();
        }
    }

    private void ExitBattle()
    {
        model.OpenStopPanel(false);
        model.OpenMainPanel(false);

        #region 强制退出后，如果是副本，回到场景后打开副本界面
        if (model.modelType == 1)
        {
            // The callback is queued rather than run, so OpenBlockPanel happens whenever the
            // instance model invokes its scene-ready callbacks, not during this call.
            instanceModel.sceneReadyCallBacks.Add(delegate
            {
                instanceModel.OpenBlockPanel();
            });
        }
        #endregion

        model.ToExitBattle();
    }
}
