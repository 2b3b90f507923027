/*
 * Gift-exchange model: opening sets the shared viewInfo and raises a payload-free open event, and
 * an exchange wraps the entered key in a cs_15501 request passed as the event payload.
 */
using Interface.Base;
using pb;
using UnityEngine;

public class GiftExchangeModel : EventDispatcher, IModel
{
    public static string REQUIRED_EXCHANGE = "REQUIRED_EXCHANGE";

    public ViewInfo viewInfo = new ViewInfo();

    public GiftExchangeModel()
    {

    }
    public int Id
    {
        get { return (int)EnumModel.Id.giftExchange; }
    }

    public void OpenMainPanel()
    {
        viewInfo.viewType = "mainPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }

    public void RequiredExchange(string key)
    { 
        cs_15501 cs = new cs_15501();
        cs.key = key;
        DispatchEvent(new CustomEvent(REQUIRED_EXCHANGE, cs));
    }
}
