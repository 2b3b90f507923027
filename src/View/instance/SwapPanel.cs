/*
 * Lists the results of a sweep: one pooled row per battle showing its number, experience, gold and
 * drops. Below the rows come a finish marker with an effect and a block of extra awards. Show sets
 * up its lookups on first use, lays the rows out downward and scrolls the list to its end. Hiding
 * returns the rows to a cache for reuse, and Dispose destroys both the shown and the cached rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwapPanel : PopContainer
{
    private GameObject SwapItem;
    private UIScrollView scrollView;
    private UIWidget itemContainer;
    private GameObject awardExt;
    private GameObject spFinish;
    private UIEffectDisplay finishEffect;

    /// <summary>
    /// Rows move between these two lists: Show takes rows from the cache into the current list, and
    /// RecycleItems moves them back.
    /// </summary>
    private BetterList<GameObject> itemsCur;
    private BetterList<GameObject> itemsCache;

    private SwapInfo swapInfo;

    private bool mInitDone = false;

    public void Show(SwapInfo info)
    {
        if (!mInitDone)
        {
            mInitDone = true;
            itemsCache = new BetterList<GameObject>();
            itemsCur = new BetterList<GameObject>();
            SwapItem = FindChild("SwapItem");
            scrollView = this.FindChild<UIScrollView>("Scroll View");
            itemContainer = GameUITools.FindChild<UIWidget>(scrollView.gameObject, "itemContainer");
            awardExt = GameUITools.FindChild(itemContainer.gameObject, "award_ext");
            spFinish = GameUITools.FindChild(itemContainer.gameObject, "sp_finish");
            finishEffect = NGUITools.AddMissingComponent<UIEffectDisplay>(GameUITools.FindChild(spFinish.gameObject, "effect"));
            finishEffect.targetTexture = finishEffect.GetComponent<UITexture>();
            UIEventListener.Get(FindChild("btn_close")).onClick = OnClose;
        }

        swapInfo = info;

        int posY = 0;
        GameObject tmpGo;
        List<SingleSwapInfo> items = info.items;
        for (int i = 0, imax = items.Count; i < imax; i++)
        {
            // A null from the cache means a new row is cloned from the SwapItem template.
            tmpGo = itemsCache.Pop();
            if (tmpGo == null)
            {
                tmpGo = GameUITools.AddNewChild(itemContainer.gameObject, SwapItem);
            }
            itemsCur.Add(tmpGo);
            tmpGo.SetActive(true);
            tmpGo.transform.localPosition = new Vector3(0f, posY);

            SetItemData(items[i], tmpGo);
            // Rows are 225 units apart. With three results they sit at 0, -225 and -450, and posY
            // ends at -675.
            posY -= 225;
        }
        // Continuing that example, the finish marker sits at -645, the extra awards at -789, and
        // the container height becomes 935.
        spFinish.transform.localPosition = new Vector3(0f, posY + 30);
        finishEffect.PlayEffect(16001, new Vector3(0, 0, 5));
        awardExt.transform.localPosition = new Vector3(0f, posY - 114);
        HeroHelper.ShowGoods(GameUITools.FindChild(awardExt, "goodsBar"), info.awardExt, false);
        itemContainer.height = Mathf.Abs(posY - 260);
        scrollView.ResetPosition();
        MoveToBottom();
    }

    private System.Collections.IEnumerator UpdateScrollView()
    {
        yield return new WaitForEndOfFrame();
        scrollView.ResetPosition();
        MoveToBottom();
    }

    private void SetItemData(SingleSwapInfo info, GameObject go)
    {
        GameUITools.FindChild<UILabel>(go, "txt_title").text = "第" + info.times + "战";
        GameUITools.FindChild<UILabel>(go, "txt_exp").text = "EXP: " + swapInfo.awardExpSingle;
        GameUITools.FindChild<UILabel>(go, "txt_gold").text = "金币: " + swapInfo.awardGoldSingle;
        HeroHelper.ShowGoods(GameUITools.FindChild(go, "goodsBar"), info.goods, false);
    }

    private void MoveToBottom()
    {
        Vector4 clipRange = scrollView.GetComponent<UIPanel>().finalClipRegion;
        Bounds bounds = scrollView.bounds;

        // Scrolls only when the content extends past the top or bottom of the visible clip area,
        // so short lists stay in place. A value of 1 moves the vertical scroll bar to its end.
        if (bounds.min.y < clipRange.y - clipRange.w * 0.5f || bounds.max.y > clipRange.y + clipRange.w * 0.5)
        {
            scrollView.verticalScrollBar.value = 1.0f;
        }
    }

    private void RecycleItems()
    {
        while (itemsCur.size > 0)
        {
            GameObject go = itemsCur.Pop();
            itemsCache.Add(go);
            go.SetActive(false);
        }
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        // On hide the rows go back to the cache and the finish effect is removed, so the next Show
        // starts from an empty list.
        if (!isShowing)
        {
            RecycleItems();
            finishEffect.DestroyEffect();
        }
    }

    public override void Dispose()
    {
        // itemContainer is set only in the first-time setup in Show, together with both lists, so
        // the lists exist whenever it is non-null.
        if (itemContainer != null)
        {
            while (itemsCur.size > 0)
            {
                GameUITools.Destroy(itemsCur.Pop());
            }
            while (itemsCache.size > 0)
            {
                GameUITools.Destroy(itemsCache.Pop());
            }
        }
        base.Dispose();
    }
}
