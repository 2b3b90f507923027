/*
 * Builds an in-game debug tool. PacketListPanel shows the packets recorded by PacketSenderManager
 * ten per page, one row per packet with its type name, its time and a view link. Header links
 * start the demo battle, switch the guide or story on or off, clear the record, refresh and close.
 * PacketSenderView owns the list panel and lazily creates the info and property panels, each with
 * a back-reference to the view. A row's view link passes that packet's stored data to the info
 * panel, and SendTestPacket hands a packet and its code to the injected FuncModel as an event.
 */
using pb;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Interface.Base;

public class PacketListPanel:PopContainer
{
    /// <summary>
    /// Rows per page; also the divisor for the page count and the slice bounds that UpdateData asks
    /// for.
    /// </summary>
    private const int PAGE_SIZE = 10;
    private GameObject _formGo;
    /// <summary>
    /// goList and dataList are rebuilt together in UpdateData and stay index-aligned: the view link
    /// at position i in goList belongs to the packet data at position i in dataList.
    /// </summary>
    private List<GameObject> goList;
    private List<List<object>> dataList;
    /// <summary>
    /// One-based page number, set from the clicked page label's name.
    /// </summary>
    private int currPage = 1;

    public PacketListPanel()
    {

    }
    public PacketSenderView view;
    
    public override void Start()
    {
        base.Start();
        //背景
        var bgTex = GameUITools.CreatRect(1136, 640, new Color32(30, 30, 30, 200));
        this.AddChild(bgTex.gameObject);
        // UIDragObject moves this panel's own transform, which is why ToShow puts it back at the
        // origin.
        var dragSc = this.gameObject.AddComponent<UIDragObject>();
        dragSc.target = this.transform;
        var drag = this.gameObject.AddComponent<BoxCollider>();
        drag.size = new Vector2(bgTex.width, bgTex.height);
        //一个按钮  第一次战斗

        var firstbtnLab = CreateLabel("[u]首次战斗[/u]", 30, UnityEngine.Color.red);
        firstbtnLab.transform.localPosition = new Vector3(-250, 296, 0);
        firstbtnLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(firstbtnLab.width, firstbtnLab.height, 0);
        UIEventListener.Get(firstbtnLab.gameObject).onClick = OnDemoBattle;

        var btnLab = CreateLabel("[u]关闭指引[/u]", 30, UnityEngine.Color.red);
        btnLab.transform.localPosition = new Vector3(-100, 296, 0);
        btnLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(btnLab.width, btnLab.height, 0);
        UIEventListener.Get(btnLab.gameObject).onClick = OnCloseGuide;

        var storyLab = CreateLabel("[u]打开剧情[/u]", 30, UnityEngine.Color.red);
        storyLab.transform.localPosition = new Vector3(60, 296, 0);
        storyLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(storyLab.width, storyLab.height, 0);
        // Toggles storyModel.isOpen in place and reports the new state; storyModel comes from
        // InjectOtherModels, so that must run before this link is clicked.
        UIEventListener.Get(storyLab.gameObject).onClick = (go) =>
        {
            storyModel.isOpen = !storyModel.isOpen;
            GameUITools.ShowMsg("剧情:[ff0000]" + (storyModel.isOpen ? "打开" : "关闭") + "[-]");
        };



        var btnLab1 = CreateLabel("[u]打开指引[/u]", 30, UnityEngine.Color.red);
        btnLab1.transform.localPosition = new Vector3(200, 296, 0);
        btnLab1.gameObject.AddComponent<BoxCollider>().size = new Vector3(btnLab1.width, btnLab1.height, 0);
        UIEventListener.Get(btnLab1.gameObject).onClick = OnOpenGuide;

        var delLab = CreateLabel("[u]Clear[/u]", 30, UnityEngine.Color.red);
        delLab.transform.localPosition = new Vector3(300, 296, 0);
        delLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(delLab.width, delLab.height, 0);
        UIEventListener.Get(delLab.gameObject).onClick = OnClear;

        var refleshLab = CreateLabel("[u]刷新[/u]", 30, UnityEngine.Color.red);
        refleshLab.transform.localPosition = new Vector3(400, 296, 0);
        refleshLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(refleshLab.width, refleshLab.height, 0);
        UIEventListener.Get(refleshLab.gameObject).onClick = OnUpdate;

        var CloseLab = CreateLabel("[u]关闭[/u]", 30, UnityEngine.Color.red);
        CloseLab.transform.localPosition = new Vector3(500, 296, 0);
        CloseLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(CloseLab.width, CloseLab.height, 0);
        UIEventListener.Get(CloseLab.gameObject).onClick = OnClose;
        UpdateData();
    }
    public override int[] OtherModelId
    {
        get
        {
            return new int[]{
                (int)EnumModel.Id.guide, (int)EnumModel.Id.story, (int)EnumModel.Id.demo
            };
        }

    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {

        // These indexes assume modelsI arrives in the same order as OtherModelId: guide, story,
        // then demo.
        this.guideModel = (GuideModel)modelsI[0];
        this.storyModel = (StoryModel)modelsI[1];
        this.demoModel = (DemoModel)modelsI[2];
    }
    private void OnOpenGuide(GameObject go)
    {
        GameUITools.ShowMsg("新手指引已开");
        guideModel.UpdateCanBeGuide();
        Show(false);
    }
    private void OnDemoBattle(GameObject go)
    {
        GameUITools.ShowMsg("开始第一次战斗");
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_TEST_CLEAR_GUIDE));
        demoModel.GotoDemoScene();
        Show(false);
    }
    private void OnCloseGuide(GameObject go)
    {
        GameUITools.ShowMsg("新手指引已关");
        // canBeGuided is static on GuideModel, so this turns guidance off for every user of that
        // flag, not only the injected instance.
        GuideModel.canBeGuided = false;
        Show(false);
    }

    private void OnUpdate(GameObject go)
    {
        UpdateData();
    }

    GuideModel guideModel;
    StoryModel storyModel;
    DemoModel demoModel;
    private void OnClear(GameObject go)
    {
        // Empties the manager's shared list, then redraws. With an empty list the page count is
        // zero, so neither rows nor page links are drawn.
        PacketSenderManager.inst.ClearList();
        UpdateData();
    }
    /// <summary>
    /// Every label is created as a child of this panel with free resizing, so its width and height
    /// follow the text and can size the click colliders set right after.
    /// </summary>
    private UILabel CreateLabel(string showStr, int fontSize, Color color)
    {
        var nameLab = GameUITools.CreatLab();
        this.AddChild(nameLab.gameObject);
        nameLab.text = showStr;
        nameLab.fontSize = fontSize;
        nameLab.color = color;
        nameLab.overflowMethod = UILabel.Overflow.ResizeFreely;
        this.AddChild(nameLab.gameObject);
        return nameLab;
    }
    /// <summary>
    /// Lazily creates the container that holds all rows and page links. UpdateData destroys its
    /// children to redraw, so anything placed here is rebuilt each time.
    /// </summary>
    private GameObject formGo
    {
        get
        {
            if (_formGo == null)
            {
                _formGo = new GameObject();
                _formGo.transform.parent = gameObject.transform;
            }
            return _formGo;
        }
    }

    /// <summary>
    /// Redraws the current page: it clears formGo, rebuilds the page links, then adds one row per
    /// packet in the slice for currPage; for page 2 the slice is asked for from 10 to 20. Each
    /// entry is a list whose item 0 is the packet object, whose type name is shown, and whose item
    /// 2 is a DateTime shown as a time string.
    /// </summary>
    private void UpdateData()
    {
        RemoveAllChild(formGo);
        int xStart = -445;
        int yStart = 245;
        int index = 0;
        var pbList = PacketSenderManager.inst.GetPbListByIndex((currPage - 1) * PAGE_SIZE, currPage * PAGE_SIZE);
        this.dataList = new List<List<object>>();
        this.goList = new List<GameObject>();
        CreatePageList();
        foreach (List<object> data in pbList)
        {
            dataList.Add(data);
            var rowGo = new GameObject();
            rowGo.name = "row_" + (index + 1);
            rowGo.transform.parent = formGo.transform;
            var pbType = data[0].GetType();
            var nameLab = CreateLabel(pbType.Name, 30, Color.white);
            nameLab.gameObject.name = "typeName";
            // Rows step down 60 units from y 245, so the fourth row (index 3) sits at y 65.
            // Columns sit at x -445, -245, -45 and 55.
            nameLab.transform.localPosition = new Vector3(xStart, yStart - index * 60, 0);
            nameLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(nameLab.width, nameLab.height, 0);
            nameLab.gameObject.transform.parent = rowGo.transform;

            var str = PacketSenderManager.inst.GetTimeStr((DateTime)data[2]);
            var timeLab = CreateLabel(str, 30, Color.white);
            timeLab.gameObject.name = "timeLabel";
            timeLab.transform.localPosition = new Vector3(xStart + 200, yStart - index * 60, 0);
            timeLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(nameLab.width, nameLab.height, 0);
            timeLab.gameObject.transform.parent = rowGo.transform;

            var editLab = CreateLabel("[u]查看[/u]", 30, Color.white);
            editLab.gameObject.name = "edit";
            AddChild(editLab.gameObject);
            editLab.transform.localPosition = new Vector3(xStart + 400, yStart - index * 60, 0);
            editLab.gameObject.AddComponent<BoxCollider>().size = new Vector3(editLab.width, editLab.height, 0);
            // Only the view links go into goList, in the same order the data entries go into
            // dataList, which OnDetail relies on.
            goList.Add(editLab.gameObject);
            UIEventListener.Get(editLab.gameObject).onClick = OnDetail;
            editLab.gameObject.transform.parent = rowGo.transform;
            PropertyInfo[] ps = pbType.GetProperties();
            // A packet type with no public properties gets an extra red label saying so, in the
            // fourth column.
            if (ps.Length == 0)
            {
                var nameLab1 = CreateLabel("无参数", 30, Color.red);
                nameLab1.gameObject.name = "noParam";
                AddChild(nameLab1.gameObject);
                nameLab1.transform.localPosition = new Vector3(xStart + 500, yStart - index * 60, 0);
                nameLab1.gameObject.transform.parent = rowGo.transform;
            }
            index++;
        }
    }

    private void CreatePageList()
    {
        var pageGo = new GameObject();
        pageGo.name = "page";
        pageGo.transform.parent = formGo.transform;
        // Counts pages over the manager's whole list, rounding up: 23 packets give 3 pages, and an
        // empty list gives none.
        var pageCount = Mathf.CeilToInt(PacketSenderManager.inst.pbList.Count / (float)PAGE_SIZE);
        if (pageCount > 0)
        {
            for (var i = 1; i <= pageCount; i++)
            {
                // The current page shows as plain [n] and the others are underlined. Each label is
                // named by its number so OnPage can parse it back.
                var score = i == currPage ? "[" + i + "]" : "[u][" + i + "][/u]";
                var editLab1 = CreateLabel(score, 28, Color.white);
                editLab1.gameObject.name = i.ToString();
                // Page links start at x -510 for page 1 and step 40 units right per page.
                editLab1.transform.localPosition = new Vector3(-550 + i * 40, 296, 0);
                editLab1.gameObject.AddComponent<BoxCollider>().size = new Vector3(37, 37, 0);
                UIEventListener.Get(editLab1.gameObject).onClick = OnPage;
                AddChild(editLab1.gameObject);
                editLab1.gameObject.transform.parent = pageGo.transform;
            }
        }
    }
    private void OnPage(GameObject go)
    {
        // Parsing the label name works because CreatePageList names each page link with its own
        // page number.
        currPage = int.Parse(go.name);
        UpdateData();
    }


    private void OnDetail(GameObject go)
    {
        // The clicked link's position in goList picks the packet entry at the same position in
        // dataList.
        var index = goList.IndexOf(go);
        List<object> pb = dataList[index];
        view.ShowInfoPanel(pb);
    }


    private void RemoveAllChild(GameObject parent)
    {
        var num = parent.transform.childCount;
        if (num > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old children still sit
            // under formGo while UpdateData adds the new ones.
            for (var i = num - 1; i >= 0; i--)
            {
                var tran = parent.transform.GetChild(i);
                GameObject.Destroy(tran.gameObject);
            }
        }
    }

    private bool IsBaseType(Type type)
    {
        return type == typeof(string) || type == typeof(int) || type == typeof(float);
    }
    protected override void ToShow()
    {
        // Data is refreshed before the base show, and the position reset afterwards undoes any
        // earlier drag.
        UpdateData();
        base.ToShow();
        transform.localPosition = Vector3.zero;
    }
}


public class PacketSenderView : PopContainer
{
    private FuncModel model;

    private PacketListPanel packetListPanel;
    private PacketInfoPanel packetInfoPanel;
    private PacketDefineProperty packetDefineProperty;

    public PacketSenderView() : base()
    {

    }

    public override void Start()
    {
        base.Start();
    }

    protected override void ToShow()
    {
        base.ToShow();
        ShowListPanel();
    }


    
    public void ShowListPanel()
    {
        // packetListPanel == false uses Unity's object-to-bool check, so a missing or destroyed
        // panel is rebuilt: a new UIPanel object named after the panel type receives the
        // component.
        if (packetListPanel == false)
        {
            var go = GameUITools.Creat<UIPanel>();
            go.name = (typeof(PacketListPanel)).Name;
            OpenPacketListPanelResult(go.gameObject);
        }
        else
        {
            OpenPacketListPanelResult();
        }
    }

    private void OpenPacketListPanelResult(GameObject obj = null)
    {
        if (packetListPanel == false)
        {
               
            packetListPanel = obj.AddComponent<PacketListPanel>();
                
	        packetListPanel.parent = (GameUITools.nobattle).gameObject;
	        // The view reference lets the list panel open the info panel through ShowInfoPanel.
	        packetListPanel.view = this;
                
        }
        packetListPanel.Show();
    }

    public void ShowInfoPanel(List<object> pb)
    {
        if (packetInfoPanel == false)
        {
          var go = GameUITools.Creat<UIPanel>();
	        go.name = (typeof(PacketInfoPanel)).Name;
            OpenPacketInfoPanelResult(go.gameObject, pb);
	      
        }
        else
        {
            OpenPacketInfoPanelResult(null, pb);
        }
    }

    private void OpenPacketInfoPanelResult(GameObject obj = null, List<object> pb = null)
    {
        if (packetInfoPanel == false)
        {
			
            packetInfoPanel = obj.AddComponent<PacketInfoPanel>();

	        packetInfoPanel.parent = (GameUITools.nobattle).gameObject;
	        packetInfoPanel.view = this;
        }
        packetInfoPanel.DoShow(pb);
    }

    public void ShowPacketDefineProperty(PropertyInfo property, object instance)
    {
        if (packetDefineProperty == false)
        {
            var go = GameUITools.Creat<UIPanel>();
            go.name = (typeof(PacketDefineProperty)).Name;
            OpenPacketDefinePropertyResult(go.gameObject, property, instance);
        }
        else
        {
            OpenPacketDefinePropertyResult(null, property, instance);
        }
    }

    private void OpenPacketDefinePropertyResult(GameObject obj = null, PropertyInfo property = null, object instance = null)
    {
        if (packetDefineProperty == false)
        {
            packetDefineProperty = obj.AddComponent<PacketDefineProperty>();
            packetDefineProperty.parent = (GameUITools.nobattle).gameObject;
            packetDefineProperty.view = this;
        }
        packetDefineProperty.DoShow(property, instance);
    }
    
    /// <summary>
    /// Hides the info and list panels if they exist; the property panel is left as it is.
    /// </summary>
    public void CloseAll()
    {
        if (packetInfoPanel)
        {
            packetInfoPanel.Show(false);
        }
        if (packetListPanel)
        {
            packetListPanel.Show(false);
        }
    }
    /// <summary>
    /// Packs the packet as item 0 and its code as item 1 of a list, then dispatches the list as
    /// SEND_TEST_PACKET on the FuncModel, which must be injected first.
    /// </summary>
    public void SendTestPacket(object pbData, short pbCode)
    {
        List<object> list = new List<object>();
        list.Add(pbData);
        list.Add(pbCode);
        CustomEvent ce = new CustomEvent("SEND_TEST_PACKET", list);
        model.DispatchEvent(ce);
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        // Index 0 is the func model, the only id listed in OtherModelId.
        this.model = (FuncModel) modelsI[0];
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[]
            {
                (int)EnumModel.Id.func
            };
        }

    }
}
