using System.Collections.Generic;
using pb;
using UnityEngine;

public class AwardPanel : PopContainer
{
    public delegate void AwardDelegate();

    private static AwardPanel inst;
    private UILabel txtTitle;
    private UILabel txtItems;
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
        txtItems = Find<UILabel>("txtItems");
        UIEventListener.Get(Find("btnConfirm")).onClick = OnClose;
    }

    private void Open(string title, List<item_get> items, AwardDelegate callBack)
    {
        this.callBack = callBack;
        Show(true);
        txtTitle.text = title;
        string str = string.Empty;
        foreach (item_get item in items)
        {
            str += item.template_id + " x" + item.amount + "\n";
        }
        txtItems.text = str;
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
