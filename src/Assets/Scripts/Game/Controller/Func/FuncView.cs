/*
 * Debug menu that lists shortcuts into other game systems as clickable labels and calls a named
 * method on the matching model by reflection. The OtherModelId getter builds the menu table once
 * and returns the model ids in row order; the injected model list is then indexed by row. Start
 * draws a draggable dark background, a close label and one label per row. The table must therefore
 * already be built when Start runs, or no item labels appear.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Interface;
using Interface.Base;

public class FuncView : PopContainer
{
    private List<Interface.Base.IModel> models;
    private int[] modelIds;
    /// <summary>
    /// One row per menu item: [0] label text, [1] model id, [2] method name, [3] optional object[]
    /// of arguments.
    /// </summary>
    private List<List<object>> allModelList = new List<List<object>>();
    /// <summary>
    /// Kept in the same order as allModelList, so a label's index selects its row and its model.
    /// </summary>
    private List<UILabel> labList = new List<UILabel>();
    public override void Start()
    {
        base.Start();
        // Background of 1136×640. The collider of the same size lets the panel receive the drag
        // events that UIDragObject uses to move it.
        UITexture rect = GameUITools.CreatRect(1136, 640, new Color32(30, 30, 30, 200), 1f);
        this.AddChild(rect.gameObject);
        UIDragObject drag = gameObject.AddComponent<UIDragObject>();
        drag.target = transform;
        gameObject.AddComponent<BoxCollider>().size = new Vector2(rect.width, rect.height);

        //关闭按钮
        UILabel closeLab = GameUITools.CreatLab();
        closeLab.text = "[u]CLOSE[/u]";
        closeLab.fontSize = 30;
        closeLab.color = Color.red;
        this.AddChild(closeLab.gameObject);
        closeLab.transform.localPosition = new Vector3(500,296, 0);
        closeLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(closeLab.width, closeLab.height, 0);
        UIEventListener.Get(closeLab.gameObject).onClick = OnClose;
        
        // Labels form a grid of six per row, spaced 175 apart horizontally and 60 vertically. For
        // example, item 7 sits in column 1, row 1, at (-270, 185).
        int startX = -445;
        int startY = 245;
        int count = 0;
        foreach (var list in allModelList)
        {
            UILabel itemLab = GameUITools.CreatLab();
            itemLab.overflowMethod = UILabel.Overflow.ResizeFreely;
            itemLab.color = Color.white;
            itemLab.fontSize = 30;
            itemLab.text = "[u]" + list[0] + "[/u]";
            this.AddChild(itemLab.gameObject);
            itemLab.transform.localPosition = new Vector3(startX + (count % 6) * 175,startY - (count / 6) * 60,0);
            itemLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(itemLab.width, itemLab.height, 0);
            UIEventListener.Get(itemLab.gameObject).onClick = OnClickLab;
            labList.Add(itemLab);
            count++;
        }
    }

    private void OnClickLab(GameObject go)
    {
        // models[index] is the model for this row only if the injected list follows modelIds
        // order.
        var index = labList.IndexOf(go.GetComponent<UILabel>());
        var model = models[index];
        // GetMethod finds a public method by name on the model's runtime type and returns null if
        // there is none, in which case Invoke throws. Rows of 3 are called with no arguments and
        // rows of 4 with element 3 as the argument array; for example, 体力系统 calls
        // OpenInfoPanel(Vector3.zero).
        MethodInfo mInfo = model.GetType().GetMethod((string)allModelList[index][2]);
        if (allModelList[index].Count == 3)
        {
            mInfo.Invoke(model,null);
        }
        if (allModelList[index].Count == 4)
        {
            mInfo.Invoke(model, (object[])allModelList[index][3]);
        }
        
    }

    protected override void ToShow()
    {
        base.ToShow();

        // Resets the position each time the menu opens, undoing any earlier drag.
        transform.localPosition = Vector3.zero;
    }


    public override int[] OtherModelId
    {
        get 
        {
            // Cached after the first call, so repeated reads do not append the rows again.
            if (modelIds != null)
            {
                return modelIds;
            }

            var item = new List<object>{"英雄图鉴",(int)EnumModel.Id.heroGather,"OpenMainPanel"};
            allModelList.Add(item);
            item = new List<object> { "战队系统", (int)EnumModel.Id.battleArmy, "OpenView" };
            allModelList.Add(item);
            item = new List<object> { "体力系统", (int)EnumModel.Id.energy, "OpenInfoPanel",new object[]{Vector3.zero} };
            allModelList.Add(item);
            item = new List<object> { "体力购买", (int)EnumModel.Id.energy, "OpenBuyPanel" };
            allModelList.Add(item);
            item = new List<object> { "主线任务", (int)EnumModel.Id.task, "OpenMainPanel_1" };
            allModelList.Add(item);
            item = new List<object> { "日常任务", (int)EnumModel.Id.task, "OpenMainPanel_2" };
            allModelList.Add(item);
            item = new List<object> { "战斗包", (int)EnumModel.Id.instance, "SendMsg" };
            allModelList.Add(item);
            item = new List<object> { "血帆海盗战", (int)EnumModel.Id.pirateBattle, "OpenMainPanel",new object[]{true} };
            allModelList.Add(item);
            item = new List<object> { "神龙守卫", (int)EnumModel.Id.guard, "QueryAndOpenMainPanel" };
            allModelList.Add(item);
            item = new List<object> { "摇一摇", (int)EnumModel.Id.shake, "OpenMainPanel",new object[]{true} };
            allModelList.Add(item);
            item = new List<object> { "宝箱", (int)EnumModel.Id.chest, "OpenView" };
            allModelList.Add(item);
            item = new List<object> { LanguageManager.inst.GetStr("INSTACE"), (int)EnumModel.Id.instance, "OpenView" };
            allModelList.Add(item);
            item = new List<object> { "守护永恒之井", (int)EnumModel.Id.the_well_of_etemity, "DispatchEvent",new object[]{new CustomEvent("eventOpenView")} };
            allModelList.Add(item);
            item = new List<object> { "商城", (int)EnumModel.Id.shop, "OpenView" };
            allModelList.Add(item);
            item = new List<object> { "发现地精商人", (int)EnumModel.Id.shop, "OpenFindPanel",new object[]{true} };
            allModelList.Add(item);
            item = new List<object> { "打开指引", (int)EnumModel.Id.guide, "UpdateCanBeGuide" };
            allModelList.Add(item);
            item = new List<object> { "炼金实验室", (int)EnumModel.Id.alchemy, "OpenView" };
            allModelList.Add(item);
            item = new List<object> { "排行榜", (int)EnumModel.Id.charts, "OpenMainPanel" };
            allModelList.Add(item);
            item = new List<object> { "序列号兑换", (int)EnumModel.Id.giftExchange, "OpenMainPanel" };
            allModelList.Add(item);
            item = new List<object> { "发包工具", (int)EnumModel.Id.func, "OpenPacketView" };
            allModelList.Add(item);
            var modelList = new List<int>();
            foreach (var list in allModelList)
            {
                modelList.Add((int)list[1]);
            }
            // Some ids occur in more than one row (energy, task, instance and shop appear twice
            // each), so the id array has one entry per row, not one per model.
            modelIds = modelList.ToArray();
            return modelIds;
        }
    }

    /// <summary>
    /// Keeps the list as given; OnClickLab indexes it by row.
    /// </summary>
    public override void InjectOtherModels(List<IModel> modelsI)
    {
        models = modelsI;
	
    }
}
