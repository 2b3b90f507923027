/*
 * Connects the bag model to the server and the bag UI. Model events such as sell, use, compound,
 * add and equip carry ready-made request protos, which are sent over the socket under their
 * command codes. Server replies come back through handleSocketMsg and turn into model updates or
 * on-screen messages. The view is loaded on demand and routed to a sub-panel by
 * model.viewInfo.viewType. InjectManager uses model and loginModel, so it must run after both
 * InjectModel and InjectOtherModels.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using pb;
using UnityEngine;

public class BagController : IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    private BagModel model;
    private LoginModel loginModel;
    private UserModel userModel;
    private ShakeModel shakeModel;
    private TaskModel taskModel;
    private Manager manager;

    private BagView bagView;
    #region IController 成员

    public int ModelId
    {
        get { return (int)EnumModel.Id.bag; }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as BagModel;
    }

    public int[] OtherModelId { get { return new int[] { (int)EnumModel.Id.login, (int)EnumModel.Id.user, (int)EnumModel.Id.shake, (int)EnumModel.Id.task }; } }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        loginModel = modelsI[0] as LoginModel;
        userModel = modelsI[1] as UserModel;
        shakeModel = modelsI[2] as ShakeModel;
        taskModel = modelsI[3] as TaskModel;
    }
    #endregion

    #region IDisposable 成员

    public void Dispose()
    {
    }

    #endregion

    private void OpenView(IEvent obj)
    {
        // Unity's bool conversion counts a destroyed view as missing as well as a null one.
        if (!bagView)
        {
            // With no view, the BagView prefab and its atlas are loaded and OpenViewResult gets
            // the loaded object; an existing view goes straight to OpenViewResult with no
            // argument.
            ViewUtils.LoadView("BagView", "BagViewAtlas", OpenViewResult);
        }
        else
        {
            OpenViewResult();
        }
    }

    /// <summary>
    /// Drops the reference and frees both the atlas and the view resources, so the next open loads
    /// them again.
    /// </summary>
    private void OnViewClose(IEvent e)
    {
        bagView.RemoveEventListener("eventClose", OnViewClose);
        bagView = null;

        manager.resourceManager.DestroyUIAtlas("BagViewAtlas");
        manager.resourceManager.DestroyUIView("BagView");
    }

    /// <summary>
    /// obj is used only when no view exists yet, so it may be left null when a live view is reused.
    /// </summary>
    private void OpenViewResult(GameObject obj = null)
    {
        if (!bagView)
        {
            bagView = obj.AddComponent<BagView>();
            bagView.AddEventListener("eventClose", OnViewClose);
            bagView.Show(true);
        }

        // Each panel name is tested in turn and at most one matches. Info panels use isShow to
        // show or hide and get their data only when shown; "as GoodsInfo" gives null for other
        // data, while the (int) casts throw unless data is a boxed int.
        ViewInfo info = model.viewInfo;
        if (info.viewType == "mainPanel")
        {
            bagView.bagMainPanel.Show();
        }

        if (info.viewType == "infoPanel")
        {
            bagView.bagInfoPanel.Show(info.isShow);
            if (info.isShow)
            {
                bagView.bagInfoPanel.goodsInfo = info.data as GoodsInfo;
            }
        }

        if (info.viewType == "sellPanel")
        {
            bagView.bagSellPanel.Show();
            bagView.bagSellPanel.goodsInfo = info.data as GoodsInfo;
        }

        if (info.viewType == "usePanel")
        {
            bagView.bagUsePanel.Show();
        }

        if (info.viewType == "equipPanel")
        {
            bagView.bagEquipPanel.Show();
            bagView.bagEquipPanel.goodsInfo = info.data as GoodsInfo;
        }

        if (info.viewType == "hcInfoPanel")
        {
            bagView.bagHcInfoPanel.Show(info.isShow);
            if (info.isShow)
            {
                bagView.bagHcInfoPanel.templateId = (int)info.data;
            }
        }

        if (info.viewType == "hcPanel")
        {
            bagView.bagHcPanel.Show();
            bagView.bagHcPanel.templateId = (int)info.data;
        }
    }

    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        // The item template map is stored statically on BagModel, which the static GetItemTemplate
        // calls in handleSocketMsg read.
        BagModel.itemTemplateDic = manager.templateManager.GetTemplateMap<ItemTemplate>();
        model.itemCompoundTemplateDic = manager.templateManager.GetTemplateMap<ItemCompoundTemplate>();

        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener("sellGoods", SellGoods);
        model.AddEventListener("useGoods", UseGoods);
        model.AddEventListener("hcGoods", HCGoods);
        model.AddEventListener("addGoods", AddGoods);
        model.AddEventListener(BagModel.CLOTH_EQUIP, ClothEquip);
        model.AddEventListener("bagGoodsUpdateList", OnGoodsUpdateList);

        // Each role login state event requests the full bag contents.
        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, RequestBagGoods);

        // Replies are handled for 12001-12004 and 13003; the 12099 request sent by AddGoods is not
        // registered here.
        manager.socketManager.RegisterListener(12001, this);
        manager.socketManager.RegisterListener(12002, this);
        manager.socketManager.RegisterListener(12003, this);
        manager.socketManager.RegisterListener(12004, this);
        manager.socketManager.RegisterListener(13003, this);
    }

    private void OnGoodsUpdateList(IEvent obj)
    {
        // Names of the overstocked goods are joined with "、", so goods A and B give "A、B" in a
        // single alert.
        if (model.surpassGoods != null)
        {
            string goodsName = string.Empty;
            foreach (var goods in model.surpassGoods)
            {
                if (goodsName != string.Empty)
                {
                    goodsName += "、";
                }
                goodsName += goods.itemTemplate.name;
            }
            AlertContainer.ShowAlert("[25fb06]" + goodsName + "[-]已[ff5400]堆积太多[-]，赶紧用掉他吧！", null, null, false);
        }
    }

    private void ClothEquip(IEvent obj)
    {
        // Each send handler casts eventData to its request proto, so the dispatched event has to
        // carry exactly that type or the cast throws.
        cs_13003 proto = (cs_13003)obj.eventData;
        manager.socketManager.Send(13003, proto);
    }

    private void UseGoods(IEvent obj)
    {
        cs_12003 proto = (cs_12003)obj.eventData;
        manager.socketManager.Send(12003, proto);
    }

    private void HCGoods(IEvent obj)
    {
        cs_12004 proto = (cs_12004)obj.eventData;
        manager.socketManager.Send(12004, proto);
    }

    private void SellGoods(IEvent obj)
    {
        cs_12002 proto = (cs_12002)obj.eventData;
        manager.socketManager.Send(12002, proto);
    }

    private void AddGoods(IEvent obj)
    {
        cs_12099 proto = (cs_12099)obj.eventData;
        manager.socketManager.Send(12099, proto);
    }

    private void RequestBagGoods(IEvent obj = null)
    {
        cs_12001 proto = new cs_12001();
        // The bag request is sent as an empty proto.
        manager.socketManager.Send(12001, proto);
    }

    public void handleSocketMsg(int cmdCode, object proto)
    {
        // Each case casts proto to the reply type that matches cmdCode.
        switch (cmdCode)
        {
            case 12001:
                {
                    sc_12001 mProto = (sc_12001)proto;
                    //filling model
                    model.UpdateGoods(mProto.item_list);
                }
                break;
            case 12002:
                {
                    sc_12002 mProto = (sc_12002)proto;
                    // On return 1 the gold shown is the item's sell_price times
                    // model.sellGoodsNum; for example, 50 × 3 reports 150.
                    if (mProto.@return == 1)
                    {
                        GoodsInfo info = model.GetGoodsInfoByItemId(mProto.item_id);
                        int gold = BagModel.GetItemTemplate(info.templateId).sell_price;
                        GameUITools.ShowMsg("[ffd619]获得" + gold * model.sellGoodsNum + "金币[-]");
                    }
                    else
                    {
                        // Other codes index a five-entry message array, so a return value outside
                        // 0..4 throws.
                        GameUITools.ShowMsg("出售结果:" + new string[] { "失败", "成功", "物品不存在", "物品数量不足", "物品不可出售" }[mProto.@return]);
                    }
                }
                break;
            case 12003:
                {
                    sc_12003 mProto = (sc_12003)proto;
                    // Seven entries indexed by the return code; codes 1, 5 and 6 show empty text
                    // and get their own handling below.
                    GameUITools.ShowMsg(new string[] { "失败", string.Empty, "物品不存在", "英雄不存在", "物品不可直接使用", string.Empty,string.Empty }[mProto.@return]);
                    if (mProto.@return == 5)
                    {
                        AlertContainer.ShowAlert("该英雄经验已满", null, null, false);
                    }
                    if (mProto.@return == 1)
                    {
                        GoodsInfo info = model.GetGoodsInfoByItemId(mProto.item_id);
                        // item_id is used as the template id unless the item is still found in the
                        // bag.
                        int templateId = (int)mProto.item_id;
                        if (info != null)
                        {
                            templateId = info.templateId;
                        }
                        ItemTemplate template = BagModel.GetItemTemplate(templateId);
                        // A category 4 item whose use_effect contains "vip" opens the VIP panel
                        // with the player's current vipLevel.
                        if (template.category == 4 && template.use_effect.Contains("vip"))
                        {
                            taskModel.OpenVipPanel("恭喜你成为了尊贵的[00ff00]VIP" + userModel.myUserInfo.vipLevel + "[-]会员，获得大量特权！");
                        }
                    }
                    if (mProto.@return == 6)
                    {
                        GoodsInfo info = model.GetGoodsInfoByItemId(mProto.item_id);
                        ItemTemplate template = BagModel.GetItemTemplate(info.templateId);
                        // useGoodsTempNum of 1 gives the "all used up" wording; any other count
                        // gives "not enough".
                        AlertContainer.ShowAlert(template.name + (model.useGoodsTempNum == 1 ? " 已全部用完！" : " 数量不足！"), null, null, false);
                    }
                }
                break;
            case 12004:
                {
                    sc_12004 mProto = (sc_12004)proto;
                    if (mProto.@return == 2)
                    {
                        // Return 2 offers to open the shake panel instead of showing the compound
                        // result text.
                        AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？", delegate () { shakeModel.OpenMainPanel(true); });
                    }
                    else
                    {
                        GameUITools.ShowMsg("合成结果:" + new string[] { string.Empty, "成功", "金钱不足", "材料不足", "物品不可合成" }[mProto.@return]);
                    }
                }
                break;
            case 13003:
                {
                    sc_13003 mProto = (sc_13003)proto;
                    if (mProto.@return == 1)
                    {
                        // A successful equip closes the compound info panel.
                        model.OpenHcInfoPanel(false, 0, null, 0);
                    }
                    else
                    {
                        GameUITools.ShowMsg("穿戴结果:" + new string[] { "失败", "成功", "等级不足", "没有装备", "已经穿戴该装备" }[mProto.@return]);
                    }
                }
                break;
            default:
                break;
        }
    }
}
