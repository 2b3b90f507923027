/*
 * Bridges the alchemy model and the server: request events on the model go out as cs_16001 to
 * cs_16003, and the three replies registered in the constructor all end in UpdateState.
 * UpdateState fills the model, then raises RESET_AWARD_TIME on it and eventNpcChange on the main
 * view model. Both models must be injected before any reply arrives, since the handlers use them
 * without null checks. The view is loaded on first open, then only shown or hidden.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;

//炼金
public class AlChemyController : BaseSocketHandler, IController
{
    private AlchemyModel model;
    private MainViewModel mainViewModel;
    private AlchemyView alchemyView;

    public AlChemyController()
    {
        // Requests are sent under the same constants their replies are registered with here, so
        // each value is both send code and handler key.
        RegistSocketHandler(AlchemyConst.RESPOND_STATE, OnRespondState);
        RegistSocketHandler(AlchemyConst.RESPOND_ALCHEMY, OnRespondAlchemy);
        RegistSocketHandler(AlchemyConst.RESPOND_AWARD, OnRespondAward);
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.alchemy; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as AlchemyModel;
        // Dispose removes exactly these four listeners, so any listener added here needs a
        // matching removal there.
        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener(AlchemyModel.REQUEST_STATE, RequestState);
        model.AddEventListener(AlchemyModel.REQUEST_ALCHEMY, RequestAlchemy);
        model.AddEventListener(AlchemyModel.REQUEST_AWARD, RequestAward);
    }

    public int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.mainview }; }
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        mainViewModel = modelsI[0] as MainViewModel;
    }

    public override void OnInjectManager()
    {
        model.templateManager = manager.templateManager;
    }

    public override void Dispose()
    {
        model.RemoveEventListener(AlchemyModel.REQUEST_AWARD, RequestAward);
        model.RemoveEventListener(AlchemyModel.REQUEST_ALCHEMY, RequestAlchemy);
        model.RemoveEventListener(AlchemyModel.REQUEST_STATE, RequestState);
        model.RemoveEventListener("eventOpenView", OpenView);
    }

    //eventData为false时关闭
    private void OpenView(IEvent obj)
    {
        // Only an explicit false hides; null or any other data opens or shows the view. A false
        // with no view loaded does nothing.
        if (obj.eventData is bool && !(bool)obj.eventData)
        {
            if (alchemyView != null)
            {
                alchemyView.Show(false);
            }
        }
        else if (alchemyView == null)
        {
            // Until OnLoadView runs, alchemyView stays null, so another open in that time starts
            // another load.
            ViewUtils.LoadView("AlchemyView", "AlchemyViewAtlas|CommonViewAtlas", OnLoadView, false, true);
        }
        else
        {
            alchemyView.Show(true);
        }
    }

    private void OnLoadView(GameObject obj)
    {
        if (alchemyView == null)
        {
            alchemyView = obj.AddComponent<AlchemyView>();
        }
        alchemyView.Show(true);
    }

    private void RequestState(IEvent obj)
    {
        manager.socketManager.Send(AlchemyConst.RESPOND_STATE, new cs_16001());
    }

    private void RequestAlchemy(IEvent obj)
    {
        cs_16002 proto = new cs_16002();
        // The event carries an int for GetSetting; only that setting's hermetist_id is sent.
        proto.hermetist_id = model.GetSetting((int)obj.eventData).hermetist_id;
        manager.socketManager.Send(AlchemyConst.RESPOND_ALCHEMY, proto);
    }

    private void RequestAward(IEvent obj)
    {
        manager.socketManager.Send(AlchemyConst.RESPOND_AWARD, new cs_16003());
    }

    private void OnRespondState(object proto)
    {
        sc_16001 data = proto as sc_16001;
        UpdateState(data.state, data.award_time, data.item_list);
    }

    private void OnRespondAlchemy(object proto)
    {
        sc_16002 data = proto as sc_16002;
        UpdateState(data.state, data.award_time, data.item_list);
    }

    private void OnRespondAward(object proto)
    {
        sc_16003 data = proto as sc_16003;
        UpdateState(data.state, data.award_time, data.item_list);
    }

    //炼金状态: 0选择 1炼制中 2可领奖; 奖励在领奖前下发
    private void UpdateState(int state, long awardTime, List<item_get> itemList)
    {
        // The model is filled before the two events below, so their listeners read the new time
        // and items.
        model.AwardTime = awardTime;
        List<AlchemyModel.ItemInfo> awards = new List<AlchemyModel.ItemInfo>();
        // An empty item_list leaves an empty award cache; a null one throws here.
        foreach (item_get ig in itemList)
        {
            awards.Add(new AlchemyModel.ItemInfo(ig.is_bind, ig.template_id, ig.amount));
        }
        model.AwardListCache = awards;
        model.State = state;
        model.DispatchEvent(new CustomEvent(AlchemyModel.RESET_AWARD_TIME));
        mainViewModel.DispatchEvent(new CustomEvent("eventNpcChange", "Alchemy"));
    }
}
