/*
 * Shows one guide step over the UI. From a GuideTemplate it opens an NPC canvas, a talk chain, or
 * a highlight frame with a finger effect around a target widget found through GuideManager's
 * registered panels. Open stores the template and shows the panel. ToShow and Start both route to
 * DoUpdateData, which waits until Start has found the child objects. A highlighted target (or its
 * clone) is moved under this panel and its click handler swapped; the click restores it in
 * ResetTarget and then runs the original handler in ClearTarget. A missing target either closes
 * the guide or skips steps by ignore_miss, and break_battle steps pause the battle until clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class GuideDescPanel : PopContainer
{

    private const int EFFECT_ARROW = 16507;
    private const int EFFECT_FINGER = 16028;
    private const float POS_EFFECT_ARROW = 0.31f;
    /// <summary>
    /// Used as the z offset when the finger effect is played.
    /// </summary>
    private const float POS_EFFECT_FINGER = 1.2f;
    public GuideView view;
    private GuideModel model;
    private BattleModel battleModel;
    private TalkViewModel talkViewModel;
    private HeroModel heroModel;
    private GuideNpcCanvas guideNpcCanvas;
    private UISprite frame;
    /// <summary>
    /// Fallback target from the caller, used only when FindTarget finds nothing and it is active.
    /// It is cleared on click and in ClearTarget.
    /// </summary>
    private GameObject specifyTarget;

    /// <summary>
    /// The object currently highlighted. After CopyTarget this is the clone when duplicate_target
    /// is set.
    /// </summary>
    private GameObject target;
    private GameObject breakGo;
    private UIEffectDisplay fingerEffectPlay;
    /// <summary>
    /// Saved by CopyTarget together with targetPos, so ResetTarget can put the target back. Null
    /// means there is nothing to restore.
    /// </summary>
    private Transform targetParent;
    private Vector3 targetPos;
    /// <summary>
    /// The real target's own onClick, captured before the guide handler replaces it. ClearTarget
    /// invokes it after the guide click.
    /// </summary>
    private UIEventListener.VoidDelegate targetClickHandler;
    /// <summary>
    /// Copied from arrow_dir. UpdatePosition maps 8, 2, 4 and 6 to finger rotations.
    /// </summary>
    private int dir;
    private int templateId;
    public GuideTemplate guideTemplate;
    /// <summary>
    /// initFlag turns true at the end of Start. Until then UpdateData only raises updateFlag
    /// instead of touching child objects.
    /// </summary>
    private bool initFlag = false;
    private bool updateFlag = false;
    /// <summary>
    /// The real target while a clone is shown. The original handler receives this object, so it
    /// acts as if the real one had been clicked.
    /// </summary>
    private GameObject duplicatedTarget;
    public GuideDescPanel()
    {
    }

    /// <summary>
    /// Finds the children before raising initFlag. The closing UpdateData then applies any template
    /// that Open stored earlier.
    /// </summary>
    public override void Start()
    {
        base.Start();
        frame = Find<UISprite>("GuideFrame");
        guideNpcCanvas = Find<GuideNpcCanvas>("GuideNpcCanvas");
        breakGo = Find("breakGo");
        // breakGo starts hidden. CheckBreakGo shows it only for CastSpell steps that break the
        // battle.
        breakGo.SetActive(false);
        frame.gameObject.SetActive(true);
        fingerEffectPlay = Find<UIEffectDisplay>("GuideFingerEffect");
        initFlag = true;
        UpdateData();
    }

    /// <summary>
    /// Copies local position, rotation and scale. This is needed after reparenting a clone, because
    /// assigning transform.parent keeps the world transform instead.
    /// </summary>
    private void CopyTransform(GameObject copy, GameObject go)
    {
        copy.transform.localPosition = go.transform.localPosition;
        copy.transform.localRotation = go.transform.localRotation;
        copy.transform.localScale = go.transform.localScale;
    }

    //--------------------------------------------MVC方法----------------------------------------
    public override int ModelId
    {
        get { return (int)EnumModel.Id.guide; }
    }

    public override void InjectModel(IModel modelI)
    {
        // The as cast yields null when the model is of another type.
        this.model = modelI as GuideModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.battle, (int)EnumModel.Id.talkview, (int)EnumModel.Id.hero }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // Indices follow the order in OtherModelId: battle, talkview, hero.
        this.battleModel = modelsI[0] as BattleModel;
        this.talkViewModel = modelsI[1] as TalkViewModel;
        this.heroModel = modelsI[2] as HeroModel;
    }

    protected override void ToShow()
    {

        // The cover appears for masked arrow steps with a visible frame, or for click-anywhere
        // steps. For example, show_mask 1, show_arrow 1 and hide_frame 0 turn it on, and a null
        // template turns it off. It is decided before base.ToShow runs.
        isShowCoverPanel = guideTemplate != null && ((guideTemplate.show_mask == 1 && guideTemplate.show_arrow == 1 && guideTemplate.hide_frame == 0) || guideTemplate.click_anywhere == 1);
        base.ToShow();
        if (isShowing)
        {
            UpdateData();
        }
        else
        {
            // On hide, only the finger effect is destroyed. The target is restored by ResetTarget,
            // from Open or from the click handler.
            if (fingerEffectPlay != null)
            {
                fingerEffectPlay.DestroyEffect();
            }
        }
    }

    public void Open(GuideTemplate guideTemplate, GameObject specifyTarget = null)
    {
        // ResetTarget runs while this.guideTemplate is still the previous step. That step's
        // duplicate_target decides whether its clone is hidden or the real target is moved back.
        ResetTarget();
        this.target = null;
        this.specifyTarget = specifyTarget;
        this.guideTemplate = guideTemplate;
        Show();
    }


    private void UpdateData()
    {
        if (!initFlag)
        {
            updateFlag = true;
            return;
        }
        DoUpdateData();
    }

    /// <summary>
    /// Opens the talk view for one template and chains on through next_id, with the talk's callback
    /// showing the next one. The last step of a battle-breaking chain reports group completion
    /// instead.
    /// </summary>
    private void ShowTalk(GuideTemplate guideTemplate)
    {
        if (guideTemplate == null)
        {
            return;
        }
        System.Action callback = null;
        // With next_id 0 and break_battle 0 the callback stays null, and the chain simply ends.
        if (guideTemplate.next_id == 0)
        {
            if (guideTemplate.break_battle > 0)
            {
                callback = () =>
                {
                    if (model != null)
                    {
                        model.DispatchEvent(new CustomEvent(GuideModel.EVENT_CLICK_ANYWHERE_GROUP_COMPLETE));
                    }
                };
            }
        }
        else
        {
            //跳转到下一步
            GuideTemplate nextTemplate = model.GetGuideTemplate(guideTemplate.next_id);
            // The next template is looked up now. If it is null, the recursive ShowTalk returns
            // without opening anything.
            callback = () =>
            {
                ShowTalk(nextTemplate);
            };
        }

        // npc_icon must be numeric, or int.Parse throws.
        HeroTemplate template = heroModel.GetHeroTemplate(int.Parse(guideTemplate.npc_icon));
        bool isLeft = guideTemplate.npc_dialog_dir == 4;
        // "Name|Text" gives a speaker name and content. Text without '|' gives an empty name, and
        // pieces past the second are ignored.
        string[] dialog = guideTemplate.npc_dialog.Split('|');
        string name = string.Empty;
        string content;
        if (dialog.Length == 1)
        {
            name = string.Empty;
            content = dialog[0];
        }
        else
        {
            name = dialog[0];
            content = dialog[1];
        }
        talkViewModel.OpenTalkView(int.Parse(guideTemplate.npc_icon), isLeft, content, name, -1, callback);
        // The step is reported complete as soon as the talk opens, not when it closes.
        model.DispatchEvent(new CustomEvent(GuideModel.EVENT_SET_GUIDE_COMPLETE, guideTemplate.template_id));
    }

    public void DoUpdateData()
    {
        updateFlag = false;
        // This cancels any pending DelayGuideNext from an earlier step.
        StopAllCoroutines();
        if (guideTemplate == null)
        {
            return;
        }
        //设置NPC对话框
        if (guideTemplate.show_npc > 0)
        {
            // The canvas is parented to this panel at the npc_diff offset. UpdatePosition may move
            // it under the frame later.
            guideNpcCanvas.Open(guideTemplate);
            guideNpcCanvas.transform.parent = this.transform;
            guideNpcCanvas.transform.localPosition = new Vector3(guideTemplate.npc_diff_x, guideTemplate.npc_diff_y, 0);
        }
        else
        {
            guideNpcCanvas.Show(false);
        }
        // Click-anywhere steps on the DemoTalk1 panel run as a talk chain, and this panel closes
        // at once.
        if (guideTemplate.click_anywhere > 0 && guideTemplate.panel_name == "DemoTalk1")
        {
            ShowTalk(guideTemplate);
            CheckCloseGuide();
            return;
        }
        // Arrowless steps, click-anywhere steps and any non-zero style are marked complete without
        // a frame. The panel itself is not hidden here.
        if (guideTemplate.show_arrow <= 0 || guideTemplate.click_anywhere > 0)
        {
            model.DispatchEvent(new CustomEvent(GuideModel.EVENT_SET_GUIDE_COMPLETE, guideTemplate.template_id));
            return;
        }
        if (guideTemplate.style != 0)
        {
            model.DispatchEvent(new CustomEvent(GuideModel.EVENT_SET_GUIDE_COMPLETE, guideTemplate.template_id));
            return;
        }
        //设置指引框
        FindTarget(guideTemplate);
        // The registered panel's element takes priority. specifyTarget is used only when that
        // lookup gives nothing and specifyTarget is active.
        if (target == null && specifyTarget != null && specifyTarget.activeInHierarchy)
        {
            target = specifyTarget;
        }
        // The order matters. CopyTarget saves the original handler and reparents the target before
        // UpdatePosition reads its local position. UpdateEventListener then replaces onClick.
        if (target != null && target.activeInHierarchy)
        {
            dir = guideTemplate.arrow_dir;
            CopyTarget();
            UpdatePosition();
            UpdateEventListener();
            model.UpdateCurrGuide(guideTemplate);
            CheckBreakGo();
            if (guideTemplate.break_battle > 0)
            {
                BreakBattle();
            }
        }
        else
        {
            target = null;
            // Clearing the panel's timestamp lets its next GuideCheckTimeManager check pass once
            // Time.time is at least 0.15.
            GuideCheckTimeManager.inst.ResetLastTime(guideTemplate.panel_name);
            if (guideTemplate.ignore_miss <= 0)
            {
                DebugUtil.Log("FindTarget = " + target + "  target_name=" + guideTemplate.target_name + ",panel_name=" + guideTemplate.panel_name);
                this.CheckCloseGuide();
                model.ClearCurrGuide();
            }
            else
            {
                DebugUtil.Log("跳过" + guideTemplate.template_id);
                // The missing step is completed, and ignore_miss sets how far to skip. 1 advances
                // from this step, 2 also completes next_id and advances from it, 3 completes two
                // following steps. Values above 3 complete this step only. Example: ignore_miss 2
                // on step 10 with next_id 11 completes 10 and 11, then CheckNext(11) closes 11 and
                // checks the panel of 11's next step.
                model.SetGuideComplete(guideTemplate.template_id);
                if (guideTemplate.ignore_miss == 1)
                {
                    CheckNext(guideTemplate);
                }
                else if (guideTemplate.ignore_miss == 2)
                {
                    GuideTemplate nextTemplate = model.GetGuideTemplate(guideTemplate.next_id);
                    if (nextTemplate != null)
                    {
                        model.SetGuideComplete(nextTemplate.template_id);
                        CheckNext(nextTemplate);
                    }
                }
                else if (guideTemplate.ignore_miss == 3)
                {
                    GuideTemplate nextTemplate = model.GetGuideTemplate(guideTemplate.next_id);
                    if (nextTemplate != null)
                    {
                        model.SetGuideComplete(nextTemplate.template_id);
                        nextTemplate = model.GetGuideTemplate(nextTemplate.next_id);
                        if (nextTemplate != null)
                        {
                            model.SetGuideComplete(nextTemplate.template_id);
                            CheckNext(nextTemplate);
                        }
                    }
                }

            }
        }
    }

    private void CheckBreakGo()
    {
        // Every other step hides breakGo.
        if (guideTemplate.panel_name == "CastSpell" && guideTemplate.break_battle > 0)
        {
            breakGo.SetActive(true);
            return;
        }
        breakGo.SetActive(false);
    }

    /// <summary>
    /// Closes the step. If it has a next step, clears that panel's timer and dispatches a
    /// panel-state check for it. next_id must resolve to a template, because its panel_name is read
    /// without a null check.
    /// </summary>
    private void CheckNext(GuideTemplate guideTemplate)
    {
        model.CloseCompleteGuide(guideTemplate.template_id);
        if (guideTemplate.next_id > 0)
        {
            GuideTemplate nextTemplate = model.GetGuideTemplate(guideTemplate.next_id);
            GuideCheckTimeManager.inst.ResetLastTime(nextTemplate.panel_name);
            model.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, nextTemplate.panel_name));
        }
    }

    private void FindTarget(GuideTemplate guideTemplate)
    {
        // view is null when nothing was registered under panel_name. Then target stays null, and
        // DoUpdateData falls back to specifyTarget.
        IGuideView view = GuideManager.inst.GetGuidePanelByType(guideTemplate.panel_name);
        target = view == null ? null : view.GetElement(guideTemplate.target_name);
    }

    private void CopyTarget()
    {
        // Captured from the real target before any clone exists, so ClearTarget can later call the
        // game's own handler.
        targetClickHandler = UIEventListener.Get(target).onClick;
        if (this.guideTemplate.duplicate_target > 0)
        {
            // With duplicate_target the clone is highlighted and the original stays in place.
            // Assigning parent keeps the world transform, so the local values are copied
            // afterwards.
            GameObject go = (GameObject)GameObject.Instantiate(target);
            go.transform.parent = target.transform.parent;
            CopyTransform(go, target);
            duplicatedTarget = target;
            target = go;
        }
        targetParent = target.transform.parent;
        targetPos = target.transform.localPosition;
        // The highlighted object now sits under this panel. The parent and position saved above
        // let ResetTarget undo this.
        target.transform.parent = gameObject.transform;

        ReActive(target);
    }

    /// <summary>
    /// Toggling the active state off and on re-runs OnDisable and OnEnable on its components under
    /// the new parent. An inactive object is left unchanged.
    /// </summary>
    private void ReActive(GameObject go)
    {
        bool isActive = go.activeInHierarchy;
        if (isActive)
        {
            go.SetActive(false);
            go.SetActive(isActive);
        }
    }

    private void UpdatePosition()
    {
        fingerEffectPlay.PlayEffect(EFFECT_FINGER, new Vector3(0, 0, POS_EFFECT_FINGER));
        frame.gameObject.SetActive(true);
        UIWidget widget = target.GetComponent<UIWidget>();
        UIWidget widgetFrame = frame.gameObject.GetComponent<UIWidget>();
        UIWidget fingerWidget = fingerEffectPlay.gameObject.GetComponent<UIWidget>();
        // A target without a UIWidget gets a 172 by 72 one, so the frame has a size to follow.
        if (widget == null)
        {
            widget = target.AddComponent<UIWidget>();
            widget.width = 172;
            widget.height = 72;
        }
        widgetFrame.pivot = widget.pivot;
        // The frame is 20 wider and 26 taller than the target, and one depth above it. A 172 by 72
        // target gives a 192 by 98 frame before the frame_diff adjustments.
        widgetFrame.width = widget.width + 15 + 5;
        widgetFrame.height = widget.height + 11 + 15;
        widgetFrame.depth = widget.depth + 1;

        GameUITools.ToTop(gameObject, fingerEffectPlay.gameObject);
        if (this.guideTemplate.frame_diff_width != 0)
        {
            widgetFrame.width += this.guideTemplate.frame_diff_width;
        }
        if (this.guideTemplate.frame_diff_height != 0)
        {
            widgetFrame.height += this.guideTemplate.frame_diff_height;
        }

        // The finger becomes a child of the frame, so the positions set below are relative to the
        // frame.
        fingerEffectPlay.gameObject.transform.parent = frame.gameObject.transform;
        // This is a local position under this panel, since CopyTarget reparented the target.
        Vector3 targetPos = target.transform.localPosition;
        bool isLeft = widgetFrame.pivot == UIWidget.Pivot.Left || widgetFrame.pivot == UIWidget.Pivot.TopLeft;
        // Frames with Left or TopLeft pivots shift 7 units left.
        float posX = isLeft ? targetPos.x - 7 : targetPos.x;
        frame.gameObject.transform.localPosition = new Vector3(posX, targetPos.y, targetPos.z);
        float separate = 3;
        float move = 40;
        // Any other dir value keeps the finger's previous rotation.
        switch (dir)
        {
            case 8: //左上
                fingerEffectPlay.gameObject.transform.localEulerAngles = new Vector3(0, 0, 110);
                break;
            case 2: //左下
                fingerEffectPlay.gameObject.transform.localEulerAngles = new Vector3(0, 0, -63);
                break;
            case 4: //右
                fingerEffectPlay.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;
            case 6: //右下
                fingerEffectPlay.gameObject.transform.localEulerAngles = new Vector3(0, 0, -159);
                break;
        }

        // Offsets the finger by half the frame size away from the pivot edge. Example: a Left
        // pivot at width 192 gives x 96, TopLeft at 192 by 98 gives (96, -49), and Right gives
        // (-96, 0). Other pivots use the frame origin.
        if (widgetFrame.pivot == UIWidget.Pivot.Left)
        {
            fingerEffectPlay.gameObject.transform.localPosition = new Vector3((int)(widgetFrame.width / 2), 0, 0);
        }
        else if (widgetFrame.pivot == UIWidget.Pivot.TopLeft)
        {
            fingerEffectPlay.gameObject.transform.localPosition = new Vector3((int)(widgetFrame.width / 2), -(int)(widgetFrame.height / 2), 0);
        }
        else if (widgetFrame.pivot == UIWidget.Pivot.Right)
        {
            fingerEffectPlay.gameObject.transform.localPosition = new Vector3(-(int)(widgetFrame.width / 2), 0, 0);
        }
        else if (widgetFrame.pivot == UIWidget.Pivot.TopRight)
        {
            fingerEffectPlay.gameObject.transform.localPosition = new Vector3(-(int)(widgetFrame.width / 2), -(int)(widgetFrame.height / 2), 0);
        }
        else
        {
            fingerEffectPlay.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }
        Vector3 localPos = fingerEffectPlay.gameObject.transform.localPosition;
        // The template's diff_x and diff_y are added on top of the pivot offset.
        fingerEffectPlay.gameObject.transform.localPosition = new Vector3(localPos.x + this.guideTemplate.diff_x, localPos.y + this.guideTemplate.diff_y, localPos.z);

        // The NPC canvas follows the frame only while it is shown and the target is active.
        if (guideNpcCanvas != null && guideNpcCanvas.gameObject.activeInHierarchy && guideNpcCanvas.isShowing && target != null && target.activeInHierarchy)
        {
            guideNpcCanvas.transform.parent = frame.transform;
            guideNpcCanvas.transform.localPosition = new Vector3(guideTemplate.npc_diff_x, guideTemplate.npc_diff_y, 0);
        }
    }

    private void UpdateEventListener()
    {
        // Runs when the highlighted object is clicked. It reads this.guideTemplate at click time,
        // not at the time of setup.
        UIEventListener.VoidDelegate updateHandler = delegate (GameObject go)
        {
            if (this.guideTemplate != null && this.guideTemplate.break_battle > 0)
            {
                ResumeBattle();
            }
            specifyTarget = null;
            model.CloseCompleteGuide(guideTemplate.template_id);
            // ResetTarget must come first: it restores the original onClick and position while
            // target is still set. ClearTarget then nulls target and invokes the original handler.
            ResetTarget();
            ClearTarget();
        };
        UIEventListener.Get(target).onClick = updateHandler;
        this.templateId = this.guideTemplate != null ? this.guideTemplate.template_id : 0;
    }

    private void BreakBattle()
    {
        // Pausing also clears the guide model's enemyFirstCasting flag. ResumeBattle only sets the
        // state back to PLAY.
        model.enemyFirstCasting = false;
        if (battleModel != null)
        {
            battleModel.battleRadioState = BattleRadioState.PAUSE;
        }
    }

    private void ResumeBattle()
    {
        if (battleModel != null)
        {
            battleModel.battleRadioState = BattleRadioState.PLAY;
        }
    }

    /// <summary>
    /// Waits delay seconds, closes the guide and reports completion for the template current at
    /// that time. StopAllCoroutines in DoUpdateData and CheckCloseGuide cancels a pending wait.
    /// </summary>
    IEnumerator DelayGuideNext(float delay, int guideId)
    {
        yield return new WaitForSeconds(delay);
        CheckCloseGuide();
        model.DispatchEvent(new CustomEvent(GuideModel.EVENT_GUIDE_STEP_COMPLETE, guideTemplate.template_id));
    }

    /// <summary>
    /// Undoes CopyTarget. A clone is only hidden, since the original never moved. A moved target
    /// returns to its saved parent, position and click handler. A target with no saved parent is
    /// hidden. targetParent is cleared so that a second call restores nothing.
    /// </summary>
    public void ResetTarget()
    {
        if (target != null && targetParent != null)
        {
            if (guideTemplate != null && this.guideTemplate.duplicate_target > 0)
            {
                target.SetActive(false);
            }
            else
            {
                target.transform.parent = targetParent;
                target.transform.localPosition = targetPos;
                UIEventListener.Get(target).onClick = targetClickHandler;
                ReActive(target);
            }
        }
        else if (target != null && targetParent == null)
        {
            target.SetActive(false);
        }
        targetParent = null;
    }

    private void ClearTarget()
    {
        // Fields are nulled before the handler runs, so a handler that opens another step starts
        // with an empty target.
        specifyTarget = null;
        if (target != null)
        {
            UIEventListener.VoidDelegate targetHandler = targetClickHandler;
            GameObject go = target;
            target = null;
            targetClickHandler = null;
            // Completion is reported only when the real target had its own handler. That handler
            // gets duplicatedTarget for a clone, or the highlighted object otherwise. Exceptions
            // are logged with their stack trace and not rethrown.
            if (targetHandler != null)
            {
                if (model != null && guideTemplate != null)
                {
                    this.model.DispatchEvent(new CustomEvent(GuideModel.EVENT_SET_GUIDE_COMPLETE, guideTemplate.template_id));
                }
                if (guideTemplate != null && this.guideTemplate.duplicate_target > 0)
                {
                    try
                    {
                        targetHandler(duplicatedTarget);
                    }
                    catch (Exception e)
                    {
                        DebugUtil.Log("指引点击回调报错" + e.StackTrace);
                    }
                }
                else
                {
                    try
                    {
                        targetHandler(go);
                    }
                    catch (Exception e)
                    {
                        DebugUtil.Log("指引点击回调报错" + e.StackTrace);
                    }
                }
            }
        }
    }

    public void CheckCloseGuide()
    {
        Show(false);
        // Clearing currGuideId marks that no guide step is current.
        GuideManager.inst.currGuideId = 0;
        StopAllCoroutines();
        // The null checks cover calls made before Start has found breakGo and the NPC canvas.
        if (breakGo != null)
        {
            breakGo.SetActive(false);
        }

        if (guideNpcCanvas != null)
        {
            guideNpcCanvas.CheckCloseGuide();
        }
    }

    protected override void OnCoverPanel(GameObject go)
    {
        // Only click_anywhere == 1 steps react to the cover. The last step of a battle-breaking
        // chain reports group completion. The panel then hides, and CheckNext advances from the
        // template kept in a local.
        if (guideTemplate != null && guideTemplate.click_anywhere == 1)
        {
            if (guideTemplate.next_id == 0 && guideTemplate.break_battle > 0 && model != null)
            {
                model.DispatchEvent(new CustomEvent(GuideModel.EVENT_CLICK_ANYWHERE_GROUP_COMPLETE));
            }
            GuideTemplate template = this.guideTemplate;
            this.Show(false);
            CheckNext(template);
        }
    }
}
