/*
 * Shows floating text. Each call clones the textMsg template under the message layer, and the text
 * either rises or scrolls from right to left. Static lists hold the live labels for each style, so
 * each new label is placed relative to the newest one. When its tween ends, a label leaves its
 * list and destroys its object. Null or empty text, or a missing common view, shows nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TextMsg : PopContainer
{
	public enum MsgType{up,left}
	private UILabel lab;
	private UISprite bg;

	public string msg;
	public MsgType msgType;

	private static List<UILabel> msgUpList = new List<UILabel>();
	private static List<UILabel> msgLeftList = new List<UILabel>();

	public static void ShowMsgUp(string msg)
	{
		Show(msg, MsgType.up);
	}

	public static void ShowMsgLeft(string msg)
	{
		Show(msg, MsgType.left);
	}

	private static void Show(string msg, MsgType msgType){
		if(msg == null || msg == string.Empty || SystemController.commonView == null){
			return;
		}

		TextMsg textMsgBase = SystemController.commonView.Find<TextMsg>("textMsg");
		var textMSg = GameUITools.AddNewChild<TextMsg>(GameUITools.message.gameObject, textMsgBase.gameObject);
		textMSg.parent = GameUITools.message.gameObject;
		textMSg.msg = msg;
		textMSg.msgType = msgType;

		textMSg.Show();
	}

	void Awake()
	{
		lab = base.GetComponent<UILabel>();
		bg = this.Find<UISprite>("bg");
		bg.gameObject.SetActive(false);
	}

	protected override void ToShow()
	{
		base.ToShow();

		if(!this.isShowing) {
			return;
		}

		lab.text = msg + "";
		bg.height = lab.width + 40;

		List<UILabel> msgList;
		if(msgType == MsgType.up){
			msgList = msgUpList;
			if(msgList.Count > 0){
				UILabel before = msgList[msgList.Count - 1];
				// Each up message starts 30 units below the newest live one. With uiHeight 640,
				// the first starts at y 160, and every label rises to 240 over 2 seconds.
				lab.transform.localPosition = new Vector3(0f, before.transform.localPosition.y - 30f, 0f);
			}else{
				lab.transform.localPosition = new Vector3(0f, GameUITools.uiHeight / 2f / 2f * 1f, 0f);
			}

			msgList.Add(lab);
			TweenPosition twPos = TweenPosition.Begin(lab.gameObject, 2f, new Vector3(0f, GameUITools.uiHeight / 2f / 4f * 3f, 0f));
			twPos.AddOnFinished(() => {
				msgList.Remove(lab);
				UnityEngine.Object.Destroy(lab.gameObject);
			});
		}

		if(msgType == MsgType.left){
			msgList = msgLeftList;
			float beginX = 0f;
			float endX = -GameUITools.uiWidth / 2f - lab.width;
			float y = GameUITools.uiHeight / 2f / 2f * 1f;
			if(msgList.Count > 0){
				UILabel before = msgList[msgList.Count - 1];
				beginX = before.transform.localPosition.x + before.width / 2;
			}
			// The label starts past the screen's right edge or the previous label's right edge,
			// whichever is further, plus half its own width and a gap of 100. The duration is
			// 0.005 per unit travelled, so uiWidth 1000 and width 200 give a move from 700 to -700
			// over 7 seconds.
			beginX = Mathf.Max(beginX, GameUITools.uiWidth / 2f);
			beginX += lab.width / 2 + 100;

			lab.transform.localPosition = new Vector3(beginX, y, 0f);
			msgList.Add(lab);
			TweenPosition twPos = TweenPosition.Begin(lab.gameObject, 0.005f * (beginX - endX), new Vector3(endX, y, 0f));
			twPos.AddOnFinished(() => {
				msgList.Remove(lab);
				UnityEngine.Object.Destroy(lab.gameObject);
			});
		}
	}
}
