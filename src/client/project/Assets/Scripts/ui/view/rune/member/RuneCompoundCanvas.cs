/*
 * Popup that combines three copies of one rune into the next template. AddCompoundItem fills the
 * three source slots with as many copies as are owned (up to three), shows the result in the
 * target slot only when three are owned, and computes the cost. OnBtnCompound checks materials and
 * gold, plays an effect, and after compoundEffectTime dispatches EVENT_ON_CLICK_COMPOUND with the
 * next template's id on dispatcher. Clicking a filled slot dispatches EVENT_ON_CLICK_UN_SOCK_ASK
 * to open details for that template. dispatcher and panel are not set here and must be assigned
 * before clicks or Open.
 */
using System.Collections;
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;

public class RuneCompoundCanvas : PopContainer
{

    private const int EFFECT_COMPOUND = 16019;

    public RunePanel panel;
    private UIButton btnReturn;
    private UIButton btnHelp;
    private UIButton btnCompound;
    private UILabel txtCost;
    private List<RuneSlot> sourceSlotList;
    private RuneSlot targetSlot;

    /// <summary>
    /// 合成动画播放
    /// </summary>
    private UIEffectDisplay compoundEffectPlay;

    public RuneModel dispatcher;
    private ShakeModel shakeModel;
    private RuneItemInfo info;
    private RuneTemplate nextTemplate;

    private int cost;
    /// <summary>
    /// Gold as passed to Open or AddCompoundItem; it is not refreshed by itself.
    /// </summary>
    private long gold;

    private bool initFlag;
    private bool updateFlag;
    /// <summary>
    /// Set while the effect plays so repeated presses are ignored; Compound clears it.
    /// </summary>
    private bool compoundPending;
    public float POS_EFFECT_COMPOUND = 1.8f;
    public float compoundEffectTime = 1.1f;

    /// <summary>
    /// Source slots are found in index order 0..2, which AddCompoundItem fills from the front.
    /// ClearItem runs before initFlag is set, and UpdateData then computes a zero cost because info
    /// is null.
    /// </summary>
    private void Awake()
    {
        btnReturn = Find<UIButton>("btnReturn");
        btnHelp = Find<UIButton>("btnHelp");
        txtCost = Find<UILabel>("txtCost");

        sourceSlotList = Find<RuneSlot>(new string[] { "gem/gemSource0/RuneCarveSlot", "gem/gemSource1/RuneCarveSlot", "gem/gemSource2/RuneCarveSlot" });
        targetSlot = Find<RuneSlot>("gem/gemTarget");

        btnCompound = Find<UIButton>("btnCompound");
        compoundEffectPlay = Find<UIEffectDisplay>("compoundEffect");
        ClearItem();
        InitEventListener();
        initFlag = true;
        UpdateData();
    }
    public override int[] OtherModelId
    {
        get
        {
            return new int[]{
                (int)EnumModel.Id.shake};
        }
    }
    /// <summary>
    /// Index 0 is the shake model, the only entry in OtherModelId.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        shakeModel = modelsI[0] as ShakeModel;
    }
    private void InitEventListener()
    {
        UIEventListener.Get(btnReturn.gameObject).onClick = OnBtnReturn;
        UIEventListener.Get(btnHelp.gameObject).onClick = OnBtnHelp;

        UIEventListener.Get(btnCompound.gameObject).onClick = OnBtnCompound;

        foreach (var slot in sourceSlotList)
        {
            UIEventListener.Get(slot.gameObject).onClick = OnClickSourceSlot;
        }

        // The target slot shares the source handler, which tells them apart by comparing with
        // targetSlot.
        UIEventListener.Get(targetSlot.gameObject).onClick = OnClickSourceSlot;
    }

    /// <summary>
    /// An empty slot only shows a hint. A filled slot opens details only once info is set: the
    /// target slot shows nextTemplate and a source slot shows info.template.
    /// </summary>
    private void OnClickSourceSlot(GameObject go)
    {
        RuneSlot sock = go.GetComponent<RuneSlot>();
        if ((sock != null) && (sock.template == null))
        {
            GameUITools.ShowMsg("请点击符文列表，放入待合成的符文！");
            return;
        }

        if (info != null)
        {
            if (sock == targetSlot)
            {
                OpenTargetPropertyPanel();
            }
            else
            {
                OpenSourcePropertyPanel();
            }
        }
    }

    public void OpenSourcePropertyPanel()
    {
        // The trailing 0 makes the controller pass false to the panel's Open.
        dispatcher.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_UN_SOCK_ASK", new int[] { info.template.rune_id, info.template.helo, 0 }));
    }

    public void OpenTargetPropertyPanel()
    {
        dispatcher.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_UN_SOCK_ASK", new int[] { nextTemplate.rune_id, nextTemplate.helo, 0 }));
    }

    public void DestroyEffect()
    {
        if (compoundEffectPlay != null)
            compoundEffectPlay.DestroyEffect();
    }
    /// <summary>
    /// Checks run in order: pending effect, rune present, at least three owned, then gold. When
    /// cost is above the stored gold, an alert offers the shake panel instead of compounding.
    /// </summary>
    private void OnBtnCompound(GameObject go)
    {
        if (compoundPending)
        {
            return;
        }

        if (info == null)
        {
            GameUITools.ShowMsg("请先放入符文");
            return;
        }

        if (GetHasCount() < 3)
        {
            GameUITools.ShowMsg("材料不足");
            return;
        }

        if (cost > gold)
        {
            AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？",()=>
            {
                shakeModel.OpenMainPanel(true);
            }, null, true);
            return;
        }

        compoundEffectPlay.gameObject.SetActive(true);
        compoundEffectPlay.PlayEffect(EFFECT_COMPOUND, new Vector3(0, 0, POS_EFFECT_COMPOUND), null);
        compoundPending = true;
        // Compound runs once the timer fires; until then compoundPending blocks further presses.
        TimerUtils.ins.AddTask(compoundEffectTime, Compound);
    }

    private IEnumerator DelayCompound(float delay)
    {
        yield return new WaitForSeconds(delay);
        Compound();
    }

    /// <summary>
    /// The pending flag is cleared before dispatching. The controller then sends the compound
    /// request for nextTemplate.rune_id.
    /// </summary>
    private void Compound()
    {
        compoundPending = false;
        compoundEffectPlay.DestroyEffect();
        compoundEffectPlay.gameObject.SetActive(false);
        dispatcher.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_COMPOUND",nextTemplate.rune_id));
    }

    private void OnBtnHelp(GameObject go)
    {
        HelpInfoPanel.ShowHelpInfo(RuneConst.HELP_INFO);
    }

    private void OnBtnReturn(GameObject go)
    {
        Show(false);
    }

    /// <summary>
    /// Cost is recomputed against the new gold for the rune already placed.
    /// </summary>
    public void Open(RunePanel panel, long gold)
    {
        this.gold = gold;
        this.panel = panel;
        Show(true);
        UpdateData();
    }

    /// <summary>
    /// When the base call leaves the canvas hidden, the effect is destroyed and the panel's
    /// rotating object is shown again.
    /// </summary>
    protected override void ToShow()
    {
        tweenMovement = UITweenUtils.Movement.left;
        isShowTweenDown = true;
        base.ToShow();
        if (!isShowing)
        {
            DestroyEffect();
            panel.SetRotateGoActive(true);
        }
        
    }

    /// <summary>
    /// has is the owned count. Example: count 5 fills all three sources, shows nextTemplate in the
    /// target and costs 3 * combine_cost. Count 2 fills two sources, leaves the third and the
    /// target empty, and costs 0.
    /// </summary>
    public void AddCompoundItem(RuneItemInfo info, RuneTemplate nextTemplate, long gold)
    {
        this.info = info;
        this.nextTemplate = nextTemplate;
        this.gold = gold;
        int has = GetHasCount();
        for (int i = 0; i < 3; i++)
        {
            var slot = sourceSlotList[i];
            slot.panel = panel;
            if (i < has)
            {
                slot.SockRune(info.template, true);
            }
            else
            {
                slot.SockRune(null, true);
            }
        }

        if (has < 3)
        {
            targetSlot.SockRune(null, true);
        }
        else
        {
            targetSlot.SockRune(nextTemplate, true);
        }
        targetSlot.panel = panel;

        int cost = has >= 3 ? 3 * info.template.combine_cost : 0;

        UpdateCost(cost);
    }

    /// <summary>
    /// NGUI colour markup: white at zero cost, orange when positive, and red when the cost exceeds
    /// the stored gold (red overrides orange).
    /// </summary>
    private void UpdateCost(int cost)
    {
        this.cost = cost;
        string color = cost > 0 ? "ff5400" : "ffffff";
        color = cost > gold ? "ff0000" : color;

        if (txtCost != null)
        {
            txtCost.text = "消耗：" + "[" + color + "]" + cost + "[-]";
        }
    }

    /// <summary>
    /// The null checks let this run even if the slot fields have not been found yet.
    /// </summary>
    public void ClearItem()
    {
        info = null;
        UpdateCost(0);
        if ((sourceSlotList != null) && (sourceSlotList.Count > 0))
        {
            foreach (var slot in sourceSlotList)
            {
                slot.SockRune(null, true);
            }
        }
        if (targetSlot != null)
        {
            targetSlot.SockRune(null, true);
        }
    }

    /// <summary>
    /// Calls before Awake has set initFlag are only recorded in updateFlag.
    /// </summary>
    public void UpdateData()
    {
        if (!initFlag)
        {
            updateFlag = true;
            return;
        }
        DoUpdateData();
    }

    private int GetHasCount()
    {
        int count = 0;
        if (info != null)
        {
            count = info.count;
        }
        return count;
    }

    /// <summary>
    /// GetHasCount returns 0 when info is null, so info.template is read only when a rune is
    /// present.
    /// </summary>
    public void DoUpdateData()
    {
        updateFlag = false;

        int cost = GetHasCount() >= 3 ? 3 * info.template.combine_cost : 0;
        UpdateCost(cost);
    }
}
