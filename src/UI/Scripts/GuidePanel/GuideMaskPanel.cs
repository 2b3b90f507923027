/*
 * Draws the guide mask over chosen targets. Open records the targets and their original layers,
 * then shows the panel. Showing enables the guide scene camera, moves the targets to layer 27,
 * arms the click controller and places a finger effect on the first target. Update keeps the
 * finger on that target each frame. A click notifies the guide model, opens the NPC menu for the
 * template's id, then runs the caller's callback. ClearTarget undoes all of this and runs on each
 * Open, each close and each hide.
 */
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;

public class GuideMaskPanel : PopContainer
{
    private UIEffectDisplay fingerEffectPlay;
    private GuideModel model;
	private BattleModel battleModel;
    private CastleModel castleModel;
    private GuideClickController clickController;

    private bool initFlag;
    private bool updateFlag;

    /// <summary>
    /// Parallel with targetLayerList: index i of both lists refers to the same target.
    /// </summary>
    private List<GameObject> targetList = new List<GameObject>();      // 当前引导目标
    private List<int> targetLayerList = new List<int>();       // 当前引导目标 原始layer
    
    private NpcTemplate npcTemplate;

    private const int EFFECT_FINGER = 16028;
    private const float POS_EFFECT_FINGER = 1.2f;

    private System.Action callBack;


    void Awake()
    {
    	fingerEffectPlay = Find<UIEffectDisplay>("GuideFingerEffect");
    	clickController = NGUITools.AddMissingComponent<GuideClickController>(gameObject);
    	clickController.enabled = false;
        initFlag = true;
    }

    void Update()
    {
        // Repositions every frame so the finger follows a moving target.
        if (this.isShowing && targetList.Count > 0)
        {
            Vector3 targetPos = targetList[0].transform.position;
            Vector3 wpos = Camera.main.WorldToScreenPoint(targetPos);
            // The target's world position goes through the main camera to screen space, then
            // through the UI camera back to world space so it lines up on the UI.
            wpos = GameUITools.camera.ScreenToWorldPoint(wpos);
            float offsetX = npcTemplate == null ? 100f : float.Parse(npcTemplate.guide_finger_x);
            float offsetY = npcTemplate == null ? 0f : float.Parse(npcTemplate.guide_finger_y);
			fingerEffectPlay.transform.position = wpos;
            Vector3 localPos = fingerEffectPlay.transform.localPosition;
            // Template offsets are added in local units and z is zeroed to keep the finger on the
            // UI plane; e.g. guide_finger_x "20" shifts it 20 units right.
            Vector3 destPos = new Vector3(localPos.x + offsetX, localPos.y + offsetY, 0);
			fingerEffectPlay.transform.localPosition = destPos;
        }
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
                (int)EnumModel.Id.battle,
                (int)EnumModel.Id.castle
            };
        }
    }
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        battleModel = modelsI[0] as BattleModel;
        castleModel = modelsI[1] as CastleModel;

        UpdateData();
    }

    public void Open(NpcTemplate npcTemplate, List<GameObject> list, System.Action callBack = null)
    {
        // Restores the layers of any earlier targets before they are replaced.
        ClearTarget();

        this.npcTemplate = npcTemplate;
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                GameObject target = list[i];
                targetList.Add(target);
                targetLayerList.Add(target.layer);
            }
        }
        // Show triggers ToShow, which highlights the targets; callBack is read only on click, so
        // setting it after Show is enough.
        Show(true);
        this.callBack = callBack;
    }
    protected override void ToShow()
    {
    	// Set before base.ToShow so the base class shows the cover panel.
    	isShowCoverPanel = true;
        base.ToShow();

        if (isShowing)
        {
            UpdateData();

            // Without a template the cover is 70% opaque; otherwise guide_finger_alpha is parsed,
            // and a non-numeric string throws.
            coverPanel.alpha = npcTemplate == null ? 0.7f : float.Parse(npcTemplate.guide_finger_alpha);

        }
        else
        {
            ClearTarget();
            // 隐藏
            if (fingerEffectPlay != null)
                fingerEffectPlay.DestroyEffect();
        }
    }
    void UpdateData()
    {
        // Holds off until Awake has run and the guide model is injected; InjectOtherModels and
        // ToShow both call this again later.
        if (!initFlag || model == null)
        {
            updateFlag = true;
        }
        else
        {
            DoUpdateData();
        }
    }

    public void DoUpdateData()
    {
        updateFlag = false;

        model.EnableGuideSceneCamera(true);

        HighLightTarget();

        UpdateClickController();
        UpdateFinger();

    }

    private void UpdateClickController()
    {
        if (clickController != null)
        {
            clickController.enabled = true;
            clickController.callBack = OnClickTarget;
        }
    }
    void OnClickTarget()
    {
        // With no template the id is 0, which skips the NPC menu below.
        int npcId = npcTemplate == null ? 0 : npcTemplate.template_id;
        if (model != null)
        {
            // The model is notified before the NPC menu and the caller's callback run.
            model.CheckGuideOnClose();
        }

        if (castleModel != null && npcId > 0)
        {
            castleModel.ShowNpcMenu(npcId);
        }
        if (callBack != null)
        {
            callBack();
        }
    }
	/// <summary>
	/// 高亮引导目标
	/// </summary>
	void HighLightTarget()
	{
		if (targetList.Count > 0)
		{
			for (int i = 0; i < targetList.Count; i++)
			{
                GameObject target = targetList[i];
                // NGUITools.SetLayer also changes every child of the target; ClearTarget restores
                // the saved layer.
                NGUITools.SetLayer(target, 27);
			}
		}
	}

	public void UpdateFinger()
	{
		// With no targets there is nothing to point at, so no effect is played.
		if (targetList.Count == 0)
			return;
        fingerEffectPlay.PlayEffect(EFFECT_FINGER, new Vector3(0,0, POS_EFFECT_FINGER), null);
        // Brings the finger effect to the top of this panel's draw order so the mask does not
        // cover it.
        GameUITools.ToTop(this.gameObject, fingerEffectPlay.gameObject, true);
		Vector3 targetPos = targetList[0].transform.position;
		Vector3 wpos = Camera.main.WorldToScreenPoint(targetPos);
		wpos = GameUITools.camera.ScreenToWorldPoint(wpos);
		// Offsets default to 0 here, but Update defaults offsetX to 100, so without a template the
		// finger moves after the first frame.
		float offsetX = npcTemplate == null ? 0f : float.Parse(npcTemplate.guide_finger_x);
		float offsetY = npcTemplate == null ? 0f : float.Parse(npcTemplate.guide_finger_y);
		fingerEffectPlay.transform.position = wpos;
		Vector3 localPos = fingerEffectPlay.transform.localPosition;
		Vector3 destPos = new Vector3(localPos.x + offsetX, localPos.y + offsetY, 0);
		fingerEffectPlay.transform.localPosition = destPos;
	}


	/// <summary>
	/// 检查引导关闭
	/// </summary>
	public void CheckCloseGuide()
	{
        // Clears first so target layers are restored even if the panel is already hidden.
        ClearTarget();
        Show(false);
	}

	/// <summary>
	/// 重置引导目标
	/// </summary>
    void ClearTarget()
    {
        if (model != null)
        {
            model.EnableGuideSceneCamera(false);
        }

		if (targetList.Count > 0)
		{
            for (int i = 0; i < targetList.Count; i++)
            {
                GameObject target = targetList[i];
                // Each target gets back the layer saved for it at the same index in Open.
                NGUITools.SetLayer(target, targetLayerList[i]);
            }
		}


		if (clickController != null)
		{
            clickController.callBack = null;
            clickController.enabled = false;
		}
		targetList.Clear();
		targetLayerList.Clear();
        npcTemplate = null;

    }
}
