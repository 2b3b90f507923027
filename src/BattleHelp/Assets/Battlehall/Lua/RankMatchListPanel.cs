/*
 * Popup list of ranked players from RankMatchModel.rankList. On show it builds one RankItem row
 * per entry, reusing hidden rows from itemCache before cloning the RankItem template. Reposition
 * then stacks the rows by height, and the local user's row is kept for the btn_my button. On hide
 * all rows go back to the cache. A row click collapses the previous selection and dispatches
 * EVENT_REQUEST_RANK_INFO with that row's user id. ShowRankInfo takes the reply, expands that row
 * and scrolls it into view.
 */
using Interface.Base;
using System.Collections.Generic;
using UnityEngine;

public class RankListPanel : PopContainer {

	public const string EVENT_REQUEST_RANK_INFO = "eventRequestRankInfo";

	private GameObject rankItem;
	private UIScrollView scrollView;
	private GameObject itemContainer;
	/// <summary>
	/// itemList holds the visible rows in rank order; itemCache holds hidden rows waiting for
	/// reuse.
	/// </summary>
	private BetterList<GameObject> itemList = new BetterList<GameObject>();
	private BetterList<GameObject> itemCache = new BetterList<GameObject>();
	/// <summary>
	/// The last clicked row; ShowRankInfo expands it, so a click must come before any reply is
	/// passed in.
	/// </summary>
	private RankItem curItem;
	/// <summary>
	/// Transform of the local user's row, or null when that user is not listed; cleared on hide.
	/// </summary>
	private Transform myItem;
	private UILabel txtTitle;
	private UICenterOnChild uiCenter;
	private bool isInit = false;

	private RankMatchModel model;
	private MyUserInfo myUserInfo;

	private void Init()
    {
		if (isInit) return;
		isInit = true;
		base.Start();

		rankItem = FindChild("RankItem");
        scrollView = FindChild<UIScrollView>("Scroll View");
		itemContainer = GameUITools.FindChild(scrollView.gameObject, "itemContainer");

        GameObject btn = FindChild("btn_close");
        UIEventListener.Get(btn).onClick = OnClose;
        btn = FindChild("btn_my");
        UIEventListener.Get(btn).onClick = OnCenter;
		txtTitle = Find<UILabel>("txt_title");
	}
    protected override void ToShow()
    {
		isShowCoverPanel = true;
        base.ToShow();
		// After base.ToShow, isShowing tells whether this call opened or closed the panel.
		if (isShowing)
        {
			Init();
			ShowList(model.rankList);
			txtTitle.text = model.rankTitle;
		}
        else
        {
			RecycleItems();
			myItem = null;
		}
    }

	private void ShowList(List<pb.user_brief> list)
    {
		GameObject item;
		RankItem ri;
		for (int i = 0; i < list.Count; i++)
        {
			// NGUI's BetterList.Pop gives null when the list is empty, and then a new row is
			// cloned from the template and given its RankItem.
			item = itemCache.Pop();
            if (item == null)
            {
                item = GameUITools.AddNewChild(itemContainer, rankItem);
                item.AddComponent<RankItem>();
            }
			item.SetActive(true);
            ri = item.GetComponent<RankItem>();
			// The rank is the list index plus one, so rankList must already be in rank order.
			ri.ShowBaseInfo(list[i], i+1);
			ri.onItemClick = OnItemClick;
			itemList.Add(item);

            if (list[i].user_id == myUserInfo.id)
                myItem = ri.transform;
		}
        Reposition();
		// Returns the scroll to the top after a rebuild.
		scrollView.ResetPosition();
	}

	private void Reposition()
    {
        // Rows go down from y = 0, with 90 per base row and 240 per expanded row; base, detail,
        // base rows land at 0, -90 and -330.
        int itemY = 0;
		GameObject go;
		RankItem item;
		BoxCollider coll;
		for (int i = 0; i < itemList.size; i++)
        {
			go = itemList[i];
            go.transform.localPosition = new Vector3(0, itemY);

			item = go.GetComponent<RankItem>();
			coll = go.GetComponent<BoxCollider>();
            // Each collider is resized to match its row's layout height, so clicks land on the row
            // as drawn.
            if (item.isDetail)
            {
                itemY -= 240;
				coll.center = Vector3.zero;
				coll.size = new Vector3(510, 240);
            }
            else
            {
                itemY -= 90;
				coll.center = new Vector3(0, 90);
				coll.size = new Vector3(510, 90);
            }
		}
    }

	private void OnItemClick(RankItem item)
    {
        if (curItem != null)
        {
            // Collapses the previous selection before the new request; Reposition is only run when
            // the reply arrives.
            curItem.ToBase();
        }
		curItem = item;
		DispatchEvent(new CustomEvent(EVENT_REQUEST_RANK_INFO, item.userId));
    }

	public void ShowRankInfo(pb.sc_16302 sc)
    {
		curItem.ShowDetail(sc);
		// Repositioning after the expand pushes the rows below down by the extra 150.
		Reposition();
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(scrollView.panel.cachedTransform,
			curItem.gameObject.transform);
		// The offset is the shift needed to bring the row's bounds inside the panel's clip area,
		// and MoveRelative applies it.
		Vector3 offset = scrollView.panel.CalculateConstrainOffset(bounds.min, bounds.max);
		scrollView.MoveRelative(offset);
	}
    private void OnCenter(GameObject go)
    {
		if (myItem == null)
        {
			GameUITools.ShowMsg("未上榜");
			return;
		}
		// With collapsed rows, the first three sit at 0, -90 and -180, so the top of the list
		// already shows them. Deeper rows are centred by a UICenterOnChild that is added and
		// removed at once, so it does not keep snapping on later scrolls.
		if (myItem.localPosition.y > -270)
			scrollView.ResetPosition();
		else
        {
            UICenterOnChild center = itemContainer.AddComponent<UICenterOnChild>();
			center.CenterOn(myItem);
			DestroyImmediate(itemContainer.GetComponent<UICenterOnChild>());
		}
    }
	private void RecycleItems()
    {
		GameObject item;
		// Rows are popped from the end, so the cache holds them in reverse order; it does not
		// matter because any cached row can be reused.
		while (itemList.size > 0)
        {
			item = itemList.Pop();
            item.SetActive(false);
            itemCache.Add(item);
        }
	}
	/// <summary>
	/// Start does nothing; base setup runs from Init on first show.
	/// </summary>
	public override void Start ()
	{}

	/// <summary>
	/// The order of ids matches InjectOtherModels: index 0 is the rank-match model and index 1 is
	/// the user model.
	/// </summary>
	public override int[] OtherModelId {
		get {return new int[] {(int)EnumModel.Id.rankMatch, (int)EnumModel.Id.user};}
	}
	public override void InjectOtherModels (List<Interface.Base.IModel> modelsI)
	{
		model = modelsI[0] as RankMatchModel;
		myUserInfo = (modelsI[1] as UserModel).myUserInfo;
	}
	public override void Dispose ()
	{
		// itemContainer is only set once Init has run, so a panel that was never shown skips
		// clearing children.
		if (itemContainer != null)
			GameUITools.ClearChild(itemContainer);
		base.Dispose ();
	}
}
