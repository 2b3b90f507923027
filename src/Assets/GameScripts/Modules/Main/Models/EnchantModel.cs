/*
 * Enchant model that opens the hero-pick and main enchant panels. It builds the two enchant
 * requests, by money with consumed items or by diamond, and passes each as an event payload. Both
 * server replies are reduced to their return code and raised under one result event, so listeners
 * cannot tell which path produced it. Templates are looked up by quality in enchantTemplateDict,
 * which must be assigned before GetEnchantTemplate is called.
 */
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;

public class EnchantModel : EventDispatcher, IModel
{
    #region 常量
    public const string EVENT_OPEN_ENCHANT_VIEW = "EVENT_OPEN_ENCHANT_VIEW";
    public const string EVENT_ENCHANT_ITEM_BY_MONEY = "EVENT_ENCHANT_ITEM_BY_MONEY";
    public const string EVENT_ENCHANT_ITEM_BY_DIAMOND = "EVENT_ENCHANT_ITEM_BY_DIAMOND";
    public const string EVENT_ENCHANT_ENCHANT_RET = "EVENT_ENCHANT_ENCHANT_RET";
    #endregion

    #region 变量

    public Dictionary<string, object> enchantTemplateDict;
    #endregion

    #region 构造函数
    public EnchantModel()
    {

    }
    #endregion

    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.enchant; }
    }

    public void OpenEnchantHeroPanel()
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "enchantHeroPanel";
        DispatchEvent(new CustomEvent(EVENT_OPEN_ENCHANT_VIEW, viewInfo));
    }

    public void OpenEnchantMainPanel(HeroInfo heroInfo)
    {
        ViewInfo viewInfo = new ViewInfo();
        viewInfo.viewType = "enchantMainPanel";
        // The chosen hero travels as the view data.
        viewInfo.data = heroInfo;
        DispatchEvent(new CustomEvent(EVENT_OPEN_ENCHANT_VIEW, viewInfo));
    }

    public void EnchantItemByMoney(long equipId, long heroId, Dictionary<long, int> itemDict)
    {
        cs_13015 cs13015 = new cs_13015();
        cs13015.equip_id = equipId;
        cs13015.hero_id = heroId;
        // Adds one enchant_item per dictionary entry, with the key as item id and the value as
        // amount; an empty dictionary sends an empty list.
        foreach (KeyValuePair<long, int> pair in itemDict)
        {
            enchant_item e = new enchant_item();
            e.item_id = pair.Key;
            e.amount = pair.Value;
            cs13015.item_list.Add(e);
        }

        DispatchEvent(new CustomEvent(EVENT_ENCHANT_ITEM_BY_MONEY, cs13015));
    }

    public void EnchantItemByDiamond(long equipId, long heroId)
    {
        cs_13016 cs13016 = new cs_13016();
        cs13016.equip_id = equipId;
        cs13016.hero_id = heroId;
        DispatchEvent(new CustomEvent(EVENT_ENCHANT_ITEM_BY_DIAMOND, cs13016));
    }

    public void OnEnchantItemByMoney(sc_13015 sc13015)
    {
        int ret = sc13015.@return;
        DispatchEvent(new CustomEvent(EVENT_ENCHANT_ENCHANT_RET, ret));
    }

    public void OnEnchantItemByDiamond(sc_13016 sc13016)
    {
        int ret = sc13016.@return;
        DispatchEvent(new CustomEvent(EVENT_ENCHANT_ENCHANT_RET, ret));
    }

    public EnchantTemplate GetEnchantTemplate(int quality)
    {
        // Keys are the quality as text, so quality 3 looks up "3"; the direct cast expects an
        // EnchantTemplate under that key.
        string key = quality + string.Empty;
        if (enchantTemplateDict.ContainsKey(key))
        {
            return (EnchantTemplate)enchantTemplateDict[key];
        }
        return null;
    }
    #endregion
}
