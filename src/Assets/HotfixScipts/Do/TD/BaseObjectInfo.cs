/*
 * Defines a plain id-and-name record and MonsterInfo, a hero-info subtype whose overridden fields
 * are read from its MonsterTemplate. Assigning a different template rebuilds the skill list and
 * the skill loop. The template must be set before any overridden getter is read, since each one
 * dereferences it.
 */
using System;
using System.Collections.Generic;
using Battle;

public class BaseObjectInfo
{
    public long id = 0L;
    public string name;

    public BaseObjectInfo(long id, string name)
    {
        this.id = id;
        this.name = name;
    }

    public BaseObjectInfo()
    {
    }
}

public class MonsterInfo : BaseHeroInfo
{
    public int position = 0;
    public int group = 0;

    private MonsterTemplate _monsterTemplate;

    private List<ISkillInfo> _skills;
    private SkillLoopInfo _loopInfo;
	
	public MonsterInfo()
	{
		_skills = new List<ISkillInfo> ();
	}
	
	public override RoleConst.Type type
	{
		get{ return RoleConst.Type.Monster;}
	}

    public MonsterTemplate monsterTemplate {
		get{ return _monsterTemplate;}
		// When the template changes, the skill list is cleared and reparsed from skill_list. The
		// loop is rebuilt from action_sequence using the template ids of skills whose actionType
		// is not 3. Setting null leaves both empty.
		set {
			if (_monsterTemplate != value) {
				_monsterTemplate = value;
				_skills.Clear ();
				_loopInfo = null;
				if (_monsterTemplate != null) {
                    _skills.AddRange(Singleton<SkillParser>.inst.ParseSkills(_monsterTemplate.skill_list));
					_loopInfo = new SkillLoopInfo ();
					_loopInfo.Parse (_monsterTemplate.action_sequence, _skills.FindAll (skill => skill.actionType != 3)
						.ConvertAll (skill => skill.templateId).ToArray ());
				}
			}
		}
	}

	public List<ISkillInfo> skills {
		get{ return _skills;}
	}

	public SkillLoopInfo loopInfo {
		get{ return _loopInfo;}
	}

    /// <summary>
    /// The setter stores into the base class, but this getter returns the template level, so an
    /// assigned value is not read back here.
    /// </summary>
    public override int level
    {
        get {
            return monsterTemplate.level;
        }
        set {
            base.level = value;
        }
    }

    public override string name {
        get { return monsterTemplate.monster_name;}
    }

    public override int category
    {
        get { return monsterTemplate.category; }
    }

    /// <summary>
    /// pic holds the model id as text, and int.Parse throws if it is not numeric.
    /// </summary>
    public override int modelId {
        get { return int.Parse(monsterTemplate.pic);}
    }

    public override int icon {
        get { return monsterTemplate.icon;}
    }

    public override bool isBoss {
        get { return monsterTemplate.boss_flag == 1;}
    }
}
