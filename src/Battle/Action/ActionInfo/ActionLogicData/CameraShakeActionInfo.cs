/*
 * Shakes the camera for a fixed time by writing a new offset to the CameraHelper singleton hz
 * times per second. SetRaw keeps only the direction codes whose dictionary value is true. TickDown
 * draws codes from a working list without repeats until the list empties, then refills it. Ending
 * the state also zeroes the camera offset.
 */
using Interface;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Battle
{
	public class CameraShakeActionInfo : ActionInfo, IActionInfo, ITickActionInfo
	{
		private int[] _d2ds;
		private float _time;
		private int _hz;
		private float _intensity;
		private List<int> _d2dList;
		private float _shakeTime;
		private float _shakeHzTime;
		public override int type
		{
			get
			{
				return 11;
			}
		}
		public override int detailType
		{
			get
			{
				return 20;
			}
		}
		public CameraShakeActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos)
		{
			this._shakeTime = 0f;
			this._shakeHzTime = 0f;
			this._d2dList = new List<int>();
		}
		public void TickDown(float deltaTime)
		{
			float shakeTime;
			this._shakeTime = (shakeTime = this._shakeTime + deltaTime);
			if (shakeTime >= this._time)
			{
				this.SetStateOver();
			}
			else if ((this._shakeHzTime += deltaTime) >= 1f / (float)this._hz)
			{
				this._shakeHzTime = 0f;
				if (this._d2dList.Count == 0)
				{
					this._d2dList.AddRange(this._d2ds);
				}
				// Bits 8 and 4 choose the horizontal sign (8 gives +1, 4 alone gives −1), and bits
				// 2 and 1 choose the vertical sign. Code 9 gives (1, −1), which normalizes to
				// about (0.71, −0.71) times intensity.
				int index = UnityEngine.Random.Range(0, this._d2dList.Count - 1);
				int num = this._d2dList[index];
				this._d2dList.RemoveAt(index);
				bool flag = (num & 12) > 0;
				bool flag2 = (num & 3) > 0;
				Vector3 vector = new Vector3((float)(flag ? ((num & 8) > 0) ? 1 : -1 : 0), (float)(flag2 ? ((num & 2) > 0) ? 1 : -1 : 0), 0f);
				Singleton<CameraHelper>.inst.offset = vector.normalized * this._intensity;
			}
			// Reports progress as a ratio; 0.25 s elapsed of 0.5 s gives 0.5.
			base.InjectCondition(1, this._shakeTime / this._time);
		}
		public override void SetRaw(ActionInfoRaw raw)
		{
			base.SetRaw(raw);
			CameraShakeActionInfoRaw cameraShakeActionInfoRaw = raw as CameraShakeActionInfoRaw;
			List<int> list = new List<int>();
			foreach (KeyValuePair<int, bool> current in cameraShakeActionInfoRaw.d2ds)
			{
				if (current.Value)
				{
					list.Add(current.Key);
				}
			}
			this._d2ds = list.ToArray();
			this._time = cameraShakeActionInfoRaw.time;
			this._hz = cameraShakeActionInfoRaw.hz;
			this._intensity = cameraShakeActionInfoRaw.intensity;
		}
		public override void SetStateOver()
		{
			base.SetStateOver();
			Singleton<CameraHelper>.inst.offset = Vector3.zero;
		}
	}
}
