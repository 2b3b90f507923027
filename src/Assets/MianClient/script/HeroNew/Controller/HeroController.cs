/*
 * Connects the hero screens to the game server. Hero model events such as summon, evolve, advance,
 * skill upgrade and skill-point purchase are checked against local state. When the checks pass,
 * the matching request is sent. handleSocketMsg applies the server replies to the shared HeroModel
 * and refreshes the HeroView. Injection has to happen in order: InjectModel, then
 * InjectOtherModels, then InjectManager, because the last one subscribes to the models set by the
 * first two. A role-login event asks for the hero list, and the first reply then asks for
 * equipment. The view is loaded lazily and is destroyed when its main panel closes or the scene
 * changes.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using Utils;
using UnityEngine;
using pb;

public class HeroController : System.IDisposable, IController, ISocketHandler, IModelInjection, IManagerInjection
{
    /// <summary>
    /// Hero model owned by this controller; InjectManager gives it the template manager and
    /// subscribes to its events.
    /// </summary>
    private HeroModel model;
    private MainViewModel mainViewModel;
    private Manager manager;
    private HeroView view;
    private LoginModel loginModel;
    private MyUserInfo myUserInfo;
    /// <summary>
    /// These other models come from InjectOtherModels and are all read by position, so they depend
    /// on the order of OtherModelId.
    /// </summary>
    private BagModel bagModel;
    private SceneModel sceneModel;
    private GuideModel guideModel;
    private ChestModel chestModel;
    private ShakeModel shakeModel;
    /// <summary>
    /// Holds the template id of the most recent summon the player confirmed; it is set inside the
    /// confirm callback, not when the dialog opens.
    /// </summary>
    private int addHeroId;
    /// <summary>
    /// Stays true until the first 13001 reply is handled. While it is true, newly seen heroes do
    /// not open the new-hero panel, and that first reply also sends the 13002 equipment request.
    /// </summary>
    private bool isLogin = true;

    public int ModelId
    {
        get { return (int)EnumModel.Id.hero; }
    }

    /// <summary>
    /// The order of this array fixes the indices that InjectOtherModels reads; reordering one
    /// without the other puts the wrong model into each field.
    /// </summary>
    public int[] OtherModelId
    {
        get
        {
            return new int[]
                   {(int)EnumModel.Id.mainview, (int)EnumModel.Id.login, (int)EnumModel.Id.user, (int)EnumModel.Id.bag, (int)EnumModel.Id.scene, (int)EnumModel.Id.guide, (int)EnumModel.Id.chest, (int)EnumModel.Id.shake};
        }
    }

    public void InjectModel(IModel modelI)
    {
        model = modelI as HeroModel;
    }

    /// <summary>
    /// Maps each index of OtherModelId to its field. Index 2 is cast to UserModel and dereferenced
    /// right away, so a different model there throws instead of leaving the field null. The bag
    /// listener recomputes the hero red point whenever the goods list changes.
    /// </summary>
    public void InjectOtherModels(List<IModel> modelsI)
    {
        mainViewModel = modelsI[0] as MainViewModel;
        loginModel = modelsI[1] as LoginModel;
        myUserInfo = (modelsI[2] as UserModel).myUserInfo;
        bagModel = modelsI[3] as BagModel;
        sceneModel = modelsI[4] as SceneModel;
        guideModel = modelsI[5] as GuideModel;
        chestModel = modelsI[6] as ChestModel;
        shakeModel = modelsI[7] as ShakeModel;
        bagModel.AddEventListener("bagGoodsUpdateList", OnGoodsUpdate);
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Must run after both model injections, since it uses model, loginModel, sceneModel and
    /// guideModel. Each listed opcode sends its server reply to handleSocketMsg on this object.
    /// </summary>
    public void InjectManager(IManager managerI)
    {
        manager = managerI as Manager;
        model.templateManager = manager.templateManager;

        model.AddEventListener("eventOpenView", OpenView);
        model.AddEventListener("eventRequestAddHero", RequestAddHero);
        model.AddEventListener("eventRequestEvolveHero", RequestEvolveHero);
        model.AddEventListener("eventRequestAdvanceHero", RequestAdvanceHero);
        model.AddEventListener("eventRequestDressEquip", RequestDressEquip);
        model.AddEventListener("eventRequestUpgradeSkill", RequestUpgradeSkill);
        model.AddEventListener("  eventOpenSkillInfo", OnSkillInfoPanel);
        model.AddEventListener("eventRequestLookOtherInfo", RequestLookOtherInfo);
        model.AddEventListener("eventRequestBuySkillPoint", RequestBuySkillPoint);
        model.AddEventListener("eventCloseView", OnCloseView);
        model.AddEventListener("EventShowFirstHero", ShowFirstHero);

        loginModel.AddEventListener(LoginModel.EVENT_ROLELOGIN_STATE, RoleLoginHandler);
        manager.socketManager.RegisterListener(13001, this);
        manager.socketManager.RegisterListener(13002, this);
        manager.socketManager.RegisterListener(13004, this);
        manager.socketManager.RegisterListener(13005, this);
        manager.socketManager.RegisterListener(13006, this);
        manager.socketManager.RegisterListener(13007, this);
        manager.socketManager.RegisterListener(13010, this);
        manager.socketManager.RegisterListener(13017, this);
        manager.socketManager.RegisterListener(10020, this);
        manager.socketManager.RegisterListener(10023, this);
        sceneModel.AddEventListener("eventSceneIdChange", OnSceneIdChange);
        guideModel.AddEventListener(GuideModel.EVENT_SHOWING_GUIDE, OnShowingGuide);
    }

    /// <summary>
    /// While a guide is showing, brings the new-hero panel above the global message layer, but only
    /// when both the view and that panel are visible.
    /// </summary>
    private void OnShowingGuide(IEvent obj)
    {
        if (view != null && view.isShowing)
        {
            if (view.newPanel != null && view.newPanel.isShowing)
            {
                GameUITools.ToTop(GameUITools.message.gameObject, view.newPanel.gameObject, false);
            }
        }
    }

    /// <summary>
    /// Removes its own listener before disposing, so the destroyed main panel no longer references
    /// this controller.
    /// </summary>
    private void OnViewClose(IEvent obj)
    {
        view.mainPanel.RemoveEventListener("eventClose", OnViewClose);
        DisposeAndRecycle();
    }

    private void OnSceneIdChange(IEvent obj)
    {
        DisposeAndRecycle();
    }

    /// <summary>
    /// Frees the loaded UI resources, disposes the view and clears the field, so the next OpenView
    /// loads it again. Calling it when no view exists does nothing.
    /// </summary>
    private void DisposeAndRecycle()
    {
        if (view != null)
        {
            manager.resourceManager.DestroyUIView("HeroView", "HeroViewAtlas");
            view.Dispose();
            view = null;
        }
    }

    /// <summary>
    /// Every role-login state event asks for the full hero list; the reply is handled in the 13001
    /// case.
    /// </summary>
    private void RoleLoginHandler(IEvent e)
    {
        //请求英雄面板信息
        cs_13001 message = new cs_13001();
        manager.socketManager.Send(13001, message);
    }

    /// <summary>
    /// The event data is the hero template id. A confirmation dialog is shown, and 13004 is only
    /// sent if the player accepts. A missing template is only logged.
    /// </summary>
    private void RequestAddHero(IEvent e)//召唤
    {
        int id = (int) e.eventData;
        HeroTemplate hero = model.GetHeroTemplate(id);
        if (hero != null)
        {
            AlertContainer.ShowAlert(
                "你确定召唤[25fb06]" + hero.name + "[-]吗？", () =>
                {
                    cs_13004 c = new cs_13004();
                    c.template_id = id;
                    addHeroId = c.template_id;
                    manager.socketManager.Send(13004, c);
                }, null, true);
        }
        else
        {
            DebugUtil.Log("英雄召唤失败！模板不存在");
        }
    }

    /// <summary>
    /// The event data is the hero's id. The star level is capped at 5, and soul stones are checked
    /// before asking. Gold is only checked after the player confirms; if it is short, the shake
    /// panel is offered instead of sending 13006. If there is no star-up template, nothing happens.
    /// </summary>
    private void RequestEvolveHero(IEvent e) //进化
    {
        long heroId = (long) e.eventData;
        HeroInfo info = model.GetHeroInfo(heroId);
        if (info == null)
        {
            GameUITools.ShowMsg("进阶英雄不存在！");
            return;
        }
        if (info.starLv >= 5)
        {
            GameUITools.ShowMsg("已进化至最高星级");
            return;
        }
        HeroStarUpTemplate hsut = model.GetHeroStarUpTemplate(info.tId, info.starLv);
        if (hsut != null)
        {
            if (bagModel.GetGoodsNum(hsut.soul_stone) < hsut.stone_amount)
            {
                GameUITools.ShowMsg("灵魂石不足");
                return;
            }
            AlertContainer.ShowAlert(
                "确定消耗[ff5400]" + hsut.stone_amount + "灵魂石[-]、[ff5400]" + hsut.star_up_cost + "金币[-]，将[25fb06]" + info.name +
                "[-]升至[25fb06]" + (info.starLv + 1) + "星[-]？", () =>
                {
                    if (myUserInfo.gold < hsut.star_up_cost)
                    {
                        AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n" + "立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？", () =>
                        {
                            shakeModel.OpenMainPanel(true);
                        }, null, true);
                    }
                    else
                    {
                        cs_13006 c = new cs_13006();
                        c.hero_id = heroId;
                        manager.socketManager.Send(13006, c);
                    }
                }, null, true);
        }
    }

    /// <summary>
    /// Sends the cs_13003 message from the event data as is, with no local checks.
    /// </summary>
    private void RequestDressEquip(IEvent e)//穿装备
    {
        cs_13003 message = (cs_13003) e.eventData;
        manager.socketManager.Send(13003, message);
    }

    /// <summary>
    /// The quality level is capped at 10, and every equip place must hold an item before advancing.
    /// Gold is checked inside the confirm callback. After 13005 is sent, the guide is told to
    /// re-check the HeroInfoPanel state.
    /// </summary>
    private void RequestAdvanceHero(IEvent e) //进阶
    {
        long heroId = (long) e.eventData;
        HeroInfo info = model.GetHeroInfo(heroId);
        if (info == null)
        {
            GameUITools.ShowMsg("进阶英雄不存在！");
            return;
        }
        if (info.qualityLv == 10)
        {
            GameUITools.ShowMsg("已进阶至最高阶");
            return;
        }
        if (info.equipMap.Keys.Count < HeroConst.EQUIP_PLACE.Length)
        {
            GameUITools.ShowMsg("英雄装备不足");
            return;
        }
        HeroEquipTemplate het = model.GetHeroEquipTemplate(info.tId, info.qualityLv);
        if (het != null)
        {
            AlertContainer.ShowAlert(
                "确定进阶英雄，[25fb06]提升英雄品质[-]？" + "\n" + "（进阶将返还所消耗的附魔经验）",
                () =>
                {
                    if (myUserInfo.gold < het.quality_up_cost)
                    {
                        GameUITools.ShowMsg("金币不足");
                        return;
                    }
                    cs_13005 c = new cs_13005();
                    c.hero_id = heroId;
                    manager.socketManager.Send(13005, c);

                    guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE,
                            "HeroInfoPanel"));
                }, null, true);
        }
    }

    /// <summary>
    /// Upgrading needs a spare skill point, a template for the next skill level, and a current
    /// skill level below the hero level. For example, a skill at level 3 on a hero at level 5
    /// passes if a level-4 template exists, and the gold cost is read from the level-3 template's
    /// copper.
    /// </summary>
    private void RequestUpgradeSkill(IEvent e)
    {
        if (myUserInfo.skillPoint > 0)
        {
            cs_13010 message = (cs_13010) e.eventData;
            HeroInfo info = model.GetHeroInfo(message.hero_id);
            if (info != null)
            {
                HeroSkillInfo hsi = info.GetSkillInfo(message.skill_type);
                if (hsi != null)
                {
                    SkillUpTemplate sut = model.GetSkillUpTemplate(message.skill_type, hsi.level + 1);
                    // This else branch covers both a missing next-level template and a skill
                    // already at the hero level; both show the max-level message.
                    if (sut != null && hsi.level < info.level)
                    {
                        SkillUpTemplate sutNeed = model.GetSkillUpTemplate(message.skill_type, hsi.level); //当前等级升级所需情况
                        if (sutNeed != null)
                        {
                            if (myUserInfo.gold < sutNeed.copper)
                            {
                                AlertContainer.ShowAlert("[ff0000]金币不够了！[-]\n" + "立即使用[25fb06]摇一摇[-]获得[25fb06]海量金币[-]？", () =>
                                {
                                    shakeModel.OpenMainPanel(true);
                                }, null, true);
                            }
                            else
                            {
                                manager.socketManager.Send(13010, message);
                            }
                        }
                    }
                    else
                    {
                        GameUITools.ShowMsg("已经升到最高级");
                    }
                }
            }
        }
        else
        {
            // VIP templates are keyed by the VIP level as a string. With no points left, a VIP
            // level that opens the shop goes straight to the purchase prompt.
            VipTemplate vipT = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + string.Empty);
            if (vipT.open_skill_point_shop == 1)
            {
                RequestBuySkillPoint();
            }
            else
            {
                GameUITools.ShowMsg("技能点不足");
            }
        }
    }

    /// <summary>
    /// The optional event parameter lets this method serve both as an event listener and as the
    /// direct call from RequestUpgradeSkill.
    /// </summary>
    private void RequestBuySkillPoint(IEvent e = null)
    {
        VipTemplate vipT = manager.templateManager.GetTemplate<VipTemplate>(myUserInfo.vipLevel + string.Empty);
        if (vipT.open_skill_point_shop == 0)
        {
            GameUITools.ShowMsg("VIP等级不足");
            return;
        }
        // The price depends on how many purchases were already made today, as counted by
        // buySkillPointTimes. Crystals are checked only after the player confirms.
        int cost = CalcBuySkillCost(myUserInfo.buySkillPointTimes);
        AlertContainer.ShowAlert(
            "是否花费" + cost + "水晶购买10点技能点？（今日已购买" + myUserInfo.buySkillPointTimes + "次）",
            () =>
            {
                if (myUserInfo.crystal < cost)
                {
                    GameUITools.ShowMsg("水晶不足");
                    return;
                }
                manager.socketManager.Send(10023, new cs_10023());
            }, null, true);
    }

    /// <summary>
    /// Tiered price from the number of earlier purchases: 0 gives 10, 1 or 2 gives 20, and 3 or
    /// more gives 40. Negative counts also give 10.
    /// </summary>
    private int CalcBuySkillCost(int times)
    {
        if (times < 1)
        {
            return 10;
        }
        if (times < 3)
        {
            return 20;
        }
        return 40;
    }

    /// <summary>
    /// The event data is the other player's user id; the reply arrives as 10020.
    /// </summary>
    private void RequestLookOtherInfo(IEvent e)
    {
        cs_10020 cs = new cs_10020();
        cs.user_id = (long) e.eventData;
        manager.socketManager.Send(10020, cs);
    }


    /// <summary>
    /// Casts proto to the reply type that matches cmdCode. Return codes that have no case, such as
    /// 1, show no message.
    /// </summary>
    public void handleSocketMsg(int cmdCode, object proto)
    {
        switch (cmdCode)
        {
            // Each hero entry is looked up by template id plus star level, so template 1001 at
            // star 2 uses the key "1001_2". Entries with no template are skipped.
            case 13001:
                sc_13001 sc = (sc_13001) proto;

                foreach (hero_info heroInfo in sc.hero_list)
                {
                    HeroTemplate ht =
                        manager.templateManager.GetTemplate<HeroTemplate>(heroInfo.template_id + "_" +
                                                                                      heroInfo.star_lv);
                    if (ht != null)
                    {
                        HeroInfo info = model.GetHeroInfo(heroInfo.hero_id);
                        // Not known yet, so the hero is built from scratch. Every skill type gets
                        // an entry; a type missing from skill_list is added with null skill data.
                        if (info == null)
                        {
                            info = new HeroInfo(heroInfo.hero_id, ht);
                            info.isMine = true;
                            info.level = heroInfo.level;
                            info.qualityLv = heroInfo.quality_lv;
                            info.starLv = heroInfo.star_lv;
                            info.exp = heroInfo.exp;
                            model.BuildBaseAttribute(info);
                            for (int i = 0, max = HeroConst.SKILL_TYPE.Length; i < max; i++)
                            {
                                int skillType = HeroConst.SKILL_TYPE[i];
                                int skillId = model.GetHeroSkillId(heroInfo.template_id, skillType);
                                SkillDescript sd =
                                    manager.templateManager.GetTemplate<SkillDescript>(skillId + string.Empty);
                                SkillTemplate st =
                                    manager.templateManager.GetTemplate<SkillTemplate>(skillId + string.Empty);
                                SkillData skillData = null;
                                skill_info skI =
                                    heroInfo.skill_list.Find(x => x.skill_type == skillType);
                                if (skI != null)
                                {
                                    skillData =
                                        manager.templateManager.GetTemplate<SkillData>(skillId + "_" +
                                                                                                skI.skill_lv);
                                }
                                info.AddSkillInfo(sd, skillData, st);
                            }
                            model.BuildSkillAttribute(info);
                            // The new-hero panel is only queued for heroes gained after login, and
                            // not while a chest award is pending.
                            if (!isLogin && !chestModel.isWaitAwarding)
                            {
                                model.OpenNewPanel(heroInfo.template_id, 0);
                            }
                            model.AddHeroInfo(info);
                        }
                        else
                        {
                            // Known hero: the values before the update are saved into advanceInfo
                            // and evolveInfo before being overwritten, so the result panels can
                            // show before and after.
                            bool sendAdv = false;
                            if (heroInfo.quality_lv > info.qualityLv)
                            {
                                sendAdv = true;
                                model.advanceInfo.prevQuality = info.qualityLv;
                                model.advanceInfo.prevPower = info.power;
                                // The snapshot is taken before BuildBaseAttribute runs below.
                                model.advanceInfo.prevAttr = info.battleAttribute.Clone();
                                model.advanceInfo.heroInfo = info;
                                model.advanceInfo.compensationAttr = model.GetCompensationAttr(info.category,
                                                                                               heroInfo.quality_lv,
                                                                                               model.advanceInfo.
                                                                                                     prevQuality);
                            }
                            bool sendEvo = false;
                            if (heroInfo.star_lv > info.starLv)
                            {
                                sendEvo = true;
                                model.evolveInfo.prevAttr = info.battleAttribute.Clone();
                                model.evolveInfo.prevGrowAttr = info.heroTemplate.attribute_grow;
                                model.evolveInfo.heroInfo = info;
                            }
                            // Overwrites the progress fields and swaps in the template for the new
                            // star level, then rebuilds the base attributes. Skills are re-added
                            // only for the entries in skill_list.
                            info.level = heroInfo.level;
                            info.qualityLv = heroInfo.quality_lv;
                            info.starLv = heroInfo.star_lv;
                            info.exp = heroInfo.exp;
                            info.heroTemplate = ht;
                            model.BuildBaseAttribute(info);
                            foreach (var skillInfo in heroInfo.skill_list)
                            {
                                int skillId = model.GetHeroSkillId(heroInfo.template_id, skillInfo.skill_type);
                                SkillDescript sd =
                                    manager.templateManager.GetTemplate<SkillDescript>(skillId + string.Empty);
                                SkillTemplate st =
                                    manager.templateManager.GetTemplate<SkillTemplate>(skillId + string.Empty);
                                SkillData skillData =
                                    manager.templateManager.GetTemplate<SkillData>(skillId + "_" +
                                                                                            skillInfo.skill_lv);
                                info.AddSkillInfo(sd, skillData, st);
                            }
                            model.BuildSkillAttribute(info);
                            if (sendEvo)
                            {
                                ShowHeroEvolved();
                            }
                            // Advancing clears the hero's equipment and rebuilds the equipment
                            // attributes. When the new quality grants a skill, its name,
                            // description, icon and type are copied for the advance panel;
                            // otherwise the name and description are set to empty.
                            if (sendAdv)
                            {
                                info.ClearEquip();
                                model.BuildEquipAttribute(info);
                                QualityTemplate qT = model.GetQualityTemplate(info.qualityLv);
                                if (qT.get_skill_type > 0)
                                {
                                    HeroSkillInfo skillI = info.GetSkillInfo(qT.get_skill_type);
                                    model.advanceInfo.skillName = skillI.skillInfo.name;
                                    model.advanceInfo.skillDesc = skillI.skillInfo.description;
                                    model.advanceInfo.skillIcon = skillI.skillInfo.icon;
                                    model.advanceInfo.skillType = skillI.type;
                                }
                                else
                                {
                                    model.advanceInfo.skillName = string.Empty;
                                    model.advanceInfo.skillDesc = string.Empty;
                                }
                                ShowHeroAdvanced();
                            }
                        }
                    }
                }
                // Only the first reply after login does this. It clears the flag and asks for
                // equipment with hero_id 0, and the 13002 reply fills in every hero's gear.
                if (isLogin)
                {
                    isLogin = false;
                    cs_13002 cs = new cs_13002();
                    cs.hero_id = 0;
                    manager.socketManager.Send(13002, cs);
                }

                // Runs after every hero list reply, both at login and on later pushes.
                model.SortHero();
                CheckRedPointState();

                break;
            // Adds each equipment entry whose item template and owning hero both exist, then
            // rebuilds that hero's equipment attributes. The before/after animation only plays if
            // the info panel is open and the first entry was processed, comparing the hero's
            // attribute object against a clone taken before the add.
            case 13002:
                sc_13002 sc2 = (sc_13002) proto;
                BattleAttribute infoPrevAttr = null;
                BattleAttribute infoNewAttr = null;
                for (int i = 0; i < sc2.equip_list.Count; i++)
                {
                    equip_info equipInfo = sc2.equip_list[i];
                    ItemTemplate equipT = manager.templateManager.GetTemplate<ItemTemplate>(equipInfo.template_id + string.Empty);
                    if (equipT == null)
                    {
                        continue;
                    }
                    HeroInfo info = model.GetHeroInfo(equipInfo.hero_id);
                    if (info == null)
                    {
                        continue;
                    }
                    if (view != null && view.infoPanel.isShowing && i == 0)
                    {
                        infoPrevAttr = info.battleAttribute.Clone();
                        infoNewAttr = info.battleAttribute;
                    }
                    info.AddEquipInfo(equipInfo, equipT, model.GetEquipEnchantLimitLv(equipT.quality));
                    model.BuildEquipAttribute(info);
                }
                if (infoPrevAttr != null && infoNewAttr != null)
                {
                    view.infoPanel.heroPromote.ShowAttrChange(infoNewAttr, infoPrevAttr);
                    view.infoPanel.PlayWinAction();
                }
                CheckRedPointState();
                break;
            // Reply to the dress-equip request; it only reports failures.
            case 13003:
                sc_13003 sc13 = (sc_13003) proto;
                switch (sc13.@return)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("等级不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("没有装备");
                        break;
                    case 4:
                        GameUITools.ShowMsg("已经穿戴该装备");
                        break;
                }
                break;
            // Summon result; failures are reported by code.
            case 13004:
                sc_13004 sc3 = (sc_13004) proto;
                switch (sc3.@return)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("灵魂石不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("英雄已存在");
                        break;
                }
                break;
            // Advance result. Successful changes arrive through a 13001 push instead.
            case 13005:
                sc_13005 sc5 = (sc_13005) proto;
                switch (sc5.@return)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("金币不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("英雄装备不足");
                        break;
                    case 4:
                        GameUITools.ShowMsg("不能进阶");
                        break;
                    case 5:
                        GameUITools.ShowMsg("英雄不存在");
                        break;
                }
                break;
            // Evolve result; the new star level also arrives through 13001.
            case 13006:
                sc_13006 sc6 = (sc_13006) proto;
                switch (sc6.@return)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("金币不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("灵魂石不足");
                        break;
                    case 4:
                        GameUITools.ShowMsg("不能进化");
                        break;
                    case 5:
                        GameUITools.ShowMsg("英雄不存在");
                        break;
                }
                break;
            // Queues the new-hero panel with the given template and amount, unless a chest award
            // is pending.
            case 13007:
                sc_13007 sc7 = (sc_13007) proto;
                if (!chestModel.isWaitAwarding)
                {
                    model.OpenNewPanel(sc7.template_id, sc7.amount);
                }
                break;
            // Skill upgrade result. Code 6 is the team-level message.
            case 13010:
                sc_13010 sc10 = (sc_13010) proto;
                switch (sc10.@return)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("金币不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("技能点不足");
                        break;
                    case 4:
                        GameUITools.ShowMsg("技能未解锁");
                        break;
                    case 5:
                        GameUITools.ShowMsg("已经升到最高级");
                        break;
                    case 6:
                        GameUITools.ShowMsg("战队等级达到6级才可以升级技能");
                        break;
                }
                break;
            // Turns each hero in another player's detail into a HeroInfo and opens the
            // other-player hero panel with their nickname.
            case 10020:
                sc_10020 sc20 = (sc_10020) proto;
                List<HeroInfo> listhi = new List<HeroInfo>();
                foreach (var item in sc20.user_detail.hero_list)
                {
                    listhi.Add(model.CreateHeroInfo(item));
                }
                model.OpenOtherHeroMainPanel(listhi, sc20.user_detail.nick_name);
                
                break;
            // Result of the skill-point purchase sent in RequestBuySkillPoint.
            case 10023:
                sc_10023 sc23 = (sc_10023) proto;
                switch (sc23.result)
                {
                    case 0:
                        GameUITools.ShowMsg("失败");
                        break;
                    case 2:
                        GameUITools.ShowMsg("水晶不足");
                        break;
                    case 3:
                        GameUITools.ShowMsg("购买次数不足");
                        break;
                }
                break;
            // Builds the list of returned items from item templates keyed by item id and opens the
            // enchant-return panel. Nothing is shown for an empty list.
            case 13017:
                sc_13017 sc17 = (sc_13017) proto;
                if (sc17.item_list.Count > 0)
                {
                    BetterList<SimpleGoodsInfo> backs = new BetterList<SimpleGoodsInfo>();
                    foreach (var item in sc17.item_list)
                    {
                        SimpleGoodsInfo goods = new SimpleGoodsInfo();
                        ItemTemplate it = manager.templateManager.GetTemplate<ItemTemplate>(item.item_id + string.Empty);
                        goods.icon = it.icon;
                        goods.amount = item.amount;
                        goods.quality = it.quality;
                        goods.tId = it.template_id;
                        backs.Add(goods);
                    }
                    view.enchantBackPanel.Open(backs);
                }
                break;
        }
    }

    /// <summary>
    /// Hides the info panel while the evolve panel shows; OnHeroEvolveClosed turns it back on.
    /// </summary>
    private void ShowHeroEvolved()
    {
        if (view == null)
            return;
        view.infoPanel.gameObject.SetActive(false);
        view.evolvePanel.ShowEvolveInfo(model.evolveInfo);
    }

    private void ShowHeroAdvanced()
    {
        if (view != null)
            view.advancePanel.ShowAdvanceInfo(model.advanceInfo);
    }

    private void ShowEnchantBack()
    {
        if (view == null)
            return;
    }

    /// <summary>
    /// The optional Action in the event data is passed to the new-hero panel as its close callback.
    /// The first call loads the view and continues in the load callback; later calls reuse the
    /// loaded view.
    /// </summary>
    private void OpenView(IEvent e)
    {
        Action onClose = e.eventData as Action;
        if (view == null)
        {
            ViewUtils.LoadView("HeroView", "HeroViewAtlas", go =>
            {
                OpenViewResult(go, onClose);
            });
        }
        else
        {
            OpenViewResult(null, onClose);
        }
    }

    /// <summary>
    /// The first call attaches HeroView to the loaded object, installs it and wires the panel
    /// listeners. The panel to show is then picked from model.openPanel.
    /// </summary>
    private void OpenViewResult(GameObject obj = null, Action onClose = null)
    {
        if (view == null)
        {
            view = obj.AddComponent<HeroView>();
            view.Install();
            view.evolvePanel.AddEventListener("eventHeroEvolveClosed", OnHeroEvolveClosed);
            view.infoPanel.AddEventListener("eventPanelClose", OnInfoPanleClose);
            view.infoPanel.AddEventListener("evnetUseExpItem", OnUseExpItem);
            view.mainPanel.AddEventListener("eventClose", OnViewClose);
        }
        switch (model.openPanel)
        {
            case HeroView.Panel.mainPanel:
                view.mainPanel.Show();
                break;
            case HeroView.Panel.infoPanel:
                if (view.mainPanel.isShowing)
                {
                    view.mainPanel.ShowPanel(false);
                }
                if (model.heroInfo != null)
                {
                    view.infoPanel.Open(model.heroInfo);
                }
                break;
            // Takes the next queued new-hero entry, or a fresh HeroNewItem if the queue is empty.
            // Skill icons are gathered for every skill type. If the template is missing, a warning
            // is logged for non-zero ids and onClose is still called, so the caller's flow
            // continues.
            case HeroView.Panel.newPanel:
                if (!view.newPanel.isShowing)
                {
                    HeroNewItem hni = new HeroNewItem();
                    if (model.heroNewItems.Count != 0)
                    {
                        hni = model.heroNewItems.Dequeue();
                    }
                    HeroTemplate ht = model.GetHeroTemplate(hni.templateid);
                    if (ht != null)
                    {
                        int amount = HeroConst.SKILL_TYPE.Length;
                        int[] icons = new int[amount];
                        for (int i = 0; i < amount; i++)
                        {
                            SkillDescript sd = manager.templateManager.GetTemplate<SkillDescript>(model.GetHeroSkillId(ht.template_id, HeroConst.SKILL_TYPE[i]) + string.Empty);
                            icons[i] = sd.icon;
                        }
                        HeroInfo info = model.GetHeroInfoByTemplateId(ht.template_id);
                        view.newPanel.ShowHero(ht, icons, hni.soul_amount, onClose);
                    }
                    else
                    {
                        if (hni.templateid != 0)
                        {
                            DebugUtil.LogWarning("Hero Template is not exist: " + hni.templateid);
                        }
                        if (onClose != null)
                        {
                            onClose();
                        }
                    }
                }
                break;
            case HeroView.Panel.skillInfoPanel:
                break;
            // A hero the player does not own opens the gain panel with quality 1; an owned hero
            // uses its current quality.
            case HeroView.Panel.gainPanel:
                HeroInfo gainInfo = model.GetHeroInfoByTemplateId(model.gainId);
                if (gainInfo == null)
                {

                    view.gainWayPanel.Open(model.GetHeroTemplate(model.gainId), 1);
                }
                else
                {
                    view.gainWayPanel.Open(gainInfo.heroTemplate, gainInfo.qualityLv);
                }
                break;
        }
    }

    /// <summary>
    /// Queues the new-hero panel for a fixed template id with a soul amount of 0.
    /// </summary>
    private void ShowFirstHero(IEvent e)
    {
        model.OpenNewPanel(31011, 0);
    }

    /// <summary>
    /// Hides the gain, info and main panels if they are showing, but keeps the view loaded; only
    /// OnViewClose and a scene change dispose it.
    /// </summary>
    private void OnCloseView(IEvent e)
    {
        if (view == null)
        {
            return;
        }
        if (view.gainWayPanel.isShowing)
            view.gainWayPanel.Show(false);
        if (view.infoPanel.isShowing)
            view.infoPanel.Show(false);
        if (view.mainPanel.isShowing)
            view.mainPanel.Show(false);
    }

    /// <summary>
    /// Uses the Unity object truth test on view. When the info panel closes, the main panel is
    /// shown again if it was open.
    /// </summary>
    private void OnInfoPanleClose(IEvent e)
    {
        if (view && view.mainPanel.isShowing)
        {
            view.mainPanel.ShowPanel(true);
        }
    }

    private void OnHeroEvolveClosed(IEvent e)
    {
        view.infoPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// A skill at level 0 is shown with level-1 data, written into showSkillData. The panel shows
    /// or hides based on the string "True" in isShowing.
    /// </summary>
    private void OnSkillInfoPanel(IEvent e)
    {
        SkillInfoShow ssid = e.eventData as SkillInfoShow;
        SkillData sd = new SkillData();

        if (ssid.showSkillData.level == 0)
        {
            sd = model.GetSkillDataTemplate(ssid.showSkillData.templateId, 1);
            ssid.showSkillData.UpdateData(sd);
        }
        else
        {
            sd = model.GetSkillDataTemplate(ssid.showSkillData.templateId, ssid.showSkillData.level);
        }
        sd = model.GetSkillDataTemplate(ssid.showSkillData.templateId, ssid.showSkillData.level);
        SkillDescript sdes = model.GetSkillDescript(ssid.showSkillData.templateId);
        if (ssid.isShowing == "True")
        {
            view.skillInfoPanel.UpdateShow(true, ssid.vec3, ssid.showSkillData);
        }
        else
        {
            view.skillInfoPanel.UpdateShow(false, new Vector3());
        }
    }

    //处理使用经验道具的情况
    private void OnUseExpItem(IEvent e)
    {
        // The event data is the hero id. Checks run in order: experience over the limit, full
        // experience at the team level, no experience items, and then hero level against team
        // level.
        HeroInfo info = model.GetHeroInfo((long)e.eventData);
        if (info == null)
        {
            return;
        }

        // The experience cap comes from the hero's current level.
        int limit = model.GetHeroExpLimit(info.level);

        if (info.exp > limit)   //现有经验大于可加进程经验上限
        {
            GameUITools.ShowMsg("经验已满");
            return;
        }

        if (info.exp == limit && info.level == myUserInfo.teamLevel)   //英雄经验满，且 英雄等级= 战队等级
        {
            AlertContainer.ShowAlert("该英雄经验已满", null, null, false);
            return;
        }

        // Each row of EXP_ITEMS is treated as an item id in column 0 and experience per item in
        // column 1. Only the first three rows are counted here.
        if (bagModel.GetGoodsNum(HeroConst.EXP_ITEMS[0, 0]) == 0 &&  //道具数量为0
            bagModel.GetGoodsNum(HeroConst.EXP_ITEMS[1, 0]) == 0 &&
            bagModel.GetGoodsNum(HeroConst.EXP_ITEMS[2, 0]) == 0)
        {
            GameUITools.ShowMsg("您当前没有经验道具");
            return;
        }

        if (info.level <= myUserInfo.teamLevel)
        {
            AlertContainer.ShowAlert("立即[25fb06]提升英雄等级[-]，将自动消耗经验药！\n（优先使用低级经验药）", () =>
            {
                // Walks the item rows in order and counts items while the simulated experience has
                // not passed the limit. For example, with a limit of 100, experience 90 and three
                // items worth 20, one item is used (90 to 110) and the loop stops. A UseGoods call
                // is made for each row with a positive count.
                int curExp = (int)info.exp;

                for (int i = 0, max = HeroConst.EXP_ITEMS.GetLength(0); i < max; i++)
                {
                    if (curExp > limit)
                    {
                        break;
                    }
                    int amount = bagModel.GetGoodsNum(HeroConst.EXP_ITEMS[i, 0]); //拥有的数量
                    int count = 0;
                    for (int j = 0; j < amount; j++)
                    {
                        if (curExp > limit)
                        {
                            break;
                        }
                        count++;
                        curExp += HeroConst.EXP_ITEMS[i, 1];
                    }
                    if (count > 0)
                    {
                        long itemId = bagModel.GetGoodsInfo(HeroConst.EXP_ITEMS[i, 0]).itemInfo.item_id;
                        bagModel.UseGoods(info.id, itemId, count);
                    }
                }
            }, null, true);
        }
    }

    /// <summary>
    /// Turns main-view red point 8 on when any hero can be summoned or promoted, and off otherwise.
    /// </summary>
    private void CheckRedPointState()
    {
        if (CanCallHero() || CanPromoteHero())
        {
            mainViewModel.ShowRedPoint(8, true);
        }
        else
        {
            mainViewModel.ShowRedPoint(8, false);
        }
    }

    private void OnGoodsUpdate(IEvent e)
    {
        CheckRedPointState();
    }

    /// <summary>
    /// Returns true as soon as one hero template from the model's list has enough soul stones in
    /// the bag to meet its stone_amount.
    /// </summary>
    private bool CanCallHero()
    {
        List<HeroTemplate> noHeroLst = model.GetNoHeroTemplateList(0);
        foreach (HeroTemplate ht in noHeroLst)
        {
            if (bagModel.GetGoodsNum(ht.soul_stone) >= ht.stone_amount)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true on the first hero from the model's list that passes the promotion check.
    /// </summary>
    private bool CanPromoteHero()
    {
        List<HeroInfo> hLst = model.GetHeroInfoList(0);
        foreach (HeroInfo info in hLst)
        {
            if (CanPromoteHero(info))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A hero can be promoted in three ways: all equip places filled and quality below 10; enough
    /// soul stones for the next star and star below 5; or an empty place whose required equipment
    /// is in the bag or can be composed, and whose required hero level the hero meets.
    /// </summary>
    private bool CanPromoteHero(HeroInfo info)
    {
        if (info.equipedAmount >= HeroConst.EQUIP_PLACE.Length && info.qualityLv < 10)
        {
            return true;
        }
        if (bagModel.GetGoodsNum(info.heroTemplate.soul_stone) >= model.GetHeroStarUpStoneAmount(info.tId, info.starLv) && info.starLv < 5)
        {
            return true;
        }
        foreach (int place in HeroConst.EQUIP_PLACE)
        {
            if (info.GetEquipInfo(place) != null)
            {
                continue;
            }
            int id = model.GetHeroEquipId(info.tId, info.qualityLv, place);
            if (bagModel.GetGoodsNum(id) > 0 || bagModel.IsCanCompose(id, 1))
            {
                if (info.level >= BagModel.GetItemTemplate(id).hero_level)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
