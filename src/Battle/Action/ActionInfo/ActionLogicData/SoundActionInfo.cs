/*
 * Carries the sound id taken from raw data, together with a count that SetRaw resets to 0.
 */
using System.Collections.Generic;
namespace Battle
{
	public class SoundActionInfo : ActionInfo
	{
		public int soundId;
		public float count;
		public override int detailType
		{
			get
			{
				return 23;
			}
		}
		public override int type
		{
			get
			{
				return 11;
			}
		}
		/// <summary>
		/// This list constructor has no default argument, so an argument has to be passed to either
		/// constructor.
		/// </summary>
		public SoundActionInfo(List<ActionCallBackInfo> callBackInfos) : base(callBackInfos)
		{
		}
		public SoundActionInfo(ActionCallBackInfo callBackInfo) : base(callBackInfo)
		{
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			SoundActionInfoRaw soundActionInfoRaw = raw as SoundActionInfoRaw;
			this.soundId = soundActionInfoRaw.soundId;
			this.count = 0f;
		}
	}
}
