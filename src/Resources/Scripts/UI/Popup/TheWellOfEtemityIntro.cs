/*
 * Popup that shows a well type's name, opening text, tips and a grid of item icons. Icons are
 * cloned from a hidden template in the grid and kept between calls to SetInfo. ShowAwards grows or
 * shrinks that cache to the item count and then assigns template ids in order. Clicking the dimmed
 * cover closes the popup, and Dispose destroys the cached icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Base;

using UnityEngine;
using Battle;

public class TheWellOfEtemityIntro : PopContainer
{
    private UIGrid awardGrid;
    private GameObject goodsIconPref;

    private UILabel lName;
    private UILabel lOpenInfo;
    private UILabel lTips;

    private bool isInitUI;
    private List<GoodsIcon> awardList = new List<GoodsIcon>();

    void Awake()
    {
        InitUIs();
    }

    public void InitUIs()
    {
        // Safe to call more than once, because the lookups run only the first time.
        if (isInitUI) return;
        lName = Find<UILabel>("txt_name");
        lOpenInfo = Find<UILabel>("txt_open_info");
        lTips = Find<UILabel>("txt_tips");
        awardGrid = Find<UIGrid>("Grid");
        // The template icon stays in the grid but hidden. New icons are copies of it.
        goodsIconPref = awardGrid.transform.FindChild("goodsIcon").gameObject;
        goodsIconPref.SetActive(false);
        isInitUI = true;
    }

    protected override void ToShow()
    {
        coverPanel.alpha = 0.1f;
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        base.OnCoverPanel(go);
        // A click on the cover closes the popup after the base handling.
        OnClose(null);
    }

    public void SetInfo(string introName, string open_info, string tips, int[] items)
    {
        lName.text = introName;
        lOpenInfo.text = open_info;
        lTips.text = tips;

        ShowAwards(items);
    }

    public override void Dispose()
    {
        ClearAwards();
        base.Dispose();
    }

    void ClearAwards()
    {
        if (awardList.Count > 0)
        {
            for (int i = awardList.Count - 1; i >= 0; i--)
            {
                Destroy(awardList[i].gameObject);
            }
            awardList.Clear();
        }
    }

    void ShowAwards(int[] items)
    {
        // A null array counts as zero items, so every cached icon is destroyed.
        int itemsCount = items != null ? items.Length : 0;

        //先判断缓存的奖励数量是否大于当前所需要的数量
        if (awardList.Count > itemsCount)
        {
            // Example: 5 cached icons and 3 items destroys indices 4 and 3, then removes two
            // entries starting at index 3.
            for (int i = awardList.Count - 1; i >= itemsCount; i--)
            {
                Destroy(awardList[i].gameObject);
            }

            awardList.RemoveRange(itemsCount, awardList.Count - itemsCount);
        }
        else if (awardList.Count < itemsCount)//如果缓存的奖励数量小于所需数量   再添加
        {
            for (int i = awardList.Count; i < itemsCount; i++)
            {
                GoodsIcon item = GameUITools.AddNewChild<GoodsIcon>(awardGrid.gameObject, goodsIconPref);
                awardList.Add(item);
            }
        }

        //现在缓存中的奖励数量已经确定，则只需赋值
        if (items != null)
        {
            var ie = awardList.GetEnumerator();
            ie.MoveNext();
            foreach (int item in items)
            {
                GoodsIcon entity = ie.Current;
                
                // This is reached only if the cache holds fewer icons than items. After logging,
                // the remaining items are left unassigned.
                if(entity == null)
                {
                    DebugUtil.LogError(string.Format("AlchemyChoose add icon NULL!!   itemsCount: {0} , listCacheCount: {1}", items.Length, awardList.Count));
                    return;
                }
                entity.templateId = item;
                ie.MoveNext();
            }
        }

        // The grid re-lays out the icons on its next update.
        awardGrid.repositionNow = true;
    }
}
