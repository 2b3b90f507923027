/*
 * Reward popup with a title, two grids and an optional close callback. The first ShowAward call
 * loads the view asynchronously and attaches this component; later calls reuse the static
 * instance. Open rebuilds both grids from the item list each time, and OnClose runs the base close
 * and then the callback.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;

public class AwardPanel : PopContainer
{
    public delegate void AwardDelegate();

    private static AwardPanel inst;
    private UILabel txtTitle;
    private UIGrid awardGrid;
    private UIGrid awardGrid2;
    private TaskAwardItem awardItemTem;
    private UIContainer awardItem2Tem;
    /// <summary>
    /// Replaced on each Open, so only the latest callback runs.
    /// </summary>
    private AwardDelegate callBack;

    public static void ShowAward(string title, List<item_get> items, AwardDelegate callBack = null)
    {
        if (inst)
        {
            inst.Open(title, items, callBack);
            return;
        }
        ViewUtils.LoadView("AwardPanel", "AwardPanelAtlas", go =>
        {
            inst = go.AddComponent<AwardPanel>();
            inst.Open(title, items, callBack);
        });
    }

    void Awake()
    {
        txtTitle = Find<UILabel>("txtTitle");
        awardGrid = Find<UIGrid>("awardGrid");
        awardGrid2 = Find<UIGrid>("awardGrid2");
        awardItemTem = Find<TaskAwardItem>("awardItem");
        // The awardItem and awardItem2 children are the templates cloned for each reward.
        awardItem2Tem = Find<UIContainer>("awardItem2");
        UIEventListener.Get(Find("btnConfirm")).onClick = OnClose;
    }

    private void Open(string title, List<item_get> items, AwardDelegate callBack)
    {
        this.callBack = callBack;
        Show(true);
        txtTitle.text = title;
        // Both grids are emptied so that rewards from a previous opening do not remain.
        GameUITools.ClearChild(awardGrid.gameObject);
        GameUITools.ClearChild(awardGrid2.gameObject);
        //奖励：货币（id小于1000）显示图标，物品显示模板的名称和图标，同任务完成面板
        foreach (item_get item in items)
        {
            int goodsId = (int)item.template_id;
            if (goodsId < 1000)
            {
                UIContainer ic = GameUITools.AddNewChild<UIContainer>(awardGrid2.gameObject, awardItem2Tem.gameObject);
                // For example, template_id 2 with amount 500 looks up "cost_2" and shows "X500";
                // ids of 1000 and above go to the item grid.
                ic.Find<UISprite>("icon").spriteName = ResConst.COMMON_NAME_DIC["cost_" + goodsId];
                ic.Find<UILabel>("goodsNum").text = "X" + item.amount;
            }
            else
            {
                TaskAwardItem ic = GameUITools.AddNewChild<TaskAwardItem>(awardGrid.gameObject, awardItemTem.gameObject);
                ic.goodsId = goodsId;
                ic.goodsNum = item.amount;
                ic.UpdateShow();
            }
        }
        // Reposition lays out the children that were just added.
        awardGrid.Reposition();
        awardGrid2.Reposition();
    }

    protected override void OnClose(GameObject go = null)
    {
        base.OnClose(go);
        if (callBack != null)
        {
            callBack();
        }
    }
}
