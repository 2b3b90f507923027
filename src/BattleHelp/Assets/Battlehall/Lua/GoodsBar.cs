/*
 * Fills a row of goods slots from a list, showing each goods_N child with its item's icon and
 * quality frame and hiding the slots that have no item.
 */
using UnityEngine;

public class GoodsBar : MonoBehaviour {

	public GoodsBar()
    {
    }
    public void Show(BetterList<SimpleGoodsInfo> infos)
    {
        Transform t = gameObject.transform;
        // The loop runs over the child count, not the list size, so with 5 children and 3 infos,
        // goods_3 and goods_4 are hidden.
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject gb = GameUITools.FindChild(gameObject, "goods_" + i);
            if (i < infos.size)
            {
                UISprite icon = gb.GetComponent<UISprite>();
                IconUtils.LoadIcon(icon, infos[i].icon);
                UISprite quality = GameUITools.FindChild<UISprite>(gb, "sp_quality");
                quality.spriteName = ResNameUtil.GetItemQualityIcon(infos[i].quality);
                gb.SetActive(true);
            }
            else
                gb.SetActive(false);
        }
    }
}
