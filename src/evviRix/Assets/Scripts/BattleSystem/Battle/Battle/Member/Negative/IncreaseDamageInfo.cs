/*
 * A capped damage bonus: each hit adds numbers plus hitValue times percent, limited by the
 * remaining pool, which takeOut consumes.
 */
namespace Battle
{
	public class IncreaseDamageInfo
	{
		private float _total;

		private float _numbers;

		private float _percent;

		private float _damagePool;

		public IncreaseDamageInfo()
		{

		}

		public float TakeIncrease( float hitValue, bool takeOut )
		{
			// E.g. numbers 10, percent 0.2, hit 100 gives 30; with 25 left in the pool it returns
			// 25 and, with takeOut, leaves 0.
			float result = _numbers + hitValue * _percent;
			result = (result > _damagePool) ? _damagePool : result;

			if ( takeOut )
			{
				_damagePool -= result;
			}

			return result;
		}

		public float total
		{
			set
			{
				_total = value;
				// A total of 0 or less means an unlimited pool.
				_damagePool = ( _total <= 0 ) ? float.MaxValue : _total;
			}
		}

		public float numbers
		{
			set { _numbers = value; }
		}

		public float percent
		{
			set { _percent = value; }
		}

		public float damagePool
		{
			get { return _damagePool; }
		}
	}
}
