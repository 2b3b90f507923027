/*
 * Pop-up for the boss wave: on show it becomes fully opaque, plays its tween and a sound, and when
 * the alpha tween finishes it calls the battle model's OpenBossPanel. The sound also plays when
 * the sound model is injected and is skipped while that model is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class BattleBossPanel : PopContainer
{
    private BattleModel     model;
    private SoundModel      soundModel;
    private ToPlayTween     playTween;
    private TweenAlpha      tweenAlpha;
    private UIPanel         panel;

    /// <summary>
    /// Needs a TweenAlpha and a UIPanel on the same GameObject; the ToPlayTween is added here.
    /// </summary>
    void Awake()
    {
        playTween = gameObject.AddComponent<ToPlayTween>();
        tweenAlpha = gameObject.GetComponent<TweenAlpha>();
        tweenAlpha.SetOnFinished(OnTtweenAlphaFinish);
        panel = gameObject.GetComponent<UIPanel>();
    }

    private void OnTtweenAlphaFinish()
    {
        model.OpenBossPanel();
    }

    protected override void ToShow()
    {
        base.ToShow();
        // Visuals and sound run only if the base show left the panel showing.
        if(isShowing)
        {
            panel.alpha = 1f;
            playTween.isPlay = true;
            PlaySound();
        }
    }

    private void PlaySound()
    {
        if(soundModel == null)
        {
            return;
        }
        soundModel.AddSound(new SoundInfo(73002, false, SoundState.Play));
    }

    public override void Start()
    {
        base.Start();
    }

    void Update()
    {
    }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.battle;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as BattleModel;
    }

    public override int[] OtherModelId {
        get {
            return new int[]{(int)EnumModel.Id.sound};
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        soundModel = modelsI[0] as SoundModel;
        PlaySound();
    }
}
