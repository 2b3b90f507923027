/*
 * Popup that wires its close button, shows a goods list with every amount displayed, and opens
 * with the downward show tween.
 */
using UnityEngine;

public class EnchantBackPanel : PopContainer
{
    public void Open(BetterList<SimpleGoodsInfo> list)
    {
        UIEventListener.Get(FindChild("btn_close")).onClick = OnClose;
        HeroHelper.ShowGoods(FindChild("goods"), list, true);
        Show(true);
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;
        base.ToShow();
    }
}
