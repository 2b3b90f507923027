using UnityEngine;
using System;

public class StoryBeginInfo
{

	public int beginCase;
	public Action callBack;

	/// <summary>
	/// 表明，前景内容准备好，然后调用它的callBack，unity开始播放动作
	/// </summary>
	/// <param name="beginCase">Begin case.</param>
	/// <param name="callBack">Call back.</param>
	public StoryBeginInfo(int beginCase,Action callBack)
	{
		// The constructor never invokes callBack; whoever holds this object calls it.
		this.beginCase=beginCase;
		this.callBack=callBack;
	}
}
