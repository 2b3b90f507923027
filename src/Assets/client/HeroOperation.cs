/*
 * Shows a hero's introduction, its three growth rates and a grid of battle attributes, and keeps
 * them current while open. Open finds all labels once through Init, fills every row, then
 * subscribes to the hero's star-level and attribute-change events; Close removes those
 * subscriptions and hides the panel, so each Open should be paired with a Close. Each attribute
 * row is filled through reflection: the attribute's name selects a BattleAttribute property to
 * read and the t_ and txt_ fields to write, so those field names must match the names
 * AttributeUtil returns.
 */
using Battle;
using System;
using System.Reflection;
using UnityEngine;

public class HeroDetailPanel : MonoBehaviour
{
    /// <summary>
    /// Color tag placed before the equipment plus skill bonus.
    /// </summary>
    private const string color = "[25fb06]";
    /// <summary>
    /// Color tag placed before the rune bonus.
    /// </summary>
    private const string color2 = "[ff0000]";

    private UILabel txtIntro;

    private UILabel txtStrengthGrow;
    private UILabel txtInteligenceGrow;
    private UILabel txtAgilityGrow;

    /// <summary>
    /// Value labels, found by reflection in ShowAttributeText as "txt_" plus the attribute name;
    /// renaming one makes GetField return null there.
    /// </summary>
    private UILabel txt_strength;
    private UILabel txt_inteligence;
    private UILabel txt_agility;
    private UILabel txt_hp;
    private UILabel txt_physical_attack;
    private UILabel txt_magical_attack;
    private UILabel txt_physical_def;
    private UILabel txt_magical_def;
    private UILabel txt_physical_critical;
    private UILabel txt_dodge;
    private UILabel txt_fury_recovery;
    private UILabel txt_fury_save;
    private UILabel txt_heal;
    private UILabel txt_hp_recovery;
    private UILabel txt_lifesteal;
    private UILabel txt_magical_critical;
    private UILabel txt_magical_piercing;
    private UILabel txt_physical_piercing;

    /// <summary>
    /// Row labels under the grid; each holds its value label as a child and is hidden when its
    /// attribute totals zero or less.
    /// </summary>
    private UILabel t_StrengthGrow;
    private UILabel t_InteligenceGrow;
    private UILabel t_AgilityGrow;
    private UILabel t_strength;
    private UILabel t_inteligence;
    private UILabel t_agility;
    private UILabel t_hp;
    private UILabel t_physical_attack;
    private UILabel t_magical_attack;
    private UILabel t_physical_def;
    private UILabel t_magical_def;
    private UILabel t_physical_critical;
    private UILabel t_dodge;
    private UILabel t_fury_recovery;
    private UILabel t_fury_save;
    private UILabel t_heal;
    private UILabel t_hp_recovery;
    private UILabel t_lifesteal;
    private UILabel t_magical_critical;
    private UILabel t_magical_piercing;
    private UILabel t_physical_piercing;

    private UIGrid gameUiGrid;
    /// <summary>
    /// The hero whose events are subscribed; Close uses it to unsubscribe and then clears it.
    /// </summary>
    private HeroInfo heroInfo;
    private bool isInit;

    private void Init()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        // Lookups go from Scroll View to panel to the grid, whose rows each hold one value label.
        GameObject pannel = GameUITools.FindChild(gameObject, "Scroll View");
        pannel = GameUITools.FindChild(pannel.gameObject, "panel");
        txtIntro = GameUITools.FindChild<UILabel>(pannel, "txt_intro");
        gameUiGrid = GameUITools.FindChild<UIGrid>(pannel, "GameObject");

        t_StrengthGrow = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "ta_strengthGrow");
        t_InteligenceGrow = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tb_inteligenceGrow");
        t_AgilityGrow = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tc_agilityGrow");
        t_strength = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "td_strength");
        t_inteligence = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "te_inteligence");
        t_agility = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tf_agility");
        t_hp = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tg_hp");
        t_physical_attack = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "th_physical_attack");
        t_magical_attack = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "ti_magical_attack");
        t_physical_def = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tj_physical_def");
        t_magical_def = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tk_magical_def");
        t_physical_critical = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tl_physical_critical");
        t_dodge = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tp_dodge");
        t_fury_recovery = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "to_fury_recovery");
        t_fury_save = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tu_fury_save");
        t_heal = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tt_heal");
        t_hp_recovery = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tn_hp_recovery");
        t_lifesteal = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "ts_lifesteal");
        t_magical_critical = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tm_magical_critical");
        t_magical_piercing = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tr_magical_piercing");
        t_physical_piercing = GameUITools.FindChild<UILabel>(gameUiGrid.gameObject, "tq_physical_piercing");

        // Each value label is searched under its own row, so hiding a row also hides its value.
        txtStrengthGrow = GameUITools.FindChild<UILabel>(t_StrengthGrow.gameObject, "txt_strengthGrow");
        txtInteligenceGrow = GameUITools.FindChild<UILabel>(t_InteligenceGrow.gameObject, "txt_inteligenceGrow");
        txtAgilityGrow = GameUITools.FindChild<UILabel>(t_AgilityGrow.gameObject, "txt_agilityGrow");
        txt_strength = GameUITools.FindChild<UILabel>(t_strength.gameObject, "txt_strength");
        txt_inteligence = GameUITools.FindChild<UILabel>(t_inteligence.gameObject, "txt_inteligence");
        txt_agility = GameUITools.FindChild<UILabel>(t_agility.gameObject, "txt_agility");
        txt_hp = GameUITools.FindChild<UILabel>(t_hp.gameObject, "txt_hp");
        txt_physical_attack = GameUITools.FindChild<UILabel>(t_physical_attack.gameObject, "txt_physical_attack");
        txt_magical_attack = GameUITools.FindChild<UILabel>(t_magical_attack.gameObject, "txt_magical_attack");
        txt_physical_def = GameUITools.FindChild<UILabel>(t_physical_def.gameObject, "txt_physical_def");
        txt_magical_def = GameUITools.FindChild<UILabel>(t_magical_def.gameObject, "txt_magical_def");
        txt_physical_critical = GameUITools.FindChild<UILabel>(t_physical_critical.gameObject, "txt_physical_critical");
        txt_dodge = GameUITools.FindChild<UILabel>(t_dodge.gameObject, "txt_dodge");
        txt_fury_recovery = GameUITools.FindChild<UILabel>(t_fury_recovery.gameObject, "txt_fury_recovery");
        txt_fury_save = GameUITools.FindChild<UILabel>(t_fury_save.gameObject, "txt_fury_save");
        txt_heal = GameUITools.FindChild<UILabel>(t_heal.gameObject, "txt_heal");
        txt_hp_recovery = GameUITools.FindChild<UILabel>(t_hp_recovery.gameObject, "txt_hp_recovery");
        txt_lifesteal = GameUITools.FindChild<UILabel>(t_lifesteal.gameObject, "txt_lifesteal");
        txt_magical_critical = GameUITools.FindChild<UILabel>(t_magical_critical.gameObject, "txt_magical_critical");
        txt_magical_piercing = GameUITools.FindChild<UILabel>(t_magical_piercing.gameObject, "txt_magical_piercing");
        txt_physical_piercing = GameUITools.FindChild<UILabel>(t_physical_piercing.gameObject, "txt_physical_piercing");
    }

    public void Open(HeroInfo info)
    {
        gameObject.SetActive(true);
        this.Init();
        heroInfo = info;
        
        txtIntro.text = info.heroTemplate.introduction;
        // Growth rates come from the template, so they are redrawn on star updates and not on
        // attribute changes.
        ShowGrowAttrText();
        // Each id is cast to AttributeUtil.Attribute and drawn as one row; id 4 is not among them.
        ShowAttributeText(1);
        ShowAttributeText(2);
        ShowAttributeText(3);
        ShowAttributeText(5);
        ShowAttributeText(6);
        ShowAttributeText(7);
        ShowAttributeText(8);
        ShowAttributeText(9);
        ShowAttributeText(10);
        ShowAttributeText(14);
        ShowAttributeText(15);
        ShowAttributeText(11);
        ShowAttributeText(17);
        ShowAttributeText(12);
        ShowAttributeText(13);
        ShowAttributeText(16);
        ShowAttributeText(18);
        ShowAttributeText(19);
        // Asks the grid to lay out again after rows were shown or hidden.
        gameUiGrid.repositionNow = true;
        // Subscriptions made here are removed only in Close, which needs heroInfo to still point
        // at this hero.
        heroInfo.AddEventListener("starLvUpdate", OnStarLvUpdate);
        heroInfo.battleAttribute.AddEventListener("attributeChange", OnAttributeUpdate);
    }

    public void Close()
    {
        // Guarded so Close does nothing to listeners when no hero is open, including a second
        // Close.
        if (heroInfo != null)
        {
            heroInfo.RemoveEventListener("starLvUpdate", OnStarLvUpdate);
            heroInfo.battleAttribute.RemoveEventListener("attributeChange", OnAttributeUpdate);
            heroInfo = null;
        }
        // Unity's overloaded null check is false for a destroyed object, so a panel already torn
        // down is skipped.
        if (gameObject != null)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnStarLvUpdate(Interface.Base.IEvent e)
    {
        ShowGrowAttrText();
    }

    private void OnAttributeUpdate(Interface.Base.IEvent e)
    {
        // The event carries the attribute type id as a boxed int; any other payload makes the cast
        // throw.
        int type = (int)e.eventData;
        ShowAttributeText(type);
    }

    private void ShowGrowAttrText()
    {
        // "f2" gives two decimals, so 1.5 becomes "1.50".
        txtStrengthGrow.text = AttributeUtil.GetAttributeValue(heroInfo.heroTemplate.attribute_grow, AttributeUtil.Attribute.strength).ToString("f2");
        txtInteligenceGrow.text = AttributeUtil.GetAttributeValue(heroInfo.heroTemplate.attribute_grow, AttributeUtil.Attribute.inteligence).ToString("f2");
        txtAgilityGrow.text = AttributeUtil.GetAttributeValue(heroInfo.heroTemplate.attribute_grow, AttributeUtil.Attribute.agility).ToString("f2");
    }

    private void ShowAttributeText(int type)
    {
        // The attribute name drives three reflective lookups, so AttributeUtil's name, the
        // BattleAttribute property and both field suffixes must agree exactly.
        string attrName = AttributeUtil.GetAttributeName((AttributeUtil.Attribute)type);
        PropertyInfo pro = typeof(BattleAttribute).GetProperty(attrName);
        // The cast assumes a float property; equipment and skill values are then summed into one
        // bonus.
        float baseValue = (float)pro.GetValue(heroInfo.baseAttribute, null);
        float equipValue = (float)pro.GetValue(heroInfo.equipAttribute, null) + (float)pro.GetValue(heroInfo.skillAttribute, null);
        float runeValue = (float)pro.GetValue(heroInfo.runeAttribute, null);

        // NaN readings count as 0 so they neither print nor keep a row visible.
        baseValue = float.IsNaN(baseValue) ? 0 : baseValue;
        equipValue = float.IsNaN(equipValue) ? 0 : equipValue;
        runeValue = float.IsNaN(runeValue) ? 0 : runeValue;

        // Only non-public instance fields are searched, matching the private t_ and txt_ fields
        // above.
        FieldInfo attrObj = this.GetType().GetField("t_" + attrName, BindingFlags.Instance | BindingFlags.NonPublic);
        UILabel labelObj = attrObj.GetValue(this) as UILabel;
        FieldInfo txtObj = this.GetType().GetField("txt_" + attrName, BindingFlags.Instance | BindingFlags.NonPublic);
        UILabel valueObj = txtObj.GetValue(this) as UILabel;
        // Casts truncate toward zero. Example: base 120.7, equipment plus skill 30.2 and rune 0
        // give "120 " plus color, then "+30", with no rune part.
        string str = (int)baseValue + string.Empty;
        if (equipValue > 0)
        {
            str += " " + color + "+" + (int)equipValue;
        }
        if (runeValue > 0)
        {
            // "[-]" closes the first color before the rune color starts.
            str += " [-]" + color2 + "+" + (int)runeValue;
        }
        valueObj.text = str;
        // The row shows when the three parts sum above 0; a negative bonus counts in the sum but
        // is never printed.
        labelObj.gameObject.SetActive(baseValue + equipValue + runeValue > 0);
    }
}
