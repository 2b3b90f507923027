/*
 * Holds one unit's battle attributes: three main attributes, derived combat stats, and integer
 * percentage bonuses kept in units of 1/10000. Most setters raise an ATTRIBUTE_CHANGE event
 * through the dispatcher base when they store a new value. Template text is parsed into
 * name/symbol/value rows and applied by reflection on property names, so data names must match the
 * public property names exactly. Flat changes to strength, agility or inteligence also feed
 * derived stats through a category-dependent conversion. '*' rows only accumulate percentages
 * until a Caculate method multiplies them in and resets them. Instances can be cloned, combined
 * with + and -, and copied to or from pb.battle_attribute.
 */
using Interface.Base;
using System;
using System.Reflection;

/// <summary>
/// Listeners subscribe to ATTRIBUTE_CHANGE on the EventDispatcher base; each event carries an
/// AttributeUtil.Attribute value naming the stat that changed.
/// </summary>
public class BattleAttribute : EventDispatcher
{
    /// <summary>
    /// This is the only event type the setters raise, so listeners tell stats apart by the
    /// AttributeUtil.Attribute payload rather than by event name.
    /// </summary>
    public const string ATTRIBUTE_CHANGE = "attributeChange";

    /// <summary>
    /// TransSecondAttribute compares these three values with the incoming attribute name, and
    /// CalcAttr passes that same name to GetProperty. Each value must therefore equal its property
    /// name, which is why INTELLIGENCE holds the single-l spelling used by the inteligence
    /// property.
    /// </summary>
    public const string STRENGTH = "strength";//自己属性中统一为strength
    public const string AGILITY = "agility";//自己属性中统一为agility
    public const string INTELLIGENCE = "inteligence";//自己属性中统一为inteligence
    /// <summary>
    /// The symbol column of a parsed row must equal one of these strings exactly, quote characters
    /// included. A row with any other symbol matches no case in CalcAttr and is skipped without
    /// error.
    /// </summary>
    public const string SYMBOL_PLUS = "'+'";
    public const string SYMBOL_REDU = "'-'";
    public const string SYMBOL_MULT = "'*'";

    /// <summary>
    /// Set only by the constructor and exposed read-only. TransSecondAttribute uses it to pick
    /// which main attribute adds physical attack: 1 uses strength, 2 uses the full agility branch,
    /// 3 uses inteligence. Any other value gets only the agility share that every category
    /// receives.
    /// </summary>
    private int _category;

    private float _strength;        //力量
    private float _agility;         //敏捷
    private float _inteligence;     //智力

    /// <summary>
    /// Kept separately from _hp, and nothing here clamps current_hp to hp.
    /// CaculateSecondPercentAttr scales each of the two by its own percentage.
    /// </summary>
    private float _current_hp;      //血量，战斗中记录的是当前血量
    private float _hp;              //血量上限
    private float _physical_attack; //物攻
    private float _magical_attack;  //魔攻
    private float _physical_def;    //物防
    private float _magical_def;     //魔抗

    private float _physical_critical; //物理暴击
    private float _magical_critical;  //魔法暴击
    private float _physical_piercing; //物理穿透
    private float _magical_piercing;  //魔法穿透

    private float _hp_recovery;     //生命恢复
    private float _fury_recovery;   //怒气恢复
    private float _dodge;           //闪躲
    private float _lifesteal;       //吸血

    private float _heal;            //治疗效果
    private float _fury_save;       //怒气保护

    /// <summary>
    /// These two percentage fields sit outside the regions. Unlike the other percent_ properties,
    /// their setters dispatch ATTRIBUTE_CHANGE, tagged with heal and fury_save respectively.
    /// </summary>
    private int _percent_heal;          //治疗效果
    private int _percent_fury_save;     //怒气保护

    private float _move_speed;          //移动速度
    private float _attack_speed;        //攻击速度

    #region 人物4维属性的加成率 对应 '*' 符号
    /// <summary>
    /// Percentages in units of 1/10000, so 1500 means +15%. '*' rows in CalcAttr add to them;
    /// CaculateMainPercentAttr multiplies them into the attributes and then sets them to zero.
    /// </summary>
    private int _percent_strength;
    private int _percent_agility;
    private int _percent_inteligence;
    #endregion

    #region 战斗属性的加成率 对应 '*'
    /// <summary>
    /// Same 1/10000 scale, consumed and zeroed by CaculateSecondPercentAttr. Their setters raise no
    /// change event, so listeners only see a bonus once it has been multiplied into its stat.
    /// </summary>
    private int _percent_current_hp;
    private int _percent_hp;
    private int _percent_physical_attack;
    private int _percent_magical_attack;
    private int _percent_physical_def;
    private int _percent_magical_def;

    private int _percent_physical_critical;
    private int _percent_magical_critical;
    private int _percent_physical_piercing;
    private int _percent_magical_piercing;

    private int _percent_hp_recovery;
    private int _percent_fury_recovery;
    private int _percent_dodge;
    private int _percent_lifesteal;

    private int _percent_move_speed;
    private int _percent_attack_speed;
    #endregion

    /// <summary>
    /// Category is fixed from here on. Every stat and percentage starts at the default zero, and no
    /// setter runs, so no event is raised for the initial values.
    /// </summary>
    public BattleAttribute(int category)
    {
        _category = category;
    }

    #region id
    public int category
    {
        get { return _category; }
    }
    #endregion

    #region 英雄4维属性

    public float strength
    {
        get { return _strength; }
        set
        {
            // An equal value raises nothing, so listeners see only real changes. The comparison is
            // exact float equality, so even a tiny rounding difference counts as a change and
            // dispatches.
            if (_strength != value)
            {
                _strength = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.strength));
            }
        }
    }

    public float agility
    {
        get { return _agility; }
        set
        {
            if (_agility != value)
            {
                _agility = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.agility));
            }
        }
    }

    public float inteligence
    {
        get { return _inteligence; }
        set
        {
            if (_inteligence != value)
            {
                _inteligence = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.inteligence));
            }
        }
    }

    /// <summary>
    /// A single-row form of AddRawAttribute with the same rules. The name must be a public property
    /// of this class, and the symbol must be one of the three quoted SYMBOL constants.
    /// </summary>
    public void AddAttrValue(string name, string symbol, float value, bool isTran = true)
    {
        CalcAttr(name, symbol, value, isTran);
    }

    /// <param name="isTrans"> 是否需要二级属性转换 </param>
    public void AddRawAttribute(string raw, bool isTrans = true)
    {
        // Null or empty text adds nothing. Otherwise each row needs at least three columns.
        // float.Parse reads the third column in the current culture and throws on non-numeric
        // text; rows before the failing one have already been applied.
        if (string.IsNullOrEmpty(raw))
        {
            return;
        }
        string[,] attrs = TemplateUtil.ParseFieldTo2DArray(raw);
        for (int i = 0; i < attrs.GetLength(0); ++i)
        {
            string attrName = attrs[i, 0];
            string attrSymbol = attrs[i, 1];
            string attrValue = attrs[i, 2];
            // Example: a row of strength, '+', 10 raises strength by 10 and, with isTrans true,
            // passes 10 to TransSecondAttribute. With isTrans false only strength moves.
            CalcAttr(attrName, attrSymbol, float.Parse(attrValue), isTrans);
        }
    }

    /// <summary>
    /// 向基础属性上添加属性
    /// </summary>
    /// <param name="isTrans"> 是否需要二级属性转换 </param>
    private void CalcAttr(string attrName, string symbol, float attrValue, bool isTrans = true)
    {
        // Each case looks the property up by name on the runtime type. An unknown name makes
        // GetProperty return null, so the next call throws. The casts unbox, so '+' and '-' need a
        // float property and '*' needs an int percent_ property.
        switch (symbol)
        {
            case SYMBOL_PLUS:
                {
                    PropertyInfo p = GetType().GetProperty(attrName);
                    float f = (float)p.GetValue(this, null);
                    p.SetValue(this, f + attrValue, null);
                    if (isTrans)
                    {
                        TransSecondAttribute(attrName, attrValue);
                    }
                    break;
                }
            case SYMBOL_REDU:
                {
                    PropertyInfo p = GetType().GetProperty(attrName);
                    float f = (float)p.GetValue(this, null);
                    p.SetValue(this, f - attrValue, null);
                    if (isTrans)
                    {
                        // The conversion receives the negated amount. A '-' row of 10 strength
                        // therefore changes derived stats by whatever the formulas return for -10.
                        TransSecondAttribute(attrName, -attrValue);
                    }
                    break;
                }
            case SYMBOL_MULT:
                {
                    // '*' rows never touch the stat itself and never run the conversion; they only
                    // add to percent_<name>. The cast truncates toward zero, so 1500.9 adds 1500
                    // (15%). The bonus shows up only when a Caculate method runs.
                    PropertyInfo p = GetType().GetProperty("percent_" + attrName);
                    int i = (int)p.GetValue(this, null);
                    p.SetValue(this, i + (int)attrValue, null);
                    break;
                }
        }
    }

    /// <summary>
    /// 成长属性直接设置属性
    /// </summary>
    public void AddGrowAttribute(string raw, int level)
    {
        // Unlike AddRawAttribute, this ignores the symbol column. Every row adds level times its
        // value to a float property and always runs the conversion. Example: strength with value
        // 2.5 at level 10 adds 25 to strength and passes 25 to TransSecondAttribute.
        if (string.IsNullOrEmpty(raw))
        {
            return;
        }
        string[,] attrs = TemplateUtil.ParseFieldTo2DArray(raw);
        for (int i = 0; i < attrs.GetLength(0); ++i)
        {
            string attrName = attrs[i, 0];
            string attrValue = attrs[i, 2];
            PropertyInfo p = GetType().GetProperty(attrName);
            float f = (float)p.GetValue(this, null);
            float value = level * float.Parse(attrValue);
            p.SetValue(this, f + value, null);
            TransSecondAttribute(attrName, value);
        }

    }

    /// <summary>
    /// 二级属性转化
    /// 物理攻击强化：基础值*职业系数*对应力量系数
    /// 魔法攻击强化：基础值*对应力量系数
    /// 物理防御强化：基础值*对应力量系数
    /// 魔法防御强化：基础值*对应力量系数
    /// </summary>
    private void TransSecondAttribute(string name, float value)
    {
        // Only the three main attribute names produce derived changes; every other name, including
        // derived and percent_ stats, falls through unchanged. The additions go through the
        // setters, so each derived stat that actually changes raises its own event.
        switch (name)
        {
            case STRENGTH:
                // Only category 1 turns strength into physical attack. Every category gets hp and
                // physical defence from strength.
                if (category == 1)
                {
                    physical_attack += AttributeFormula.CalcPhysicalAttack(value, 0f);
                }
                hp += AttributeFormula.CalcHp(value);
                physical_def += AttributeFormula.CalcPhysicalDef(value, 0f);
                break;
            case AGILITY:
                // Category 2 passes agility as both arguments to CalcPhysicalAttack. Every other
                // category still passes it as the second argument, with the first set to 0, so
                // agility adds physical attack for all categories.
                if (category == 2)
                {
                    physical_attack += AttributeFormula.CalcPhysicalAttack(value, value);
                }
                else
                {
                    physical_attack += AttributeFormula.CalcPhysicalAttack(0f, value);
                }
                physical_critical += AttributeFormula.CalcPhysicalCritical(value);
                break;
            case INTELLIGENCE:
                // Category 3 passes inteligence in the first argument slot, the same slot that
                // strength uses for category 1.
                if (category == 3)
                {
                    physical_attack += AttributeFormula.CalcPhysicalAttack(value, 0f);
                }
                magical_attack += AttributeFormula.CalcMagicalAttack(value);
                // Inteligence reaches physical defence through the second argument of
                // CalcPhysicalDef; strength's branch leaves that slot at 0.
                physical_def += AttributeFormula.CalcPhysicalDef(0f, value);
                magical_def += AttributeFormula.CalcMagicalDef(value);
                break;
        }

    }
    #endregion

    #region 战斗中属性
    public float current_hp
    {
        get { return _current_hp; }
        set
        {
            if (_current_hp != value)
            {
                _current_hp = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.current_hp));
            }
        }
    }
    public float hp
    {
        get { return _hp; }
        set
        {
            if (_hp != value)
            {
                _hp = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.hp));
            }
        }
    }
    public float physical_attack
    {
        get { return _physical_attack; }
        set
        {
            if (_physical_attack != value)
            {
                _physical_attack = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.physical_attack));
            }
        }
    }
    public float magical_attack
    {
        get { return _magical_attack; }
        set
        {
            if (_magical_attack != value)
            {
                _magical_attack = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.magical_attack));
            }
        }
    }
    public float physical_def
    {
        get { return _physical_def; }
        set
        {
            if (_physical_def != value)
            {
                _physical_def = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.physical_def));
            }
        }
    }
    public float magical_def
    {
        get { return _magical_def; }
        set
        {
            if (_magical_def != value)
            {
                _magical_def = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.magical_def));
            }
        }
    }
    public float physical_critical
    {
        get { return _physical_critical; }
        set
        {
            if (_physical_critical != value)
            {
                _physical_critical = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.physical_critical));
            }
        }
    }
    public float magical_critical
    {
        get { return _magical_critical; }
        set
        {
            if (_magical_critical != value)
            {
                _magical_critical = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.magical_critical));
            }
        }
    }
    public float physical_piercing
    {
        get { return _physical_piercing; }
        set
        {
            if (_physical_piercing != value)
            {
                _physical_piercing = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.physical_piercing));
            }
        }
    }
    public float magical_piercing
    {
        get { return _magical_piercing; }
        set
        {
            if (_magical_piercing != value)
            {
                _magical_piercing = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.magical_piercing));
            }
        }
    }
    public float hp_recovery
    {
        get { return _hp_recovery; }
        set
        {
            if (_hp_recovery != value)
            {
                _hp_recovery = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.hp_recovery));
            }
        }
    }
    public float fury_recovery
    {
        get { return _fury_recovery; }
        set
        {
            if (_fury_recovery != value)
            {
                _fury_recovery = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.fury_recovery));
            }
        }
    }
    public float dodge
    {
        get { return _dodge; }
        set
        {
            if (_dodge != value)
            {
                _dodge = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.dodge));
            }
        }
    }
    public float lifesteal
    {
        get { return _lifesteal; }
        set
        {
            if (_lifesteal != value)
            {
                _lifesteal = value;
            }
            
            // This event is raised on every assignment, even when the value is unchanged. So Clear
            // or Set on an unchanged lifesteal still notifies listeners.
            DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.lifesteal));
        }
    }

    public float heal
    {
        get { return _heal; }
        set
        {
            if (_heal != value)
            {
                _heal = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.heal));
            }
        }
    }
    public float fury_save
    {
        get { return _fury_save; }
        set
        {
            if (_fury_save != value)
            {
                _fury_save = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.fury_save));
            }
        }
    }


    public int percent_heal
    {
        get { return _percent_heal; }
        set
        {
            if (_percent_heal != value)
            {
                _percent_heal = value;
                // Reports under the heal id, the same id as the heal stat, so a listener cannot
                // tell a percentage change from a value change.
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.heal));
            }
        }
    }
    public int percent_fury_save
    {
        get { return _percent_fury_save; }
        set
        {
            if (_percent_fury_save != value)
            {
                _percent_fury_save = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.fury_save));
            }
        }
    }

    public float move_speed
    {
        get { return _move_speed; }
        set
        {
            if (_move_speed != value)
            {
                _move_speed = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.move_speed));
            }
        }
    }
    public float attack_speed
    {
        get { return _attack_speed; }
        set
        {
            if (_attack_speed != value)
            {
                _attack_speed = value;
                DispatchEvent(new CustomEvent(ATTRIBUTE_CHANGE, AttributeUtil.Attribute.attack_speed));
            }
        }
    }

    /// <summary>
    /// The percent_ setters from here down have no equality check and raise no event.
    /// </summary>
    public int percent_strength
    {
        get { return _percent_strength; }
        set { _percent_strength = value; }
    }
    public int percent_agility
    {
        get { return _percent_agility; }
        set { _percent_agility = value; }
    }
    public int percent_inteligence
    {
        get { return _percent_inteligence; }
        set { _percent_inteligence = value; }
    }

    public int percent_current_hp
    {
        get { return _percent_current_hp; }
        set { _percent_current_hp = value; }
    }
    public int percent_hp
    {
        get { return _percent_hp; }
        set { _percent_hp = value; }
    }
    public int percent_physical_attack
    {
        get { return _percent_physical_attack; }
        set { _percent_physical_attack = value; }
    }
    public int percent_magical_attack
    {
        get { return _percent_magical_attack; }
        set { _percent_magical_attack = value; }
    }
    public int percent_physical_def
    {
        get { return _percent_physical_def; }
        set { _percent_physical_def = value; }
    }
    public int percent_magical_def
    {
        get { return _percent_magical_def; }
        set { _percent_magical_def = value; }
    }
    public int percent_physical_critical
    {
        get { return _percent_physical_critical; }
        set { _percent_physical_critical = value; }
    }
    public int percent_magical_critical
    {
        get { return _percent_magical_critical; }
        set { _percent_magical_critical = value; }
    }
    public int percent_physical_piercing
    {
        get { return _percent_physical_piercing; }
        set { _percent_physical_piercing = value; }
    }
    public int percent_magical_piercing
    {
        get { return _percent_magical_piercing; }
        set { _percent_magical_piercing = value; }
    }
    public int percent_hp_recovery
    {
        get { return _percent_hp_recovery; }
        set { _percent_hp_recovery = value; }
    }
    public int percent_fury_recovery
    {
        get { return _percent_fury_recovery; }
        set { _percent_fury_recovery = value; }
    }
    public int percent_dodge
    {
        get { return _percent_dodge; }
        set { _percent_dodge = value; }
    }
    public int percent_lifesteal
    {
        get { return _percent_lifesteal; }
        set { _percent_lifesteal = value; }
    }
    public int percent_move_speed
    {
        get { return _percent_move_speed; }
        set { _percent_move_speed = value; }
    }
    public int percent_attack_speed
    {
        get { return _percent_attack_speed; }
        set { _percent_attack_speed = value; }
    }
    #endregion

    public BattleAttribute Clone()
    {
        // MemberwiseClone copies the fields directly, so no setter runs, no event fires and
        // category is kept. Reference-type fields, including any declared in EventDispatcher, end
        // up shared with the original rather than duplicated.
        return this.MemberwiseClone() as BattleAttribute;
    }

    /// <summary>
    /// 计算主属性加成  ------力量，智力，敏捷
    /// </summary>
    public void CaculateMainPercentAttr()
    {
        // Example: strength 200 with percent_strength 1500 becomes 200 * 1.15 = 230. The setter
        // runs, but TransSecondAttribute does not, so derived stats keep the values computed from
        // the unscaled attribute.
        strength *= 1 + this.percent_strength / 10000f;
        agility *= 1 + this.percent_agility / 10000f;
        inteligence *= 1 + this.percent_inteligence / 10000f;

        // Zeroing the percentages means a second call leaves the attributes as they are instead of
        // compounding the bonus.
        percent_strength = 0;
        percent_agility = 0;
        percent_inteligence = 0;
    }

    /// <summary>
    /// 计算二级属性加成
    /// </summary>
    public void CaculateSecondPercentAttr()
    {
        // Each stat is scaled by 1 + percent/10000 using its own percentage. A percentage of
        // -10000 drives the stat to 0, and anything lower flips its sign.
        current_hp *= 1 + this.percent_current_hp / 10000f;
        hp *= 1 + this.percent_hp / 10000f;
        physical_attack *= 1 + this.percent_physical_attack / 10000f;
        magical_attack *= 1 + this.percent_magical_attack / 10000f;
        physical_def *= 1 + this.percent_physical_def / 10000f;
        magical_def *= 1 + this.percent_magical_def / 10000f;
        physical_critical *= 1 + this.percent_physical_critical / 10000f;
        magical_critical *= 1 + this.percent_magical_critical / 10000f;
        physical_piercing *= 1 + this.percent_physical_piercing / 10000f;
        magical_piercing *= 1 + this.percent_magical_piercing / 10000f;
        hp_recovery *= 1 + this.percent_hp_recovery / 10000f;
        fury_recovery *= 1 + this.percent_fury_recovery / 10000f;
        dodge *= 1 + this.percent_dodge / 10000f;
        lifesteal *= 1 + this.percent_lifesteal / 10000f;
        heal *= 1 + this.percent_heal / 10000f;
        fury_save *= 1 + this.percent_fury_save / 10000f;
        move_speed *= 1 + this.percent_move_speed / 10000f;
        attack_speed *= 1 + this.percent_attack_speed / 10000f;

        // Resetting afterwards means each accumulated bonus is applied once. Main-attribute
        // percentages are not touched here; they belong to CaculateMainPercentAttr.
        percent_hp = 0;
        percent_current_hp = 0;
        percent_physical_attack = 0;
        percent_magical_attack = 0;
        percent_physical_def = 0;
        percent_magical_def = 0;
        percent_physical_critical = 0;
        percent_magical_critical = 0;
        percent_physical_piercing = 0;
        percent_magical_piercing = 0;
        percent_hp_recovery = 0;
        percent_fury_recovery = 0;
        percent_dodge = 0;
        percent_lifesteal = 0;
        percent_heal = 0;
        percent_fury_save = 0;
        percent_move_speed = 0;
        percent_attack_speed = 0;

    }

    public void Clear()
    {
        // Resets through the setters, so listeners hear about each stat that was non-zero, plus
        // lifesteal in every case. Category is left unchanged.
        strength = 0;
        agility = 0;
        inteligence = 0;

        hp = 0;
        current_hp = 0;
        physical_attack = 0;
        magical_attack = 0;
        physical_def = 0;
        magical_def = 0;

        physical_critical = 0;
        magical_critical = 0;
        physical_piercing = 0;
        magical_piercing = 0;

        hp_recovery = 0;
        fury_recovery = 0;
        dodge = 0;
        lifesteal = 0;
        heal = 0;
        fury_save = 0;
        move_speed = 0;
        attack_speed = 0;

        percent_strength = 0;
        percent_agility = 0;
        percent_inteligence = 0;

        percent_hp = 0;
        percent_current_hp = 0;
        percent_physical_attack = 0;
        percent_magical_attack = 0;
        percent_physical_def = 0;
        percent_magical_def = 0;

        percent_physical_critical = 0;
        percent_magical_critical = 0;
        percent_physical_piercing = 0;
        percent_magical_piercing = 0;

        percent_hp_recovery = 0;
        percent_fury_recovery = 0;
        percent_dodge = 0;
        percent_lifesteal = 0;
        percent_heal = 0;
        percent_fury_save = 0;
        percent_move_speed = 0;
        percent_attack_speed = 0;


    }

    public void Set(BattleAttribute ba)
    {
        // Copies every value and percentage except category, through the setters, so only
        // differing fields raise events. Because hp is written before current_hp, a listener on hp
        // sees the new maximum while current_hp still holds the old value.
        strength = ba.strength;
        agility = ba.agility;
        inteligence = ba.inteligence;
        hp = ba.hp;
        current_hp = ba.current_hp;
        physical_attack = ba.physical_attack;
        magical_attack = ba.magical_attack;
        physical_def = ba.physical_def;
        magical_def = ba.magical_def;

        physical_critical = ba.physical_critical;
        magical_critical = ba.magical_critical;
        physical_piercing = ba.physical_piercing;
        magical_piercing = ba.magical_piercing;

        hp_recovery = ba.hp_recovery;
        fury_recovery = ba.fury_recovery;
        dodge = ba.dodge;
        lifesteal = ba.lifesteal;
        heal = ba.heal;
        fury_save = ba.fury_save;
        move_speed = ba.move_speed;
        attack_speed = ba.attack_speed;

        percent_strength = ba.percent_strength;
        percent_agility = ba.percent_agility;
        percent_inteligence = ba.percent_inteligence;

        percent_hp = ba.percent_hp;
        percent_current_hp = ba.percent_current_hp;
        percent_physical_attack = ba.percent_physical_attack;
        percent_magical_attack = ba.percent_magical_attack;
        percent_physical_def = ba.percent_physical_def;
        percent_magical_def = ba.percent_magical_def;

        percent_physical_critical = ba.percent_physical_critical;
        percent_magical_critical = ba.percent_magical_critical;
        percent_physical_piercing = ba.percent_physical_piercing;
        percent_magical_piercing = ba.percent_magical_piercing;

        percent_hp_recovery = ba.percent_hp_recovery;
        percent_fury_recovery = ba.percent_fury_recovery;
        percent_dodge = ba.percent_dodge;
        percent_lifesteal = ba.percent_lifesteal;
        percent_heal = ba.percent_heal;
        percent_fury_save = ba.percent_fury_save;
        percent_move_speed = ba.percent_move_speed;
        percent_attack_speed = ba.percent_attack_speed;
    }

    public void Set(pb.battle_attribute ba)
    {
        // Only the flat stats are taken from the message; every percentage field keeps its current
        // value.
        strength = ba.strength;
        agility = ba.agility;
        inteligence = ba.inteligence;
        hp = ba.hp;
        current_hp = ba.current_hp;
        physical_attack = ba.physical_attack;
        magical_attack = ba.magical_attack;
        physical_def = ba.physical_def;
        magical_def = ba.magical_def;

        physical_critical = ba.physical_critical;
        magical_critical = ba.magical_critical;
        physical_piercing = ba.physical_piercing;
        magical_piercing = ba.magical_piercing;

        hp_recovery = ba.hp_recovery;
        fury_recovery = ba.fury_recovery;
        dodge = ba.dodge;
        lifesteal = ba.lifesteal;
        heal = ba.heal;
        fury_save = ba.fury_save;
        move_speed = ba.move_speed;
        attack_speed = ba.attack_speed;
    }

    public void SetProto(pb.battle_attribute ba)
    {
        // The casts truncate toward zero, so 12.9 is sent as 12 and -3.7 as -3. Percentages are
        // not written to the message.
        ba.strength = (int)strength;
        ba.agility = (int)agility;
        ba.inteligence = (int)inteligence;
        ba.hp = (int)hp;
        ba.current_hp = (int)current_hp;
        ba.physical_attack = (int)physical_attack;
        ba.magical_attack = (int)magical_attack;
        ba.physical_def = (int)physical_def;
        ba.magical_def = (int)magical_def;

        ba.physical_critical = (int)physical_critical;
        ba.magical_critical = (int)magical_critical;
        ba.physical_piercing = (int)physical_piercing;
        ba.magical_piercing = (int)magical_piercing;

        ba.hp_recovery = (int)hp_recovery;
        ba.fury_recovery = (int)fury_recovery;
        ba.dodge = (int)dodge;
        ba.lifesteal = (int)lifesteal;
        ba.heal = (int)heal;
        ba.fury_save = (int)fury_save;
        ba.move_speed = (int)move_speed;
        ba.attack_speed = (int)attack_speed;
    }
    public static BattleAttribute operator +(BattleAttribute a, BattleAttribute b)
    {
        // Returns a new object that takes a's category and ignores b's, leaving both operands
        // unchanged. Each field is the field-by-field sum. A null operand throws when its members
        // are read.
        return new BattleAttribute(a.category)
        {
            strength = a.strength + b.strength,
            agility = a.agility + b.agility,
            inteligence = a.inteligence + b.inteligence,
            hp = a.hp + b.hp,
            current_hp = a.current_hp + b.current_hp,
            physical_attack = a.physical_attack + b.physical_attack,
            magical_attack = a.magical_attack + b.magical_attack,
            physical_def = a.physical_def + b.physical_def,
            magical_def = a.magical_def + b.magical_def,
            physical_critical = a.physical_critical + b.physical_critical,
            magical_critical = a.magical_critical + b.magical_critical,
            physical_piercing = a.physical_piercing + b.physical_piercing,
            magical_piercing = a.magical_piercing + b.magical_piercing,
            hp_recovery = a.hp_recovery + b.hp_recovery,
            fury_recovery = a.fury_recovery + b.fury_recovery,
            dodge = a.dodge + b.dodge,
            lifesteal = a.lifesteal + b.lifesteal,
            heal = a.heal + b.heal,
            fury_save = a.fury_save + b.fury_save,
            move_speed = a.move_speed + b.move_speed,
            attack_speed = a.attack_speed + b.attack_speed,

            percent_strength = a.percent_strength + b.percent_strength,
            percent_agility = a.percent_agility + b.percent_agility,
            percent_inteligence = a.percent_inteligence + b.percent_inteligence,
            percent_hp = a.percent_hp + b.percent_hp,
            percent_current_hp = a.percent_current_hp + b.percent_current_hp,
            percent_physical_attack = a.percent_physical_attack + b.percent_physical_attack,
            percent_magical_attack = a.percent_magical_attack + b.percent_magical_attack,
            percent_physical_def = a.percent_physical_def + b.percent_physical_def,
            percent_magical_def = a.percent_magical_def + b.percent_magical_def,
            percent_physical_critical = a.percent_physical_critical + b.percent_physical_critical,
            percent_magical_critical = a.percent_magical_critical + b.percent_magical_critical,
            percent_physical_piercing = a.percent_physical_piercing + b.percent_physical_piercing,
            percent_magical_piercing = a.percent_magical_piercing + b.percent_magical_piercing,
            percent_hp_recovery = a.percent_hp_recovery + b.percent_hp_recovery,
            percent_fury_recovery = a.percent_fury_recovery + b.percent_fury_recovery,
            percent_dodge = a.percent_dodge + b.percent_dodge,
            percent_lifesteal = a.percent_lifesteal + b.percent_lifesteal,
            percent_heal = a.percent_heal + b.percent_heal,
            percent_fury_save = a.percent_fury_save + b.percent_fury_save,
            percent_move_speed = a.percent_move_speed + b.percent_move_speed,
            percent_attack_speed = a.percent_attack_speed + b.percent_attack_speed
        };
    }

    public static BattleAttribute operator -(BattleAttribute a, BattleAttribute b)
    {
        // Same shape as +, but subtracts field by field, and the result keeps a's category. Any
        // field can go negative: hp 100 minus hp 150 gives -50.
        return new BattleAttribute(a.category)
        {
            strength = a.strength - b.strength,
            agility = a.agility - b.agility,
            inteligence = a.inteligence - b.inteligence,
            hp = a.hp - b.hp,
            current_hp = a.current_hp - b.current_hp,
            physical_attack = a.physical_attack - b.physical_attack,
            magical_attack = a.magical_attack - b.magical_attack,
            physical_def = a.physical_def - b.physical_def,
            magical_def = a.magical_def - b.magical_def,
            physical_critical = a.physical_critical - b.physical_critical,
            magical_critical = a.magical_critical - b.magical_critical,
            physical_piercing = a.physical_piercing - b.physical_piercing,
            magical_piercing = a.magical_piercing - b.magical_piercing,
            hp_recovery = a.hp_recovery - b.hp_recovery,
            fury_recovery = a.fury_recovery - b.fury_recovery,
            dodge = a.dodge - b.dodge,
            lifesteal = a.lifesteal - b.lifesteal,
            heal = a.heal - b.heal,
            fury_save = a.fury_save - b.fury_save,
            move_speed = a.move_speed - b.move_speed,
            attack_speed = a.attack_speed - b.attack_speed,

            percent_strength = a.percent_strength - b.percent_strength,
            percent_agility = a.percent_agility - b.percent_agility,
            percent_inteligence = a.percent_inteligence - b.percent_inteligence,
            percent_hp = a.percent_hp - b.percent_hp,
            percent_current_hp = a.percent_current_hp - b.percent_current_hp,
            percent_physical_attack = a.percent_physical_attack - b.percent_physical_attack,
            percent_magical_attack = a.percent_magical_attack - b.percent_magical_attack,
            percent_physical_def = a.percent_physical_def - b.percent_physical_def,
            percent_magical_def = a.percent_magical_def - b.percent_magical_def,
            percent_physical_critical = a.percent_physical_critical - b.percent_physical_critical,
            percent_magical_critical = a.percent_magical_critical - b.percent_magical_critical,
            percent_physical_piercing = a.percent_physical_piercing - b.percent_physical_piercing,
            percent_magical_piercing = a.percent_magical_piercing - b.percent_magical_piercing,
            percent_hp_recovery = a.percent_hp_recovery - b.percent_hp_recovery,
            percent_fury_recovery = a.percent_fury_recovery - b.percent_fury_recovery,
            percent_dodge = a.percent_dodge - b.percent_dodge,
            percent_lifesteal = a.percent_lifesteal - b.percent_lifesteal,
            percent_heal = a.percent_heal - b.percent_heal,
            percent_fury_save = a.percent_fury_save - b.percent_fury_save,
            percent_move_speed = a.percent_move_speed - b.percent_move_speed,
            percent_attack_speed = a.percent_attack_speed - b.percent_attack_speed
        };
    }
}
