/*
 * Holds one hero's stats and battle state, and raises change events when current HP, fury or the
 * live flag really change. Each of those three setters compares before assigning, so setting the
 * same value again dispatches nothing. The virtual members return fixed defaults here, such as the
 * Player type, category 1, an empty name and model 0. SetupDynamicAttribute needs battleAttribute
 * set first, then resets the battle state from it.
 */
using Interface.Base;
using UnityEngine;
using System;

public class BaseHeroInfo : EventDispatcher {

	public const string CURRENT_HP_UPDATE = "currentHpUpdate";
	public const string CURRENT_FURY_UPDATE = "currentFuryUpdate";
	public const string LIVE_UPDATE = "liveUpdate";

	public long id;
	public int tId;
	protected int _level;
	private int _currentHp;
	private int _currentFury;
    protected BattleAttribute _battleAttribute;
	private bool _live = true;

	public BaseHeroInfo ()
	{
	}

	public virtual RoleConst.Type type
	{
		get{return RoleConst.Type.Player;}
	}

	public virtual int category
	{
		get{ return 1; }
	}

	public virtual int level
	{
		get{return _level;}
		set{_level = value;}
	}

	public virtual int starLv
	{
		get;
		set;
	}

	public virtual int qualityLv
	{
		get;
		set;
	}

	public virtual int power
	{
		get;
		set;
	}

	public int currentHp
	{
		get{return _currentHp;}
		set
		{
			// Listeners get no payload, so they read the new value back from currentHp.
			if (_currentHp != value)
			{
				_currentHp = value;
				DispatchEvent (new CustomEvent (CURRENT_HP_UPDATE, null));
			}
		}
	}

	public int currentFury
	{
		get{return _currentFury;}
		set
		{
			if (_currentFury != value)
			{
				_currentFury = value;
				DispatchEvent (new CustomEvent (CURRENT_FURY_UPDATE, null));
			}
		}
	}

	public bool live
	{
		get{return _live;}
		set
		{
			if (_live != value)
			{
				_live = value;
				DispatchEvent (new CustomEvent (LIVE_UPDATE, null));
			}
		}
	}

	public virtual string name
	{
		get { return string.Empty; }
	}

	public virtual int modelId
	{
		get { return 0; }
	}

	public virtual int icon
	{
		get;
		set;
	}

	public virtual bool isBoss
	{
		get {  return false ; }
	}

    public virtual BattleAttribute battleAttribute
    {
        get{return _battleAttribute;}
        set{_battleAttribute = value;}
    }

	/// <summary>
	/// Throws if battleAttribute is still null. The HP is rounded with Unity's RoundToInt, so an hp
	/// of 120.4 gives 120. Each of the three assignments raises its event only on a change, so
	/// re-running this on a fresh hero at full HP raises nothing.
	/// </summary>
	public void SetupDynamicAttribute ()
	{
		currentHp = Mathf.RoundToInt(battleAttribute.hp);
		currentFury = 0;
		live = true;
	}

}
