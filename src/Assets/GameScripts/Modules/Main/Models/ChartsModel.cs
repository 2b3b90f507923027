/*
 * Charts model whose only action sets the shared viewInfo to the main panel and raises a
 * payload-free open event, so the view type travels only through viewInfo.
 */
using Interface.Base;
using pb;
using UnityEngine;

public class ChartsModel : EventDispatcher, IModel
{
    public ViewInfo viewInfo = new ViewInfo();

    public ChartsModel()
    {

    }
    public int Id
    {
        get { return (int)EnumModel.Id.charts; }
    }

    public void OpenMainPanel()
    {
        viewInfo.viewType = "mainPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }
}
