/*
 * Keyed container of IRadio children that passes its own Play, Pause, Stop and speed on to every
 * non-null child. Entries are added once per key through the protected Add, which also copies the
 * current speed, and Del stops a child before removing it; the public Add(T1) is an empty hook for
 * subclasses.
 */
using System.Collections.Generic;

namespace Battle
{
	public class RadioMap<T1,T2> : Radio where T2 : IRadio
	{
		private Dictionary<T1,T2> _map;
		private List<T1> _keys;

		public RadioMap ()
		{
			_map = new Dictionary<T1, T2>();
			_keys = new List<T1>();
		}

		public override void Update (int count, float deltaTime)
		{
			if( playing )
			{
				// Keys are copied first so that a child's Update may add or remove entries; keys
				// removed mid-loop are skipped by the ContainsKey check.
				_keys.Clear();
				_keys.AddRange( _map.Keys );
				
				foreach( T1 k1 in _keys )
				{
					if( _map.ContainsKey( k1 ) && _map[k1] != null )
					{
						_map[k1].Update( count , deltaTime );
					}
				}
			}
		}

		public override void Play ()
		{
			base.Play ();

			if( _map.Count > 0 )
			{
				foreach( KeyValuePair<T1,T2> kv in _map )
				{
					if( kv.Value != null )
					{
						kv.Value.Play();
					}
				}
			}
		}

		public override void Pause ()
		{
			base.Pause ();

			if( _map.Count > 0 )
			{
				foreach( KeyValuePair<T1,T2> kv in _map )
				{
					if( kv.Value != null )
					{
						kv.Value.Pause();
					}
				}
			}
		}

		public override void Stop ()
		{
			base.Stop ();
			
			if( _map.Count > 0 )
			{
				foreach( KeyValuePair<T1,T2> kv in _map )
				{
					if( kv.Value != null )
					{
						kv.Value.Stop();
					}
				}
			}
		}

		public override float speed {
			get {
				return base.speed;
			}
			set {
				base.speed = value;
				
				if( _map.Count > 0 )
				{
					foreach( KeyValuePair<T1,T2> kv in _map )
					{
						if( kv.Value != null )
						{
							T2 item = kv.Value;
							item.speed = base.speed;
						}
					}
				}
			}
		}

		public bool Contains( T1 t1 )
		{
			return _map.ContainsKey( t1 );
		}

		public T2 GetValue( T1 t1 )
		{
			return _map.ContainsKey( t1 ) ? _map[t1] : default(T2);
		}

		public virtual void Add( T1 t1 )
		{
		}
		
		/// <summary>
		/// A key that is already present is ignored, so the first value stays; null values are
		/// stored and then skipped by the forwarding loops.
		/// </summary>
		protected void Add( T1 t1  , T2 t2 )
		{
			if( !_map.ContainsKey( t1 ) )
			{
				if( t2 != null )
				{
					t2.speed = this.speed;
				}
				_map[t1] = t2;
			}
		}
		
		public virtual void Del( T1 t1 )
		{
			if( _map.ContainsKey( t1 ) )
			{
				if( _map[t1] != null ) 
					_map[t1].Stop();

				_map.Remove( t1 );
			}
		}

		public Dictionary<T1,T2>.KeyCollection Keys {
			get {
				return _map.Keys;
			}
		}

		public Dictionary<T1,T2>.ValueCollection Values {
			get {
				return _map.Values;
			}
		}
	}
}
