/*
 * Holds the main, selection and award sub-panels of the chest feature and switches between them in
 * response to chest model events. A "sure_panel" event carrying a chest type sets the selection
 * panel's type and shows it. An "award_show" event carrying the won items caches them on the
 * model, hides the selection panel and plays the award animation. Closing the main panel closes
 * the whole view.
 */
using System.Collections.Generic;
using Interface.Base;
using pb;

//宝箱MVC中的V
public class ChestView : PopContainer
{
    public ChestMainPanel mainPanel;
    public ChestSurePanel surePanel;
    public ChestAwardPanel awardPanel;
    private ChestModel model;

    public void Awake()
    {
        mainPanel = Find<ChestMainPanel>("mainPanel");
        surePanel = Find<ChestSurePanel>("chestPanel");
        awardPanel = Find<ChestAwardPanel>("awardPanel");
        // Closing the main panel is routed here so the whole view closes with it.
        mainPanel.AddEventListener(EVENT_CLOSE, OnMainPanelClose);
    }

    #region 数据获取
    public override int ModelId
    {
        get { return (int)EnumModel.Id.chest; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as ChestModel;
        model.AddEventListener("sure_panel", OnSurePanel);
        model.AddEventListener("award_show", OnAwardShow);
    }
    #endregion

    private void OnMainPanelClose(IEvent e)
    {
        // The listener is removed before closing so the handler runs only once.
        mainPanel.RemoveEventListener(EVENT_CLOSE, OnMainPanelClose);
        OnClose();
    }

    private void OnAwardShow(IEvent obj)
    {
        var list = obj.eventData as List<pb.boxitem_get>;
        // Either missing piece logs an error and leaves the panels and the cached list unchanged.
        if (list == null)
        {
            DebugUtil.LogError("[Chest] Show Award empty");
            return;
        }
        if (model.LastOpenInfo == null)
        {
            DebugUtil.LogError("[Chest] LastOpenInfo empty");
            return;
        }
        //数据缓存
        model.itemList = list;                   //包含所有获得物品
        //模块控制
        surePanel.Show(false);
        // The award panel is shown only if it is hidden, but the animation plays on every event.
        awardPanel.ItemList = model.itemList;
        if (!awardPanel.isShowing)
        {
            awardPanel.Show(true);
        }
        awardPanel.PlayChestAnim();
    }

    public override void Dispose()
    {
        model.RemoveEventListener("award_show", OnAwardShow);
        model.RemoveEventListener("sure_panel", OnSurePanel);
        base.Dispose();
    }

    /// <summary>
    /// 不涉及请求，只回到首页，用于处理首页时直接关闭
    /// </summary>
    public void Refresh()
    {
        mainPanel.Show(true);
        surePanel.Show(false);
        awardPanel.Show(false);
    }

    /// <summary>
    /// 转到宝箱选择界面
    /// </summary>
    /// <param name="obj"></param>
    private void OnSurePanel(IEvent obj)
    {
        // Ignored while the view is hidden or when the payload isn't an int; the type is set
        // before Show so the panel redraws with the new type.
        if (!isShowing) return;
        int? chestType = obj.eventData as int?;
        if (!chestType.HasValue)
        {
            return;
        }
        surePanel.ChestType = chestType.Value;
        surePanel.Show(true);
    }
}
