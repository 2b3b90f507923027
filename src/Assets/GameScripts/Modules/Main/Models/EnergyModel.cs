/*
 * Energy model that opens the info and buy panels, raises request and buy events, and takes server
 * results back in. UpdateEnergyInfo copies the buy count and recover time into public fields
 * before raising an update with no payload, so listeners read those fields. BuyStateReturn
 * forwards the purchase state unchanged.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;

public class EnergyModel : EventDispatcher, IModel
{
    #region 常量
    public static string REQUEST_ENERGY_INFO = "REQUEST_ENERGY_INFO";
    public static string BUY_ENERGY = "BUY_ENERGY";
    public static string UPDATE_ENERGY_INFO = "UPDATE_ENERGY_INFO";
    public static string BUY_STATE_RETURN = "BUY_STATE_RETURN";

    #endregion

    #region 变量
    public Dictionary<string, object> vigourCostTemplateDic;
    public Dictionary<string, object> vipTemplateDic;
    public Dictionary<string, object> teamTemplateDic;

    public int buy_times;
    public int vigour_use_time;
    #endregion

    #region 构造函数
    public EnergyModel()
    {
    }
    #endregion

    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.energy; }
    }

    public void OpenInfoPanel(Vector3 panelPosition)
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "infoPanel";
        // The panel position is the view data that places the info panel.
        viewInfo.data = panelPosition;

        DispatchEvent(new CustomEvent("eventOpenView", viewInfo));
    }
    public void OpenBuyPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "buyPanel";

        DispatchEvent(new CustomEvent("eventOpenView", viewInfo));
    }

    public TeamTemplate GetTeamTemplate(string id)
    {
        // The as-cast gives null for an entry of the wrong type as well as for a missing id;
        // teamTemplateDic must be assigned first.
        if (teamTemplateDic.ContainsKey(id))
        {
            return teamTemplateDic[id] as TeamTemplate;
        }
        return null;
    }

    public void RequestEnergyInfo()
    {
        DispatchEvent(new CustomEvent(REQUEST_ENERGY_INFO));
    }

    public void BuyEnergy()
    {
        DispatchEvent(new CustomEvent(BUY_ENERGY));
    }


    internal void UpdateEnergyInfo(sc_10012 sc10012)
    {
        buy_times = sc10012.buy_times;
        vigour_use_time = sc10012.vigour_recover_time;
        DispatchEvent(new CustomEvent(UPDATE_ENERGY_INFO));
    }

    internal void BuyStateReturn(int state)
    {
        DispatchEvent(new CustomEvent(BUY_STATE_RETURN, state));
    }
    #endregion
}
