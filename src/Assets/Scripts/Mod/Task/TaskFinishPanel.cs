/*
 * A popup for turning in a task. It lists currTaskId's rewards in two grids, plays a ring effect
 * while shown, and on confirm asks the model to claim the reward and hides itself. It registers
 * with GuideManager as "TaskFinishPanel" and, once its show tween finishes, asks the guide model
 * to check that panel's state. currTaskId must be set before showing, as TaskController does.
 */
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class TaskFinishPanel : PopContainer, IGuideView {
    private TaskModel model;
    private GuideModel guideModel;

    private UILabel taskName;

    private UIButton btnConfirm;

    private UIGrid awardGrid;

    private UIGrid awardGrid2;

    private TaskAwardItem awardItemTem;
    private UIContainer awardItem2Tem;

    private UIEffectDisplay wingRing;

    public int currTaskId;

    private void Awake() {
        taskName = Find<UILabel>("taskName");

        btnConfirm = Find<UIButton>("btnConfirm");

        awardGrid = Find<UIGrid>("awardGrid");
        awardGrid2 = Find<UIGrid>("awardGrid2");

        awardItemTem = Find<TaskAwardItem>("awardItem");
        awardItem2Tem = Find<UIContainer>("awardItem2");

        wingRing = Find<UIEffectDisplay>("wingRing");

        UIEventListener.Get(btnConfirm.gameObject).onClick = OnConfirm;

        // Registration happens in Awake, so the guide manager knows this panel before it is first
        // shown.
        RegisterGuidePanel();
    }

    private void OnConfirm(GameObject go) {
        // The claim is sent before hiding; currTaskId must still hold the shown task.
        model.RequestGetTaskAward(currTaskId);
        Show(false);
    }

    protected override void ToShow() {
        isShowCoverPanel = true;
        isShowTweenDown = true;

        base.ToShow();
        UpdateShow();

        // ToShow handles both directions, so isShowing decides between playing and destroying the
        // ring effect.
        if (isShowing) {
            wingRing.PlayEffect(16001, new Vector3(0, 0, 5), null);
        }
        else {
            wingRing.DestroyEffect();
        }
    }

    protected override void OnTweenFinish() {
        base.OnTweenFinish();

        // The guide check runs only after the appearing tween, not after hiding.
        if (isShowing) {
            CheckGuideState();
        }
    }

    private IEnumerator DelayCheckGuideState(float delay) {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    private void UpdateShow() {
        // Returns early until InjectModel sets model; InjectModel then calls UpdateShow itself.
        if (model == null) return;
        // Templates are keyed by the id as a string, e.g. 101 becomes "101".
        TaskTemplate taskTemp = model.GetTaskTemplate(currTaskId + string.Empty);
        taskName.text = taskTemp.task_name;

        GameUITools.ClearChild(awardGrid.gameObject);
        GameUITools.ClearChild(awardGrid2.gameObject);
        // Each reward row is read as [goodsId, count]; both grids are cleared first, so repeated
        // shows don't stack items.
        List<string[]> items = TemplateUtil.ParseFieldTo2DList(taskTemp.reward);
        foreach (string[] item in items) {
            int goodsId = int.Parse(item[0]);
            int goodsNum = int.Parse(item[1]);
            // Ids below 1000 use a sprite looked up under "cost_" plus the id, e.g. 2 gives
            // "cost_2"; ids from 1000 up get a TaskAwardItem. int.Parse throws on non-numeric
            // fields.
            if (goodsId < 1000) {
                // icon
                UIContainer ic = GameUITools.AddNewChild<UIContainer>(awardGrid2.gameObject, awardItem2Tem.gameObject);
                UISprite icon = ic.Find<UISprite>("icon");
                UILabel num = ic.Find<UILabel>("goodsNum");
                icon.spriteName = ResConst.COMMON_NAME_DIC["cost_" + goodsId];
                icon.MakePixelPerfect();
                num.text = "X" + goodsNum;
            }
            else {
                // goods icon
                TaskAwardItem ic = GameUITools.AddNewChild<TaskAwardItem>(awardGrid.gameObject, awardItemTem.gameObject);
                ic.goodsId = goodsId;
                ic.goodsNum = goodsNum;
                ic.UpdateShow();
            }
        }

        // Both grids are repositioned after all children are added so the new items are laid out.
        awardGrid.Reposition();
        awardGrid2.Reposition();
    }

    public override void Start() {
        base.Start();
    }

    public override int ModelId {
        get { return (int)EnumModel.Id.task; }
    }

    public override void InjectModel(IModel modelI) {
        model = modelI as TaskModel;
        UpdateShow();
    }

    public override int[] OtherModelId {
        get { return new int[] { (int)EnumModel.Id.guide }; }
    }

    public override void InjectOtherModels(List<IModel> modelsI) {
        guideModel = modelsI[0] as GuideModel;
    }

    public GameObject GetElement(string key) {
        GameObject go = null;
        // Returns the child found under key, or whatever Find gives when none matches.
        go = Find(key);
        return go;
    }

    public bool Showing() {
        return isShowing;
    }

    /// <summary>
    /// 检查是否有引导面板关闭事件
    /// </summary>
    public void CheckGuideOnClose() {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }

    /// <summary>
    /// 检查对应引导面板的某些状态
    /// </summary>
    public void CheckGuideState() {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "TaskFinishPanel"));
    }

    public void RegisterGuidePanel() {
        // 在引导管理器类GuideManager中注册
        Battle.Singleton<GuideManager>.inst.SetGuidePanelByType("TaskFinishPanel", this);
    }

    public override void Dispose() {
        // The null checks let Dispose run even if Awake never found the grids.
        if (awardGrid != null) {
            GameUITools.ClearChild(awardGrid.gameObject);
        }
        if (awardGrid2 != null) {
            GameUITools.ClearChild(awardGrid2.gameObject);
        }

        base.Dispose();
    }
}
