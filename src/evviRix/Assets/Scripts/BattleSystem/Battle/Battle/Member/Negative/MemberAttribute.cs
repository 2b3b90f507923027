/*
 * Holds a member's live combat stats: current hp and fury sit beside the maximums inherited from
 * BattleAttribute. Setting baseAttribute, and adding, removing or clearing extra attributes, each
 * recompute the stats from the base plus all extras and rescale hp to the new max. The class also
 * keeps the damage increase and reduction entries that are summed on each hit, one combo entry per
 * buff template, and the rise attack list.
 */
namespace Battle
{
	using System.Collections.Generic;
	using UnityEngine;

	public class MemberAttribute : BattleAttribute
	{
		private long _hp;
		private float _fury;

		private BattleAttribute _baseAttribute;
		private Dictionary<int, BattleAttribute> _moreAttributes;

		private List<IncreaseDamageInfo> _increaseDamageInfos;
		private List<ReduceDamageInfo> _reduceDamageInfos;

		private Dictionary<BuffTemplate, ComboInfo> _comboInfos;

		private List<RiseAttackInfo> _riseAttackInfos;

		public MemberAttribute(int category)
			: base( category )
		{
			_hp = 1;
			_fury = 0;

			_moreAttributes = new Dictionary<int, BattleAttribute>();

			_increaseDamageInfos = new List<IncreaseDamageInfo>();
			_reduceDamageInfos = new List<ReduceDamageInfo>();

			_comboInfos = new Dictionary<BuffTemplate, ComboInfo>();

			_riseAttackInfos = new List<RiseAttackInfo>();
		}

		public long hp
		{
			get
			{
				return _hp;
			}

			set
			{
				_hp = value;
			}
		}

		public float fury
		{
			get
			{
				return _fury;
			}

			set
			{
				_fury = value;
			}
		}

		public long maxHp
		{
			get
			{
				// Max hp is the hp stored in the inherited BattleAttribute, separate from the
				// current hp field.
				return (long)base.hp;
			}
		}

		public float maxFury
		{
			get
			{
				return 1000;
			}
		}

		/// <summary>
		/// Must be set before AddAttribute, RemoveAttribute or ClearAttribute, since each recompute
		/// clones this base.
		/// </summary>
		public BattleAttribute baseAttribute
		{
			set
			{
				_baseAttribute = value;
				CaculateAttribute();
			}
		}

		public int AddAttribute( BattleAttribute attribute )
		{
			// The random id is the handle later passed to RemoveAttribute.
			int id = UnityEngine.Random.Range( 0, int.MaxValue );
			_moreAttributes.Add( id, attribute );

			CaculateAttribute();

			return id;
		}

		public void RemoveAttribute( int id )
		{
			if ( _moreAttributes.ContainsKey( id ) )
			{
				_moreAttributes.Remove( id );
				CaculateAttribute();
			}
		}

		public void ClearAttribute()
		{
			_moreAttributes.Clear();
			CaculateAttribute();
		}

		private void CaculateAttribute()
		{
			// Recomputes from scratch each time: a clone of the base plus the sum of all extras.
			BattleAttribute memberAttribute = _baseAttribute.Clone();

			BattleAttribute moreAttribute = new BattleAttribute( this.category );
			foreach( BattleAttribute item in _moreAttributes.Values )
			{
				moreAttribute += item;
			}

			BattleAttribute baseAddAttribute = memberAttribute + moreAttribute;
			baseAddAttribute.CaculateMainPercentAttr();

			// The main-stat gains that CaculateMainPercentAttr yields on the combined copy are
			// applied to the base copy as signed AddAttrValue entries.
			float plusStrength = baseAddAttribute.strength - memberAttribute.strength;
			float plusAgility = baseAddAttribute.agility - memberAttribute.agility;
			float plusInteligence = baseAddAttribute.inteligence - memberAttribute.inteligence;

			if ( plusStrength != 0f ) memberAttribute.AddAttrValue( AttributeUtil.GetAttributeName( AttributeUtil.Attribute.strength ), (plusStrength > 0f) ? SYMBOL_PLUS : SYMBOL_REDU, System.Math.Abs( plusStrength ), true );
			if ( plusAgility != 0f ) memberAttribute.AddAttrValue( AttributeUtil.GetAttributeName( AttributeUtil.Attribute.agility ), (plusAgility > 0f) ? SYMBOL_PLUS : SYMBOL_REDU, System.Math.Abs( plusAgility ), true );
			if ( plusInteligence != 0f ) memberAttribute.AddAttrValue( AttributeUtil.GetAttributeName( AttributeUtil.Attribute.inteligence ), (plusInteligence > 0f) ? SYMBOL_PLUS : SYMBOL_REDU, System.Math.Abs( plusInteligence ), true );

			memberAttribute += moreAttribute;

			// The extras' raw main stats just brought in by += are taken back out, so only the
			// gains applied through AddAttrValue remain.
			memberAttribute.strength -= moreAttribute.strength;
			memberAttribute.agility -= moreAttribute.agility;
			memberAttribute.inteligence -= moreAttribute.inteligence;

			memberAttribute.CaculateSecondPercentAttr();

			long prevMaxHp = maxHp;

			Set( memberAttribute );

			// Keeps the hp ratio: hp 500 of max 1000 becomes 600 when max rises to 1200; done in
			// double so the product isn't truncated before dividing. Skipped when the old max was
			// 0 or less.
			if ( prevMaxHp > 0 ) hp = (long)( (double)hp * maxHp / prevMaxHp );
		}

		public void AddGrowAttribute( string raw, int level )
		{
			// Only logs an error; nothing is added.
			DebugUtil.LogError("Call Method Excetion: This Method Is Forbidden In Battle");
		}

		public void AddDamageInfo( IncreaseDamageInfo info )
		{
			// The same instance is added at most once; Del removes it by reference.
			if ( _increaseDamageInfos.Contains( info ) == false )
			{
				_increaseDamageInfos.Add( info );
			}
		}

		public void AddDamageInfo( ReduceDamageInfo info )
		{
			if ( _reduceDamageInfos.Contains( info ) == false )
			{
				_reduceDamageInfos.Add( info );
			}
		}

		public void DelDamageInfo( IncreaseDamageInfo info )
		{
			_increaseDamageInfos.Remove( info );
		}

		public void DelDamageInfo( ReduceDamageInfo info )
		{
			_reduceDamageInfos.Remove( info );
		}

		/// <summary>
		/// Sums every entry's bonus; takeOut is passed on, so each entry draws down its own pool.
		/// </summary>
		public float TakeIncrease( float hitValue, bool takeOut )
		{
			float result = 0;
			foreach( IncreaseDamageInfo item in _increaseDamageInfos )
			{
				result += item.TakeIncrease( hitValue, takeOut );
			}
			return result;
		}

		public float TakeReduce( int hitType, float hitValue, bool takeOut )
		{
			float result = 0;
			foreach( ReduceDamageInfo item in _reduceDamageInfos )
			{
				result += item.TakeReduce( hitType, hitValue, takeOut );
			}
			return result;
		}

		public ComboInfo AddCombo( BuffTemplate comboBuff )
		{
			if ( _comboInfos.ContainsKey( comboBuff ) == false )
			{
				_comboInfos[comboBuff] = new ComboInfo( comboBuff );
			}
			// Each call raises the level by one, clamped by ComboInfo, and refreshes its
			// timestamp.
			_comboInfos[comboBuff].level++;

			return _comboInfos[comboBuff];
		}

		public ComboInfo GetCombo( BuffTemplate comboBuff )
		{
			return _comboInfos.ContainsKey( comboBuff ) ? _comboInfos[comboBuff] : null;
		}

		public void DelCombo( BuffTemplate comboBuff )
		{
			if ( _comboInfos.ContainsKey( comboBuff ) )
			{
				// The entry is kept with level 0 rather than removed, so its damage is 0 unless
				// the table defines level 0.
				_comboInfos[comboBuff].level = 0;
			}
		}

		public float CaculateComboDamage( float hitValue, BuffTemplate comboBuff )
		{
			float result = 0.0f;

			if ( _comboInfos.ContainsKey( comboBuff ) )
			{
				result += _comboInfos[comboBuff].CaculateDamage( hitValue );
			}

			return result;
		}

		public List<RiseAttackInfo> riseAttackInfos
		{
			// Returns the stored list itself, so callers edit it in place.
			get { return _riseAttackInfos; }
		}
	}
}
