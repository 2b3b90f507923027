/*
 * Main screen listing three well types, each a TheWellOfEtemityItem named from TYPE_NAME by
 * position. Each type's level 1 template supplies its name and open days. A closed type gets a
 * black, frozen model and a refusal message on click, while an open type dispatches open_enter
 * with its index. Labels are refreshed from the model's isOpenList and nextTime on every server
 * time update, and models are rebuilt on show and on the model's on_sync event. The panel also
 * registers itself with the guide manager and asks the guide model to check its state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interface.Base;
using Battle;

using UnityEngine;

public class TheWellOfEtemityMainPanel : PopContainer, IGuideView
{
    TheWellOfEtemityModel model;

    UIButton btnClose;
    UILabel lDetail;

    List<TheWellOfEtemityItem> itemList;

    SystemModel systemModel;
    GuideModel guideModel;

    void Awake()
    {
        btnClose = Find<UIButton>("btnClose");
        lDetail = Find<UILabel>("l_detail");
        // Items are found in order, so each item's list position is the 0-based type index used
        // below.
        itemList = Find<TheWellOfEtemityItem>("item", 1, 3);

        UIEventListener.Get(btnClose.gameObject).onClick = (go) =>
        {
            // Closing is requested through a model event rather than by closing this panel
            // directly.
            model.DispatchEvent(new CustomEvent("close_view"));
        };

        int index = 0;
        foreach (var item in itemList)
        {
            item.Name = TheWellOfEtemityConst.TYPE_NAME[index];
            index++;
        }

        RegisterGuidePanel();
    }

    void OnClickModel(GameObject go)
    {
        // The item's list position is sent with the event as the type index.
        int index = itemList.IndexOf(go.GetComponent<TheWellOfEtemityItem>());
        // 打开进入界面
        model.DispatchEvent(new CustomEvent("open_enter", index));
    }

    void OnClickUnableModel(GameObject go)
    {
        GameUITools.ShowMsg("今天进不去");
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();

        // isShowing after base.ToShow decides whether models are built or destroyed.
        ShowModels(isShowing);
    }

    public void SetItemColor(TheWellOfEtemityItem item, bool isBlack)
    {
        var us = item.GetComponentsInChildren<UISprite>();
        foreach (var u in us)
        {
            // The intro button keeps its normal colour on closed types.
            if (u.name == "btn_intro") continue;
            u.color = isBlack ? Color.black : Color.white;
        }
    }

    void ShowModels(bool isShow)
    {
        // Does nothing until InjectOtherModels has supplied the system model.
        if (systemModel == null) return;
        int index = 0;
        foreach (var item in itemList)
        {
            if (isShow)
            {
                int gameWeekday = TimeUtils.GetGameWeekDay(systemModel.serverTime);

                // Level 1 of each type ("1_1", "2_1", "3_1") supplies the type's name and open
                // days.
                TheWellTemplate temp = model.TemplateMap[(index + 1) + "_" + 1] as TheWellTemplate;
                string[] openDays = TemplateUtil.ParseFieldToArray(temp.open_time);
                bool isOpen = model.isOpenList[index];
                // The previous model is destroyed before showing again, since this runs on every
                // show and every on_sync.
                item.DestoryModel();
                item.ShowModel(TheWellOfEtemityConst.SHOW_MODEL[index], TheWellOfEtemityConst.SHOW_POS[index], new Vector3(0, 135, 0), !isOpen);
                SetItemColor(item, !isOpen);
                if (isOpen)
                {
                    UIEventListener.Get(item.gameObject).onClick = OnClickModel;
                }
                else
                {
                    UIEventListener.Get(item.gameObject).onClick = OnClickUnableModel;
                }
                // The second argument is true while nextTime is still ahead of the server time.
                item.SetState(isOpen, model.nextTime[index] - systemModel.serverTime > 0);
                string openInfo = GetOpenString(openDays);
                int[] awards = GetTypeAwards((index + 1));
                item.SetIntroInfo(temp.name, openInfo, TheWellOfEtemityConst.TipsTxt[index], awards);

                // Runs once per item, because it sits inside the loop.
                CheckGuideState();

            }
            else
            {
                item.DestoryModel();
            }

            index++;
        }
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.the_well_of_etemity;
        }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as TheWellOfEtemityModel;
        model.AddEventListener("on_sync", OnUpdateView);
    }
    void OnUpdateView(IEvent obj)
    {
        ShowModels(isShowing);
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.system, (int)EnumModel.Id.guide };
        }
    }

    public override void InjectOtherModels(List<IModel> modelsI)
    {
        systemModel = modelsI[0] as SystemModel;
        guideModel = modelsI[1] as GuideModel;

        systemModel.AddEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateServerTime);
        // Called once directly so the labels are filled before the first time event arrives.
        OnUpdateServerTime();

        ShowModels(isShowing);
    }
    void OnUpdateServerTime(IEvent obj = null)
    {
        for (int i = 0; i < 3; i++)
        {
            int gameWeekday = TimeUtils.GetGameWeekDay(systemModel.serverTime);

            TheWellTemplate temp = model.TemplateMap[(i + 1) + "_" + 1] as TheWellTemplate;
            string[] openDays = TemplateUtil.ParseFieldToArray(temp.open_time);
            bool isOpen = model.isOpenList[i];
            if (isOpen)
            {
                // An open type counts down the seconds until nextTime. A closed type passes its
                // open days, which UpdateTime shows instead of the countdown.
                itemList[i].UpdateTime((int)(model.nextTime[i] - systemModel.serverTime));
            }
            else
            {
                string openInfo = GetOpenString(openDays);
                itemList[i].UpdateTime((int)(model.nextTime[i] - systemModel.serverTime), openInfo);
            }
            itemList[i].SetState(isOpen, model.nextTime[i] - systemModel.serverTime > 0);
        }
    }

    /// <summary>
    /// Maps each day number from 1 to 7 to a weekday name (index 0 is empty), joins the names with
    /// commas and appends "开放". For example, {"1","3"} gives "周一,周三开放", and an empty array gives
    /// just "开放".
    /// </summary>
    public string GetOpenString(string[] openDays)
    {
        string[] dayTitle = new string[] { string.Empty, "周一", "周二", "周三", "周四", "周五", "周六", "周日" };
        string txt = string.Empty;
        for (int i = 0; i < openDays.Length; i++)
        {
            int day = int.Parse(openDays[i]);
            if (i == 0)
            {
                txt += dayTitle[day];
            }
            else
            {
                txt = txt +  "," + dayTitle[day];
            }
        }
        txt += "开放";
        return txt;

    }

    /// <summary>
    /// Reads the drop list of level 4 of the given type, for example "2_4" for type 2. It keeps the
    /// first occurrence of each item id, in order.
    /// </summary>
    public int[] GetTypeAwards(int type)
    {
        List<int> list = new List<int>();
        TheWellTemplate temp = model.TemplateMap[type + "_" + 4] as TheWellTemplate;
        string[] arr = TemplateUtil.ParseFieldToArray(temp.show_drop_list);
        foreach (string t in arr)
        {
            int item = int.Parse(t);
            if(!list.Contains(item))
            {
                list.Add(item);
            }
        }

        return list.ToArray();
    }
    public override void Dispose()
    {
        // Removes both listeners added during injection.
        model.RemoveEventListener("on_sync", OnUpdateView);
        systemModel.RemoveEventListener(SystemModel.UPDATE_SERVER_TIME, OnUpdateServerTime);
        base.Dispose();
    }

    /// <summary>
    /// Looks up a child by the given key for the guide service and returns whatever Find returns.
    /// </summary>
    public GameObject GetElement(string key)
    {
        GameObject go = null;

        go = Find(key);

        return go;
    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE));
        }
    }

    /// <summary>
    /// 检测引导条件
    /// </summary>
    public void CheckGuideState()
    {
        if (guideModel != null)
        {
            guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "TheWellOfEtemityMainPanel"));
        }
    }

    /// <summary>
    /// 注册当前panel到引导服务
    /// </summary>
    public void RegisterGuidePanel()
    {
        Singleton<GuideManager>.inst.SetGuidePanelByType("TheWellOfEtemityMainPanel", this);
    }
}
