/*
 * Shows a plain or VIP confirm dialog found by name under the common view and cached in a static
 * field. Each Open rebinds the message and both callbacks, replacing those of an alert still
 * showing; either button hides the dialog before running its callback.
 */
using UnityEngine;

/// <summary>
/// 确认框：CommonView下的alert（vipAlert为VIP样式），labMsg内容，btnYes确定，btnNo取消
/// </summary>
public class AlertContainer : PopContainer
{
	public delegate void AlertDelegate();

	public static AlertDelegate tweenCallBack;

	private static AlertContainer alert;
	private static AlertContainer vipAlert;

	private UILabel labMsg;
	private AlertDelegate onYes;
	private AlertDelegate onNo;

	public static void ShowAlert(string msg, AlertDelegate onYes = null, AlertDelegate onNo = null, bool isShowTween = false)
	{
		if(alert == null && SystemController.commonView != null)
		{
			alert = SystemController.commonView.Find<AlertContainer>("alert");
		}
		if(alert != null)
		{
			alert.Open(msg, onYes, onNo, isShowTween);
		}
	}

	public static void ShowVip(string msg, AlertDelegate onYes = null, AlertDelegate onNo = null, bool isShowTween = false)
	{
		if(vipAlert == null && SystemController.commonView != null)
		{
			vipAlert = SystemController.commonView.Find<AlertContainer>("vipAlert");
		}
		if(vipAlert != null)
		{
			vipAlert.Open(msg, onYes, onNo, isShowTween);
		}
	}

	private void Open(string msg, AlertDelegate onYes, AlertDelegate onNo, bool isShowTween)
	{
		// labMsg also marks that the buttons were bound, so binding happens once per instance.
		if(labMsg == null)
		{
			labMsg = GameUITools.FindChild<UILabel>(gameObject, "labMsg");
			UIEventListener.Get(GameUITools.FindChild(gameObject, "btnYes")).onClick = OnYes;
			UIEventListener.Get(GameUITools.FindChild(gameObject, "btnNo")).onClick = OnNo;
		}
		this.onYes = onYes;
		this.onNo = onNo;
		isShowTweenDown = isShowTween;
		isShowCoverPanel = true;
		parent = GameUITools.message.gameObject;
		Show(false);
		// Concatenation turns a null msg into an empty string.
		labMsg.text = msg + "";
		Show(true);
	}

	private void OnYes(GameObject go)
	{
		// Hiding first means a callback that reopens this alert is not hidden afterwards.
		Show(false);
		if(onYes != null)
		{
			onYes();
		}
	}

	private void OnNo(GameObject go)
	{
		Show(false);
		if(onNo != null)
		{
			onNo();
		}
	}

	protected override void OnTweenFinish()
	{
		if(isShowing && tweenCallBack != null)
		{
			// Cleared first so it runs once; the callback may set a new one.
			AlertDelegate callBack = tweenCallBack;
			tweenCallBack = null;
			callBack();
		}
	}
}
