/*
 * Shows where a hero's soul stones can be gained: a popup that fills up to three slots with
 * instances from the hero template's source list and, on a slot click, opens that instance's block
 * panel. Open runs the one-time Init, shows the stone count against the amount needed, then walks
 * the source list to fill the slots, storing each shown instance in its. OnClick relies on its
 * staying aligned with the visible slots. The bag, instance, guide and hero models arrive through
 * InjectOtherModels, and the first Init registers the panel with the guide manager.
 */
using Interface.Base;
using Battle;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 英雄获取途径面板
/// </summary>
public class HeroGainWay : PopContainer, IGuideView
{
    private UILabel txtName;
    private UILabel txtNum;
    private GameObject head;
    private GuideModel guideModel;

    private HeroTemplate heroTemplate;

    /// <summary>
    /// Guards Init so child lookups, click handlers and guide registration happen once, even though
    /// Open calls Init on every opening.
    /// </summary>
    private bool isInit;
    private BagModel bagModel;
    private InstanceModel instanceModel;
    private HeroModel heroModel;
    /// <summary>
    /// Instances shown in the slots, in slot order; index i matches slot "item_i" because the
    /// visible slots always form an unbroken run starting at item_0.
    /// </summary>
    private BetterList<InstanceTemplate> its = new BetterList<InstanceTemplate>();

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        base.Start();
        coverPanel.alpha = 0.1f;
        txtName = GameUITools.FindChild<UILabel>(gameObject, "txt_name");
        txtNum = GameUITools.FindChild<UILabel>(gameObject, "txt_num");
        head = GameUITools.FindChild(gameObject, "icon");
        for (int i = 0; i < 3; i++)
        {
            GameObject item = FindChild("item_" + i);
            UIEventListener.Get(item).onClick = OnClick;
        }
        GameObject go = GameUITools.FindChild(gameObject, "btn_back");
        UIEventListener.Get(go).onClick = OnClose;
        RegisterGuidePanel();
    }

    protected void OnClose(GameObject go = null)
    {
        base.OnClose(go);
        // Unlike OnCoverPanel, closing through the back button also asks the guide model to
        // recheck the state of the panel keyed "HeroInfoPanel".
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroInfoPanel"));
    }

    public void Open(HeroTemplate ht, int qualityLv = 1)
    {
        Init();
        Show(true);
        // Cleared before refilling so that entries from an earlier hero cannot reach OnClick.
        its.Clear();
        heroTemplate = ht;
        txtName.text = ht.name;

        int num = bagModel.GetGoodsNum(ht.soul_stone);
        HeroInfo hero = heroModel.GetHeroInfoByTemplateId(ht.template_id);
        // A hero the player does not own needs the template's stone_amount; an owned hero needs
        // the star-up amount for the template's star level.
        int needStoneNum = hero == null ? ht.stone_amount : heroModel.GetHeroStarUpStoneAmount(ht.template_id, ht.star_level);
        string txt = num < needStoneNum ? "([25fb05]" : "([00ff00]";
        // Example: 12 stones against 30 needed picks the first color tag and gives "(12[-]/30)"; a
        // need of 0 shows MAX in place of the number.
        txtNum.text = txt + num + "[-]/" + (needStoneNum == 0 ? "MAX" : (needStoneNum + string.Empty)) + ")";
        HeroHelper.ShowHeroIcon(head, ht.icon, false, qualityLv, 0, 0);

        // start is shared by all three slots, so each slot resumes scanning where the previous one
        // stopped and no entry is shown twice.
        int start = 0;
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Find("item_" + i);
            InstanceTemplate it = null;
            // Skips ids whose template is missing or whose challenge_times is -1; once the list
            // runs out, it stays null and every later slot is hidden.
            while (start < ht.stone_from_1dList.Count)
            {
                // int.Parse throws on an entry that is not a plain integer.
                int instanceId = int.Parse(ht.stone_from_1dList[start]);
                it = instanceModel.GetInstanceTemplate(instanceId);
                start++;
                if (it != null && it.challenge_times != -1)
                {
                    break;
                }
            }
            if (it != null && it.challenge_times != -1)
            {
                item.SetActive(true);
                UILabel txt1 = GameUITools.FindChild<UILabel>(item, "txt_1");
                txt = "第" + it.charter + "章";
                // Only instance_type 1 gets the extra label and the remaining-attempts text.
                if (it.instance_type == 1)
                {
                    txt += "    [ff0000]精英[-] ";
                    int times = instanceModel.GetInstanceLeftChallengeTimes(it.instance_id);
                    // -1 from the instance model means the instance is not open; int.MaxValue
                    // means unlimited, and then no count is appended.
                    if (times == -1)
                    {
                        txt += "   [ff0000]未开启";
                    }
                    else if (times != int.MaxValue) // 无限次
                    {
                        txt += times > 0 ? " （[00ff00]" : "（[ff0000]";
                        txt = txt + times + "[-]/" + it.challenge_times + "）";
                    }
                }
                txt1.text = txt;
                UILabel txt2 = GameUITools.FindChild<UILabel>(item, "txt_2");
                txt2.text = it.name;
                UISprite icon = GameUITools.FindChild<UISprite>(item, "icon");
                icon.spriteName = it.icon + string.Empty;
                its.Add(it);
            }
            else
            {
                item.SetActive(false);
            }
        }
        // The "txt_no" hint shows only when no slot was filled.
        GameUITools.FindChild(gameObject, "txt_no").SetActive(its.size <= 0);
    }

    private void OnClick(GameObject go)
    {
        // Slot names are "item_" plus one digit, so the character at index 5 is the slot index;
        // "item_2" gives 2.
        int index = int.Parse(go.name.Substring(5, 1));
        InstanceTemplate it = its[index];
        if (it == null)
        {
            GameUITools.ShowMsg("副本不存在");
            return;
        }
        // A template can exist without instance info for the player; that case is treated as not
        // opened and the panel stays up.
        if (instanceModel.GetInstanceInfo(it.instance_id) == null)
        {
            GameUITools.ShowMsg("副本未开启");
            return;
        }
        // The popup hides itself before handing over to the block panel for the chosen chapter,
        // type and id.
        Show(false);
        instanceModel.OpenBlockPanel(it.charter, it.instance_type, it.instance_id);
    }

    protected override void ToShow()
    {
        isShowTweenDown = true;

        isShowCoverPanel = true;

        base.ToShow();
    }

    /// <summary>
    /// Waits delay seconds on a coroutine, then sends the same guide state check as
    /// CheckGuideState.
    /// </summary>
    private IEnumerator DelayCheckGuideState(float delay)
    {
        yield return new WaitForSeconds(delay);
        CheckGuideState();
    }

    public override int[] OtherModelId
    {
        get
        {
            // The order here fixes the order of the list passed to InjectOtherModels.
            return new int[] { (int)EnumModel.Id.bag, (int)EnumModel.Id.instance, (int)EnumModel.Id.guide, (int)EnumModel.Id.hero };
        }
    }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        // Indices 0 to 3 follow OtherModelId: bag, instance, guide, hero.
        bagModel = modelsI[0] as BagModel;
        instanceModel = modelsI[1] as InstanceModel;
        guideModel = modelsI[2] as GuideModel;
        heroModel = modelsI[3] as HeroModel;
    }

    /// <summary>
    /// Clicking the cover only hides the panel and sends no guide event.
    /// </summary>
    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

    public GameObject GetElement(string key)
    {
        GameObject go = null;
        go = Find(key);
        return go;

    }

    public bool Showing()
    {
        return isShowing;
    }

    public void CheckGuideOnClose()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_CLOSE_GUIDE, null));
    }

    public void CheckGuideState()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "HeroGainWay"));
    }

    public void RegisterGuidePanel()
    {
        // Registered under "HeroGainWay", the same key CheckGuideState sends, so the guide manager
        // can find this panel.
        Singleton<GuideManager>.inst.SetGuidePanelByType("HeroGainWay", this);
    }
}
