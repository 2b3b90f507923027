/*
 * Shows a row of item icons in a grid and reuses the icon objects between calls. ShowAwards first
 * grows or trims the cached icon list to the item count, then assigns ids and optional counts in
 * order and flags the grid to re-layout. Dispose removes the grid's children before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AwardListView : PopContainer {
	
	UIGrid awardGrid;
	GameObject goodsIconPref;
	List<GoodsIcon> awardList = new List<GoodsIcon>();

	void Awake()
	{
		awardGrid = GetComponentInChildren<UIGrid>();
		// The template child is hidden so it serves only as the source for cloned icons.
		goodsIconPref = Find("goodsIcon");
		goodsIconPref.SetActive(false);
	}

	protected void ShowAwards( int[] items , int[] itemNums = null) 
	{
		if( items == null) 
		{
			DebugUtil.LogError("[False]Alchemy ShowAwards Data Error item ids:" + items + "   nums:" + itemNums ) ;
			return ;
		}
		
		// Extra icons are destroyed from the end and dropped from the cache, so the list length
		// matches items.Length.
		if( awardList.Count > items.Length )
		{
			for(int i = awardList.Count - 1; i >= items.Length ; i --)
			{
				GameObject.Destroy(awardList[i].gameObject ) ;
			}
			awardList.RemoveRange(items.Length, awardList.Count - items.Length);
		}
		else if( awardList.Count < items.Length)
		{
			for(int i = awardList.Count  ; i < items.Length ; i ++)
			{
				var childObject = GameUITools.AddNewChild<GoodsIcon>(awardGrid.gameObject , goodsIconPref);
				awardList.Add(childObject) ;
			}
		}

		var iconEnumerator = awardList.GetEnumerator() ;
		iconEnumerator.MoveNext() ;
		
		int nums = 0;
		foreach( int item  in items)
		{
			GoodsIcon icon = iconEnumerator.Current ;
			if(icon == null)
			{
				DebugUtil.LogError(string.Format("AlchemyChoose add icon NULL!!   itemsCount: {0} , listCacheCount: {1}", items.Length,  awardList.Count));
				return ;
			}
				
			icon.templateId = item;
			// Counts pair with ids by index; when itemNums is null or shorter, the remaining icons
			// keep their previous Num.
			if (itemNums != null && nums < itemNums.Length )
				icon.Num = itemNums[nums ++];
			iconEnumerator.MoveNext();
		}
		
		awardGrid.repositionNow = true;
	}

	public override void Dispose()
	{
		if( awardGrid != null )
		{ 
			GameUITools.ClearChild( awardGrid.gameObject ) ;
		}
		base.Dispose() ;
	}

}
