/*
 * One shared text tooltip, found once in the common view. ShowTips sets the text and width before
 * toggling the tooltip, and on show it moves to the pointer position.
 */
using UnityEngine;

public class TextTips : PopContainer
{
	private static TextTips textTips;

	private UISprite bg;
	private UILabel label;

	public static void ShowTips(bool isShow, string text = "", int width = 360)
	{
		if(textTips == null)
		{
			textTips = SystemController.commonView.Find<TextTips>("textTips");
		}

		if(isShow){
			textTips.ShowText(text, width);
		}

		textTips.Show(isShow);
	}

	public void ShowText(string text, int width)
	{
		// Null or empty text leaves the previous text and size in place. Otherwise the background
		// is 40 units larger than the label in both dimensions, so width 360 gives a background
		// 400 wide.
		if(text == null || text == string.Empty)
		{
			return;
		}
		label.width = width;
		label.text = text + "";
		bg.width = 40 + label.width;
		bg.height = 40 + label.height;
	}
	void Awake()
	{
		bg = GameUITools.FindChild<UISprite>(gameObject, "bg");
		label = GameUITools.FindChild<UILabel>(gameObject, "Label");
	}
	
	protected override void ToShow()
	{
		base.ToShow();
		if(isShowing)
		{
			Vector3 inputPos = Input.mousePosition;
			Transform transform = base.transform;
			inputPos.x = Mathf.Clamp01(inputPos.x / Screen.width);
			inputPos.y = Mathf.Clamp01(inputPos.y / Screen.height);
			transform.position = GameUITools.camera.ViewportToWorldPoint(inputPos);
			inputPos = transform.localPosition;
			inputPos.x = Mathf.Round(inputPos.x);
			inputPos.y = Mathf.Round(inputPos.y);
			transform.localPosition = inputPos;
		}
	}
}
