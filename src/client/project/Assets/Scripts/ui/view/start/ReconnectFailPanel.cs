/*
 * Reconnect-failure popup shown over a cover panel; its one button asks the reconnect model to
 * reconnect, and clicks on the cover are ignored.
 */
using UnityEngine;
using Interface.Base;

public class ReconnectFailPanel : PopContainer
{

    private UIButton btnReconnect;
    private ReconnectModel model;

    public override void InjectModel(IModel modelI)
    {
        model = modelI as ReconnectModel;
        
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.reconnect;
        }
    }
    private void Awake()
    {

        btnReconnect = Find<UIButton>("btnMoney");
        UIEventListener.Get(btnReconnect.gameObject).onClick = OnReconnect;
    }

    private void OnReconnect(GameObject go)
    {
        model.Reconnect();
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {

    }


}
