
/// <summary>
/// Holds one hero's equipped item. The hero id, equipment id and place are fixed by the
/// constructor; the item template, enchant level and enchant experience can change later. The
/// template setter stores the new template only when none is held yet or the template_id differs.
/// Once a template is held, assigning null throws on value.template_id. enchantLevelLimit is a
/// plain public field.
/// </summary>
public class HeroEquipInfo
{
    private long _equipId;
    private long _heroId;
    private ItemTemplate _itemTemplate;
    private int _equipPlace;
    private int _enchantLevel;
    private int _enchantExp;
    public int enchantLevelLimit;

    public HeroEquipInfo(long heroId, long equipId, int place)
    {
        _heroId = heroId;
        _equipId = equipId;
        _equipPlace = place;
    }

    public long equipId
    {
        get { return _equipId; }
    }

    public long heroId
    {
        get { return _heroId; }
    }

    public ItemTemplate itemTemplate
    {
        get { return _itemTemplate; }
        set
        {
            if (_itemTemplate == null || _itemTemplate.template_id != value.template_id)
            {
                _itemTemplate = value;
            }
        }
    }

    public int equipPlace
    {
        get { return _equipPlace; }
    }

    public int enchantLevel
    {
        get { return _enchantLevel; }
        set
        {
            if (_enchantLevel != value)
            {
                _enchantLevel = value;
            }
        }
    }

    public int enchantExp
    {
        get { return _enchantExp; }
        set
        {
            if (_enchantExp != value)
            {
                _enchantExp = value;
            }
        }
    }
}
