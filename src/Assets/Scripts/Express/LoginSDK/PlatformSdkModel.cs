/*
 * Opens the SDK main panel by setting the shared viewInfo type and raising eventOpenView with no
 * payload.
 */
using Interface.Base;
public class PlatformSdkModel : EventDispatcher,IModel{
    public int Id
    {
		get{ return (int)EnumModel.Id.platformSdk;}
	}
	
	public ViewInfo viewInfo = new ViewInfo();

	public void OpenMainPanel(){
		viewInfo.viewType = "mainPanel";
		DispatchEvent(new CustomEvent("eventOpenView"));
	}
}
