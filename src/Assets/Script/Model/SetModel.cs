/*
 * Holds the settings view info. OpenMainPanel sets the main panel as the view type and dispatches
 * eventOpenView for listeners.
 */
using Interface.Base;
using pb;

public class SetModel : EventDispatcher, IModel
{
    public ViewInfo viewInfo = new ViewInfo();
  
    public SetModel()
    {
    }

    public int Id
    {
        get { return (int)EnumModel.Id.set; }
    }
    public void OpenMainPanel()
    {
        viewInfo.viewType = "mainPanel";
        DispatchEvent(new CustomEvent("eventOpenView"));
    }  
    
}
