/*
 * Shows one mail's title, sender, body and attachments. The bottom button becomes either a
 * claim-attachments button or a close button. MailController sets mailData before showing the
 * panel, and ToShow then rebuilds the view from it. Attachments whose template id is a money type
 * become UIMoney rows under Content, and the rest become ItemIcon entries in a scrolling grid.
 * AdjuestPosition stacks the label, money rows and grid below the body text. Model events are
 * filtered by mail uid, so only changes to the displayed mail refresh or hide it.
 */
using System.Collections.Generic;
using Interface.Base;
using UnityEngine;
using System.Linq;
using pb;

public class MailDetailPanel : PopContainer
{
    /// <summary>
    /// Vertical layout offsets used by AdjuestPosition, plus EX_INIT_X as the x position of the
    /// attachment label.
    /// </summary>
    private const int EX_LABEL = 49;
    private const int EX_HALF_LABEL = 23;
    private const int EX_MONEY_HALF = 24;
    private const int EX_MONEY_MONEY = 10;
    private const int EX_ITEM_MONEY = 44;
    private const int EX_INIT_X = -82;
    private const int EX_INIT_Y = 38;


    private UILabel lTitle;
    private UILabel lFrom;
    private UILabel lContent;

    private UIButton btnGetItem;
    private UIButton btnReturn;
    private UIGrid grid;
    private UIScrollView itemScroll;

    private UILabel lExItem;
    
    private GameObject itemPanel;
    private GameObject itemIconPre;
    private GameObject moneyPrefab;
    private GameObject contentRoot;

    private UIItemDetail itemDetail;

    private MailModel model;

    public List<ItemIcon> itemIconList = new List<ItemIcon>();
    public List<UIMoney> moneyList = new List<UIMoney>();
    public MailData mailData { get; set; }
    private void Awake()
    {
        lTitle = Find("l_title").GetComponent<UILabel>();
        lFrom = Find("l_from").GetComponent<UILabel>();
        lContent = Find("l_content").GetComponent<UILabel>();
        itemPanel = Find("Items");
        grid = itemPanel.GetComponentInChildren<UIGrid>();
        itemScroll = itemPanel.GetComponent<UIScrollView>();
        lExItem = Find<UILabel>("l_exItem");
        itemIconPre = Find("item_icon");
        itemIconPre.SetActive(false);
        moneyPrefab = Find("Money");
        moneyPrefab.SetActive(false);

        itemDetail = Find("itemDetail").AddComponent<UIItemDetail>();
        itemDetail.gameObject.SetActive(false);
        btnReturn = Find("btn_return").GetComponent<UIButton>();
        UIEventListener.Get(btnReturn.gameObject).onClick = OnClose;

        btnGetItem = Find("btn_receive").GetComponent<UIButton>();
        contentRoot = Find("Content");
        // Runs before any mail is set, so the button starts out as a close button.
        UpdateGetItemBtn();
    }

    void UpdateGetItemBtn()
    {
        var label = GameUITools.FindChild<UILabel>(btnGetItem.gameObject, "Label");
        if (label == null)
        {
            DebugUtil.LogError("???");
        }
        // With attachments the button dispatches GET_ITEMS; otherwise it closes the panel. The
        // click handler is assigned rather than added, so repeated calls keep a single handler.
        if (mailData != null && mailData.Items != null && mailData.Items.Count > 0)
        {
            label.text = "领取附件";
            UIEventListener.Get(btnGetItem.gameObject).onClick = OnGetItem;
        }
        else
        {
            label.text = "关闭";
            UIEventListener.Get(btnGetItem.gameObject).onClick = OnClose;
        }
        
    }

    private void OnGetItem(GameObject go)
    {
        if (mailData == null)
        {
            DebugUtil.LogError("WTF: mailData");
            return;
        }
        // MailController sends this uid to the server as a 15101 request.
        model.DispatchEvent(new CustomEvent(MailModel.GET_ITEMS,mailData.uid));
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        RefreshView();
    }


    /// <summary>
    /// Without an argument the current mailData is redrawn, so it must already be set.
    /// </summary>
    void RefreshView(MailData md = null)
    {
        if (md != null)
        {
            mailData = md;
        }
        lTitle.text = mailData.Title;
        lFrom.text = mailData.From;
        lContent.text = mailData.Content;
        RefreshAward();
    }

    private void RefreshAward()
    {
        // Old icons and money rows are destroyed first so that each refresh starts empty.
        foreach (var item in itemIconList)
        {
            Destroy(item.gameObject);
        }
        itemIconList.Clear();
        foreach (var item in moneyList)
        {
            Destroy(item.gameObject);
        }
        moneyList.Clear();
        if (mailData.Items == null ||mailData.Items.Count == 0)
        {
            lExItem.gameObject.SetActive(false);
            UpdateGetItemBtn();
            return;
        }
        lExItem.gameObject.SetActive(true);

        // At most the first 20 attachments are shown; for example, 25 items yield 20 entries.
        var toAdd = mailData.Items.Count > 20 ? mailData.Items.GetRange(0, 20) : mailData.Items;
        foreach (item_get ig in toAdd)
        {
            // Template ids found in MoneyType.id2type are drawn as currency rows under Content
            // instead of item icons in the grid.
            if (MoneyType.id2type.Keys.Contains((int)ig.template_id))
            {
                UIMoney money = GameUITools.AddNewChild<UIMoney>(contentRoot,moneyPrefab);
                money.Money = (MoneyType.Type) MoneyType.id2type[(int) ig.template_id];
                money.Number = ig.amount;
                moneyList.Add(money);
            }
            else
            {
                ItemIcon go = GameUITools.AddNewChild<ItemIcon>(grid.gameObject, itemIconPre);
                go.templateId = (int) ig.template_id;
                go.Num = ig.amount;
                itemIconList.Add(go);
                // Clicking an icon opens the item detail popup for its template id.
                UIEventListener.Get(go.gameObject).onClick = OnClick;
            }
        }
        grid.repositionNow = true;
        itemScroll.ResetPosition();
        AdjuestPosition();
        UpdateGetItemBtn();
    }

    void OnClick(GameObject go)
    {
        var ic = go.GetComponent<ItemIcon>();
        itemDetail.ShowItem(ic.templateId);
    }

    void AdjuestPosition()
    {
        // Positions move downward from the bottom of the body text. For example, with content
        // height 100 and two money rows, the label sits at y -62, the money rows at -109 and -157,
        // and the item panel at -225.
        int exY = EX_INIT_Y - lContent.height;
        lExItem.transform.localPosition = new Vector3(EX_INIT_X, exY);
        exY -= EX_HALF_LABEL;
        foreach (UIMoney money in moneyList)
        {
            // Each money row takes two half-steps and sits between them.
            exY -= EX_MONEY_HALF;
            money.transform.localPosition = new Vector3(money.transform.localPosition.x, exY, 0);
            exY -= EX_MONEY_HALF;
        }
        exY -= EX_ITEM_MONEY;
        itemPanel.transform.localPosition = new Vector3(itemPanel.transform.localPosition.x,exY,0);
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.mail; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as MailModel;
        model.AddEventListener(MailModel.UPDATE_MAILS, OnRefreshMail);
        model.AddEventListener(MailModel.REMOVE_MAIL, OnRemoveMail);
    }

    public override void Dispose()
    {
        model.RemoveEventListener(MailModel.REMOVE_MAIL, OnRemoveMail);
        model.RemoveEventListener(MailModel.UPDATE_MAILS, OnRefreshMail);
        if (itemIconList != null)
        {
            foreach (ItemIcon tii in itemIconList)
            {
                Destroy(tii.gameObject);
            }
            itemIconList.Clear();
        }

        if (moneyList != null)
        {
            foreach (UIMoney um in moneyList)
            {
                Destroy(um.gameObject);
            }
            moneyList.Clear();
        }
        base.Dispose();
    }


    private void OnRemoveMail(IEvent obj)
    {
        if (obj == null || obj.eventData == null)
        {
            return;
        }
        long uid = (long)obj.eventData;
        if (mailData == null || uid != mailData.uid)
        {
            return;
        }
        // Closes the panel when its own mail is removed.
        Show(false);
    }

    private void OnRefreshMail(IEvent obj)
    {
        if (obj == null || obj.eventData == null)
        {
            return;
        }
        long uid = (long) obj.eventData;
        if (mailData == null || uid != mailData.uid)
        {
            return;
        }
        // Redraws from mailData, since the event carries only a uid and no new data.
        RefreshView();
    }
}
