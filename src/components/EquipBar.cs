/*
 * Fills a hero's equipment slots. For each place in HeroConst.EQUIP_PLACE, it finds the child
 * equip_<place>, adds an EquipItem on first use, and picks a state from the hero's equipment, bag
 * stock, composability and level. The required item for each place comes from the hero equip
 * template matching the hero's template and quality. The hero and bag models arrive by injection
 * and must be set before Show; GetEquipList and GetEquipItem read the items that Show has
 * gathered.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipBar : BaseView
{
    public string noneStateSpName;
    public string enableStateSpName;
    public string yieldStateSpName;
    public string composeStateSpName;

    private BetterList<EquipItem> list;

    bool isInit;
    HeroModel heroModel;
    BagModel bagModel;

    /// <summary>
    /// Runs once: it calls Start and creates the item list, so repeated Show calls keep using one
    /// list.
    /// </summary>
    void Init()
    {
        if(isInit)
        {
            return;
        }
        isInit = true;

        Start();
        list = new BetterList<EquipItem>();
    }

    public void Show(HeroInfo info)
    {
        Init();

        HeroEquipTemplate temp = heroModel.GetHeroEquipTemplate(info.heroTemplate.template_id, info.qualityLv);

        // Row i of the parsed equip_list pairs with EQUIP_PLACE[i], and column 1 of that row holds
        // the required item template id.
        string[,] temp1 = TemplateUtil.ParseFieldTo2DArray(temp.equip_list);

        for(int i = 0, count = HeroConst.EQUIP_PLACE.Length; i < count; i++)
        {
            int pos = HeroConst.EQUIP_PLACE[i];

            GameObject go = GameUITools.FindChild(this.gameObject, "equip_" + pos);
            if(go == null)
            {
                continue;
            }
            EquipItem equipItem = go.GetComponent<EquipItem>();
            if(equipItem == null)
            {
                // State sprite names are copied only when the component is first added, so later
                // changes to this bar's fields do not reach existing items.
                equipItem = go.AddComponent<EquipItem>();
                equipItem.yieldStateSpName = yieldStateSpName;
                equipItem.noneStateSpName = noneStateSpName;
                equipItem.enableStateSpName = enableStateSpName;
                equipItem.composeStateSpName = composeStateSpName;
            }

            // The IndexOf check keeps one list entry per item across repeated Show calls.
            if(list.IndexOf(equipItem) == -1)
            {
                list.Add(equipItem);
            }

            int templateId = int.Parse(temp1[i, 1]);
            ItemTemplate item = BagModel.GetItemTemplate(templateId);

            HeroEquipInfo equipInfo = info.GetEquipInfo(pos);

            if(equipInfo != null)
            {
                equipItem.Show(pos, EquipItem.EquipState.equiped, item.icon, equipInfo);
            }
            else
            {
                // Only the owner's heroes get actionable states; another player's hero shows every
                // unequipped slot as none. A bag copy takes precedence over composing, and either
                // becomes yield while the hero's level is below item.hero_level: e.g. level 20
                // with a bag copy of a level-30 item gives yield, and level 30 gives enable.
                if(info.isMine)
                {
                    if(bagModel.GetGoodsNum(templateId) > 0)
                    {
                        if(info.level < item.hero_level)
                        {
                            equipItem.Show(pos, EquipItem.EquipState.yield, item.icon);
                        }
                        else
                        {
                            equipItem.Show(pos, EquipItem.EquipState.enable, item.icon);
                        }
                    }
                    else if(bagModel.IsCanCompose(templateId, 1, true))
                    {
                        if(info.level < item.hero_level)
                        {
                            equipItem.Show(pos, EquipItem.EquipState.yield, item.icon);
                        }
                        else
                        {
                            equipItem.Show(pos, EquipItem.EquipState.compose, item.icon);
                        }
                    }
                    else
                    {
                        equipItem.Show(pos, EquipItem.EquipState.none, item.icon);
                    }
                }
                else
                {
                    equipItem.Show(pos, EquipItem.EquipState.none, item.icon);
                }
            }
        }
    }

    public BetterList<EquipItem> GetEquipList()
    {
        return list;
    }

    public EquipItem GetEquipItem(int place)
    {
        foreach(EquipItem equipItem in list)
        {
            if(equipItem.place == place)
            {
                return equipItem;
            }
        }
        return null;
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.hero; }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        heroModel = modelI as HeroModel;
    }

    public override int[] OtherModelId
    {
        get { return new int[] { (int)EnumModel.Id.bag }; }
    }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        // Index 0 matches the single id listed in OtherModelId.
        bagModel = modelsI[0] as BagModel;
    }
}
