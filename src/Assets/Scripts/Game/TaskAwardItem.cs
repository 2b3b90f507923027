/*
 * Shows one reward item with its name, an "X"-prefixed count and an icon, and displays the goods
 * tip while the item is pressed.
 */
using UnityEngine;

public class TaskAwardItem : UIContainer
{
    public int goodsId;
    public int goodsNum;
    private BagGoodsIcon2 goodsIcon;
    private UILabel nameLab;
    private UILabel numLab;

    private void Awake()
    {
        goodsIcon = Find<BagGoodsIcon2>("goodsIcon");
        nameLab = Find<UILabel>("goodsName");
        numLab = Find<UILabel>("goodsNum");
        // The collider lets NGUI deliver OnPress to this object.
        NGUITools.AddWidgetCollider(gameObject);
    }

    void OnPress(bool state)
    {
        // state is true on press and false on release, so the tip shows only while held.
        GoodsInfoTips.ShowTips(state, goodsId);
    }

    /// <summary>
    /// goodsId and goodsNum must be set first; for example, goodsNum 3 shows "X3".
    /// </summary>
    public void UpdateShow()
    {
        ItemTemplate itemTemp = BagModel.GetItemTemplate(goodsId);
        nameLab.text = itemTemp.name;
        numLab.text = "X" + goodsNum;
        goodsIcon.templateId = goodsId;
    }
}
