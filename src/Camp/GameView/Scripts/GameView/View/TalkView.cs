/*
 * A dialogue popup with a model portrait on the left or right, a name and typewriter text. Talk
 * fills and reopens it. The first tap on the cover finishes the typing and a later tap closes the
 * view. Close clears both portraits and runs the caller's callback. A positive autoNextTime closes
 * it on its own after that many seconds. The sound plays only once the sound model has been
 * injected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using pb;

public class TalkView : PopContainer
{
    private UILabel label;

    private UITexture leftModel;        //show model l
    private UITexture rightModel;		//show model r

    private TypewriterEffect writer;
    private UISprite labelBg;
    private UILabel nameLable;

    private Action callBack;

    private float startTime;

    private SoundModel soundModel = null;   

    private bool isFinish;

    private GameObject blink;

    /// <summary>
    /// Talk calls Awake directly, possibly before Unity does. This flag stops a second lookup and a
    /// second onFinished registration.
    /// </summary>
    private bool awaked = false;

    /// <summary>
    /// A value of zero or below turns off the automatic close; otherwise it is in seconds from
    /// startTime.
    /// </summary>
    private float autoNextTime = -1;
    
    #region View code

    void Awake()
    {
        if (awaked)
            return;

        leftModel = Find<UITexture>("model_l");
        rightModel = Find<UITexture>("model_r");
        labelBg = Find<UISprite>("labelBg");
        label = Find<UILabel>("talkLabel");

        blink = Find("blink");

        nameLable = Find<UILabel>("talkName");
        writer = label.GetComponent<TypewriterEffect>();
        EventDelegate.Set(writer.onFinished, OnFinish);

        awaked = true;
    }

    /// <summary>
    /// For example, with startTime 10 and autoNextTime 2, Close runs on the first frame after 12.
    /// </summary>
    void Update()
    {
        if (autoNextTime > 0 && Time.time > startTime + autoNextTime)
        {
            Close();
        }
    }

    #endregion

    #region method

    public void Talk(int modelId, bool isLeft, string msg, string talkName = "", float autoNextTime = -1, Action callBack = null, Vector3 pos = new Vector3(), Vector3 rot = new Vector3())
    {
        Awake();

        // The view is hidden while it is refilled and shown again at the end.
        Show(false);
        writer.ResetToBeginning();
        isFinish = false;
        blink.SetActive(false);
        UITexture avatar = isLeft ? leftModel : rightModel;

        avatar.gameObject.SetActive(true);

        Battle.Singleton<UIModelDisplay>.inst.Show(avatar, modelId, pos, rot, "CommonState.idle");

        label.text = msg;
        label.fontSize = 24;
        label.width = Mathf.FloorToInt(GameUITools.uiWidth - 48);
        labelBg.width = Mathf.FloorToInt(GameUITools.uiWidth);

        nameLable.text = string.IsNullOrEmpty(talkName) ? string.Empty : talkName;
        this.autoNextTime = autoNextTime;

        this.callBack = callBack;
        this.startTime = Time.time;

        Show(true);

        PlaySound();
    }

    private void OnFinish()
    {
        isFinish = true;
        blink.SetActive(true);
    }


    private void PlaySound()
    {
        if (soundModel != null)
        {
            SoundInfo s = new SoundInfo(73027, false, SoundState.Play);
            soundModel.AddSound(s);
        }
    }

    #endregion

    #region internal

    protected override void ToShow()
    {
        coverPanel.alpha = 0.1f;
        isShowCoverPanel = true;
        base.ToShow();
    }

    /// <summary>
    /// The tap closes the view only after OnFinish has set isFinish; before that it makes the
    /// writer finish the text.
    /// </summary>
    protected override void OnCoverPanel(GameObject go)
    {
        if (isFinish)
        {
            Close();
        }
        else
        {
            writer.Finish();
        }

        base.OnCoverPanel(go);
    }

    public void Close()
    {
        Battle.Singleton<UIModelDisplay>.inst.Destroy(leftModel);
        leftModel.gameObject.SetActive(false);
        Battle.Singleton<UIModelDisplay>.inst.Destroy(rightModel);
        rightModel.gameObject.SetActive(false);
        OnClose();
        if (callBack != null)
        {
            callBack();
        }
    }

    #endregion

    #region implement OtherModelId 

    /// <summary>
    /// If the sound model arrives while the view is already showing, the sound is played then.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        soundModel = modelsI[0] as SoundModel;

        if (isShowing)
        {
            PlaySound();
        }
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[]{
				(int)EnumModel.Id.sound
			};
        }
    }

    #endregion
}
