/*
 * Opens the enchant view and relays enchant requests between the model and the server. Injecting
 * the manager subscribes to the model's open and enchant events, registers for the two enchant
 * responses and loads the enchant templates into the model, so the model must be injected first.
 * Open requests load the view once and reuse it until a panel closes. Money and diamond enchant
 * events send their request messages, and the matching responses are handed back to the model.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;
using pb;

//附魔 system

public class EnchantController : IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private ViewInfo viewInfo;
    private UserModel userModel;
    private MyUserInfo myUserInfo;
    private bool show3DCameraInit;
    private EnchantView enchantView;
    private EnchantModel model;
    private LoginModel loginModel;
    private Manager manager;
    public EnchantController()
    {
    }
    public int ModelId
    {
        get
        {
            return (int)EnumModel.Id.enchant;
        }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as EnchantModel;
    }

    public int[] OtherModelId
    {
        get
        {
            return new int[] {
                (int)EnumModel.Id.login,
                (int)EnumModel.Id.user
                };
        }
    }

    /// <summary>
    /// Indices follow the order of OtherModelId: login first, then user.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
        userModel = modelsI[1] as UserModel;
        myUserInfo = userModel.myUserInfo;
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        model.AddEventListener("EVENT_OPEN_ENCHANT_VIEW", OpenView);
        model.AddEventListener(EnchantModel.EVENT_ENCHANT_ITEM_BY_MONEY, EnchantItemByMoney);
        model.AddEventListener(EnchantModel.EVENT_ENCHANT_ITEM_BY_DIAMOND, EnchantItemByDiamond);
        manager.socketManager.RegisterListener((int)(PBSCodes.SC_13015), this);
        manager.socketManager.RegisterListener((int)(PBSCodes.SC_13016), this);
        model.enchantTemplateDict = manager.templateManager.GetTemplateMap<EnchantTemplate>();
    }

    private void OpenView(IEvent obj)
    {
        // A view that is already loaded is reused; otherwise the view and its atlases load, and
        // OpenViewResult receives the new object.
        viewInfo = (ViewInfo)obj.eventData;
        if (!enchantView)
        {
            ViewUtils.LoadView("EnchantView", "EnchantViewAtlas|CommonViewAtlas", OpenViewResult, false, true);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// The first call after loading attaches EnchantView to the loaded object and subscribes to
    /// both panels' close events. viewType then picks the panel, and the main panel takes its hero
    /// from viewInfo.data; any other view type shows nothing.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!enchantView)
        {
            enchantView = obj.AddComponent<EnchantView>();
            enchantView.Show(true);
            enchantView.enchantHeroPanel.AddEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
            enchantView.enchantMainPanel.AddEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
        }

        if (viewInfo.viewType == "enchantHeroPanel")
        {
            enchantView.enchantHeroPanel.Show();
        }
        else if (viewInfo.viewType == "enchantMainPanel")
        {
            enchantView.enchantMainPanel.heroInfo = viewInfo.data as HeroInfo;
            enchantView.enchantMainPanel.Show();
        }
    }

    // Panel关闭时释放asset
    private void OnPanelClose(IEvent e)
    {
        // Closing either panel unsubscribes both, drops the view and frees its assets, so the next
        // open loads it again.
        enchantView.enchantHeroPanel.RemoveEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
        enchantView.enchantMainPanel.RemoveEventListener(PopContainer.EVENT_CLOSE, OnPanelClose);
        enchantView = null;
        manager.resourceManager.DestroyUIView("EnchantView", "EnchantViewAtlas");
    }

    public void Dispose()
    {
    }

    //附魔 钻石附魔 消息送信
    private void EnchantItemByDiamond(IEvent obj)
    {
        // The event data must already be the diamond request message, and it is sent unchanged.
        cs_13016 cs = (cs_13016)obj.eventData;
        manager.socketManager.Send((int)(PBCCodes.CS_13016), cs);
    }

    //附魔 金币附魔 消息送信
    private void EnchantItemByMoney(IEvent obj)
    {
        cs_13015 cs = (cs_13015)obj.eventData;
        manager.socketManager.Send((int)(PBCCodes.CS_13015), cs);
    }


    /// <summary>
    /// Casts each registered response to its message type and passes it to the matching model
    /// handler; other codes are ignored.
    /// </summary>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            case (int)(PBSCodes.SC_13015):
                {
                    pb.sc_13015 sc = (pb.sc_13015)proto;
                    model.OnEnchantItemByMoney(sc);
                }
                break;
            case (int)(PBSCodes.SC_13016):
                {
                    pb.sc_13016 sc = (pb.sc_13016)proto;
                    model.OnEnchantItemByDiamond(sc);
                }
                break;


        }
    }
}
