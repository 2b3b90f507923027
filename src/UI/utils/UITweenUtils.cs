/*
 * Plays slide-in and slide-out TweenPosition animations for UI views. ViewTweenPosition adds a
 * TweenPosition on first use. It takes the object's current local position as the end point and
 * picks an off-screen start from the chosen Movement. It then sets the duration from GetDuration
 * and an animation curve, and plays forward or in reverse. The curves are copied on first use from
 * named tweens in SystemController.commonView and cached in static fields.
 */
using UnityEngine;

/// <summary>
/// UI动效工具集合
/// </summary>
public class UITweenUtils
{
	/// <summary>
	/// 动的对象移动方向的集合，表示开始位置距离结束位置的位置关系
	/// </summary>
	public enum Movement
	{
		up,//从上方开始
		down,//从下面开始
        right,//从右边开始
		left,//从左边开始
	}

	public delegate void UITweenUtilsDelegate();

	/// <summary>
	/// Entering takes 0.6 seconds, or 0.2 when type is 2; exiting takes 0.3 whatever the type.
	/// </summary>
	public static float GetDuration(bool forward, int type)
	{
		var a = 0f;
		if (forward)
		{
			a = 0.6f;
			if (type == 2)
				a = 0.2f;

		}
		else
		{
			a = 0.3f;
		}
		return a;
	}

	/// <summary>
	/// ios平滑移动动态效果
	/// </summary>
	/// <param name="tag">要做移动效果的对象</param>
   /// <param name="movement">从哪边开始移动的状态</param>
	/// <param name="forward">如果forward为true的时候为进入，如果为false的时候则为退出</param>
	public static TweenPosition ViewTweenPosition(GameObject tag, bool forward, UITweenUtils.Movement movement = UITweenUtils.Movement.up, int type = 1)
	{
		var tweenPosition = tag.GetComponent<TweenPosition>();

        // from and to are set only when the component is first added, so later calls reuse that
        // first end position even if the object has moved.
        if (tweenPosition == null)
		{
			tweenPosition = tag.AddComponent<TweenPosition>();
			var toPos = tag.transform.localPosition;
			tweenPosition.to = toPos;
			switch (movement)
			{
				case UITweenUtils.Movement.up:
					tweenPosition.from = new Vector3(toPos.x, (GameUITools.uiHeight), 0);
					break;
				case UITweenUtils.Movement.down:
					tweenPosition.from = new Vector3(toPos.x, (-GameUITools.uiHeight), 0);
					break;
				case UITweenUtils.Movement.left:
					tweenPosition.from = new Vector3((-GameUITools.uiWidth), toPos.y, 0);
					break;
				case UITweenUtils.Movement.right:
					tweenPosition.from = new Vector3((GameUITools.uiWidth), toPos.y, 0);
					break;
			}
		}

		tweenPosition.duration = GetDuration(forward, type);
		if (forward)
		{
			
			tweenPosition.animationCurve = UITweenUtils.downCurve;
			if(type == 2)
				tweenPosition.animationCurve = UITweenUtils.downCurve2;
            
            tweenPosition.PlayForward();
		}
		else
		{
			tweenPosition.animationCurve = UITweenUtils.upCurve;
			// Exit plays in reverse, sliding from the stored end position back to the off-screen
			// start.
			tweenPosition.PlayReverse();
		}
        tweenPosition.enabled = true;
		return tweenPosition;
	}

	private static AnimationCurve _downCurve;
	/// <summary>
	/// Read once and then cached; commonView must hold a TweenPosition named viewDown by the first
	/// call.
	/// </summary>
	private static AnimationCurve downCurve{get{
			if( _downCurve== null)
			{
				var tw = SystemController.commonView.Find<TweenPosition>("viewDown");
				_downCurve = tw.animationCurve;
			}
			return _downCurve;
		}}


	private static AnimationCurve _upCurve;
	private static AnimationCurve upCurve{get{
			if( _upCurve== null)
			{
				var tw = SystemController.commonView.Find<TweenPosition>("viewUp");
				_upCurve = tw.animationCurve;
			}
			return _upCurve;
		}}

	private static AnimationCurve _downCurve2;
	private static AnimationCurve downCurve2{get{
			if( _downCurve2== null)
			{
				var tw = SystemController.commonView.Find<TweenPosition>("viewDown2");
				_downCurve2 = tw.animationCurve;
			}
			return _downCurve2; 
		}}
}
