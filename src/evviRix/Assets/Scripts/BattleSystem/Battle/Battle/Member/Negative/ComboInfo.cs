/*
 * Tracks a stacking combo buff: a level table is parsed from the template, the level rises per
 * AddCombo up to the highest listed level, and each level gives a damage percent and a time.
 */
namespace Battle
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class ComboInfo
	{
		private BuffTemplate _buffTemplate;

		private Dictionary<int, ComboDetailInfo> _buffDetails;

		private int _level;
		private int _maxLevel;
		private float _timeStamp;

		public ComboInfo(BuffTemplate buffTemplate)
		{
			_buffTemplate = buffTemplate;
			_level = 0;
			_timeStamp = Time.realtimeSinceStartup;

			_buffDetails = new Dictionary<int, ComboDetailInfo>();
			List<object> innerLevelArray = TemplateUtil.ParseFiledToObject( _buffTemplate.buff_effect_value, 2 );
			foreach( object item in innerLevelArray )
			{
				List<object> itemArray = item as List<object>;
				ComboDetailInfo detailInfo = new ComboDetailInfo();
				detailInfo.level = int.Parse( itemArray[0].ToString() );
				// Raw values are scaled: percent 2500 becomes 0.25 and time 1500 becomes 1.5; a
				// repeated level overwrites the earlier entry.
				detailInfo.percent = float.Parse( itemArray[1].ToString() ) / 10000.0f;
				detailInfo.time = float.Parse( itemArray[2].ToString() ) / 1000.0f;
				_buffDetails[detailInfo.level] = detailInfo;

				_maxLevel = Math.Max( _maxLevel, detailInfo.level );
			}

		}

		public float CaculateDamage(float hitValue)
		{
			// A level with no entry, such as the starting 0, gives 0; e.g. percent 0.25 at hit 400
			// gives 100.
			return _buffDetails.ContainsKey( this.level ) ? _buffDetails[this.level].percent * hitValue : 0.0f;
		}

		public int level
		{
			get { return _level; }
			set
			{
				// Clamped to the highest parsed level, and every set refreshes timeStamp even if
				// the level stays the same.
				_level = Math.Min( value, _maxLevel );
				_timeStamp = Time.realtimeSinceStartup;
			}
		}

		public float time
		{
			get { return _buffDetails.ContainsKey( this.level ) ? _buffDetails[this.level].time : 0.0f; }
		}

		public float timeStamp
		{
			get { return _timeStamp; }
		}
	}

	public class ComboDetailInfo
	{
		public int level;
		public float percent;
		public float time;
	}
}
