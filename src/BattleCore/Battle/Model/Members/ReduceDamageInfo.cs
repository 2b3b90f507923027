/*
 * Applies a damage reduction limited by a pool. TakeReduce computes a flat-plus-percentage
 * reduction for matching hit types and can draw it from the pool. Setting total resets the pool.
 */
namespace Battle
{
	public class ReduceDamageInfo
	{
		private int _type;
		private float _total;
		private float _numbers;
		private float _percent;

		private float _damagePool;
		
		public ReduceDamageInfo ()
		{
		}

		public float TakeReduce (int hitType, float hitValue, bool takeOut)
		{
			float reduce = 0;
			// Type 0 applies to every hit; types 1 and 2 only to hits of the same type. Example:
			// numbers 10, percent 0.2 and a hit of 100 give 30; a pool of 25 caps it at 25, and
			// takeOut leaves the pool at 0.
			if(_type == 0 || (hitType == 1 && _type == 1) || (hitType == 2 && _type == 2))
				reduce = _numbers + hitValue * _percent;
			reduce = reduce > _damagePool ? _damagePool : reduce;
			reduce = reduce > hitValue ? hitValue : reduce;
			if(takeOut) _damagePool -= reduce;
			return reduce;
		}

		public float total
		{
			set
			{
				_total = value;
				// A total of 0 or less means an unlimited pool. Before total is set the pool is 0,
				// so every reduction is 0.
				_damagePool = _total <= 0 ? float.MaxValue : _total;
			}
		}

		public int type
		{
			set
			{
				_type = value;
			}
		}

		public float numbers
		{
			set
			{
				_numbers = value;
			}
		}

		public float percent
		{
			set
			{
				_percent = value;
			}
		}

		public float damagePool
		{
			get
			{
				return _damagePool;
			}
		}
	}
}
