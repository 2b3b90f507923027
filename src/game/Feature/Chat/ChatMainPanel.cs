/*
 * Shows the chat popup: a list of message rows for the selected channel tab, a text input, and
 * send and close buttons. Opening the panel runs a one-time Init, selects the tab for
 * model.channel and subscribes to the model's "eventChatInfoAdd"; closing unsubscribes and asks
 * the guide model to check its guide. Rows are pooled: up to 30 live rows sit in itemsCur in
 * display order, hidden ones wait in itemCache, and ResetPosition stacks the live rows from top to
 * bottom. Send checks and rate-limits the input, then raises EVENT_SEND_MSG carrying a cs_15300;
 * clicking a row raises EVENT_OPEN_CHAT_ALERT or, on channel 3, picks a private-chat partner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Interface.Base;
using pb;

public class ChatMainPanel : PopContainer
{
	public const string EVENT_OPEN_CHAT_ALERT = "eventOpenChatAlert";
	public const string EVENT_SEND_MSG = "eventSendMsg";
	private GameObject ItemPrefab;
	/// <summary>
	/// Hidden rows kept for reuse after a channel switch; AddMsg takes from here before it creates
	/// a new child.
	/// </summary>
	private BetterList<GameObject> itemCache;
	/// <summary>
	/// Rows currently shown, oldest first; ResetPosition lays them out from top to bottom in this
	/// order, and AddMsg caps the count at 30.
	/// </summary>
	private Queue<GameObject> itemsCur;

	private UIScrollView scrollView;
	private UIWidget itemContainer;
	private UIInput input;
	private UILabel label;
	/// <summary>
	/// Fixed vertical step in pixels between rows, so the container height becomes row count × 94.
	/// </summary>
	private int itemHeight = 94;
	/// <summary>
	/// RealTime.time before which another send outside channel 3 is refused; Send sets it to now +
	/// 2 seconds.
	/// </summary>
	private float nextSpeak;

	private string personalPrefix;
	private bool isInit;
	/// <summary>
	/// Shared by ShowShortcutTips and ClearInput: whichever runs first for channel 1 or 2 clears
	/// the flag, so that channel's hint appears once per panel instance.
	/// </summary>
	private bool channelWorldFirstClick = true;
	private bool channelGroupFirstClick = true;

	private GuideModel guideModel;
	private ChatModel model;

	public ChatMainPanel()
	{

	}

	private void Init()
	{
		// ToShow calls Init on every open, so this guard keeps the lookups and listener
		// registrations to one time.
		if (isInit)
			return;

		isInit = true;

		Start();

		itemCache = new BetterList<GameObject>();
		itemsCur = new Queue<GameObject>();
		scrollView = this.FindChild<UIScrollView>("Scroll View");
		itemContainer = GameUITools.FindChild<UIWidget>(scrollView.gameObject, "Container");
		ItemPrefab = FindChild("ChatItem");

		input = this.FindChild<UIInput>("input");
		// input and label both come from the "input" child; ClearInput writes placeholder hints
		// through label.
		label = this.FindChild<UILabel>("input");
		UIEventListener.Get(FindChild("btn_send")).onClick = OnSend;
		UIEventListener.Get(FindChild("btn_close")).onClick = OnClose;
		UIEventListener.Get(FindChild("input")).onClick = OnInput;

		// Tabs tab_0 to tab_3 stand for channels 0 to 3; OnTabChange reads the channel from the
		// last character of the toggle's name.
		for (int i = 0; i < 4; i++)
		{
			var tab = this.FindChild<UIToggle>("tab_" + i);
			EventDelegate.Add(tab.onChange, OnTabChange);
		}
	}

	protected override void ToShow()
	{
		isShowCoverPanel = true;
		base.ToShow();
		// Branches on isShowing after base.ToShow, so this override handles both opening and
		// closing.
		if (isShowing)
		{
			Init();

			ChangeChannel();

			// Subscribed only while visible; the else branch removes the listener so a hidden
			// panel adds no rows.
			model.AddEventListener("eventChatInfoAdd", OnChatInfoAdd);
		}
		else
		{
			model.RemoveEventListener("eventChatInfoAdd", OnChatInfoAdd);
            guideModel.CheckGuide();
        }
	}

	private void OnChatInfoAdd(IEvent e)
	{
		var info = e.eventData as ChatInfo;
		// Channel 0 shows every incoming message; any other tab takes only messages whose channel
		// matches it.
		if (model.channel == 0 || model.channel == info.channel)
		{
			AddMsg(info, true);
		}
	}

	private void OnTabChange()
	{
		// onChange fires both for the tab turning off and for the one turning on; only the newly
		// selected tab acts. Example: "tab_2" gives "2", so channel 2.
		if (UIToggle.current.value)
		{
			model.channel = int.Parse(UIToggle.current.name.Substring(UIToggle.current.name.Length - 1));
			ShowChannelMsg();
		}
	}

	public void ChangeChannel()
	{
		// Setting the toggle to true runs OnTabChange, which calls ShowChannelMsg; a toggle that
		// is already on raises no change, so the else branch calls ShowChannelMsg itself.
		var tab = this.FindChild<UIToggle>("tab_"+model.channel);
		if (!tab.value)
		{
			tab.value = true;
		}
		else
		{
			ShowChannelMsg();
		}
	}

	private void ShowShortcutTips()
	{
		// Adds a one-time local system row with the quick-command hint for channel 1 or 2.
		if (model.channel == 1 && channelWorldFirstClick)
		{
			channelWorldFirstClick = false;
			var info = new ChatInfo();
			info.isSys = true;
			info.channel = 1;
			info.content = "在综合频道可用快速命令聊天，格式为：“/1 + 空格 + 聊天内容”";
			AddMsg(info, true);
		}
		else if (model.channel == 2 && channelGroupFirstClick)
		{
			channelGroupFirstClick = false;
			var info = new ChatInfo();
			info.isSys = true;
			info.channel = 2;
			info.content = "在综合频道可用快速命令聊天，格式为：“/2 + 空格 + 聊天内容”";
			AddMsg(info, true);
		}
	}

	private void ShowChannelMsg()
	{
		// Rebuilds the list from scratch: recycles every row, resets the input, adds the stored
		// messages without laying out each one, and lays them all out once at the end.
		Clear();
		ClearInput();

		var queue = model.GetChatInfos(model.channel);
		if (queue == null)
			return;

		var e = queue.GetEnumerator();
		while (e.MoveNext())
		{
			AddMsg(e.Current, false);
		}

		ResetPosition();
	}

	public void AddMsg(ChatInfo info, bool rePos)
	{
		ChatItem item = null;
		GameObject obj = null;
		// At 30 live rows the oldest row is taken from the front and re-enqueued at the back.
		// Example: the 31st message reuses the first row's object, and the count stays 30. Below
		// 30 a pooled row is used, and a new child is created only when the pool is empty too.
		if (itemsCur.Count >= 30)
		{
			obj = itemsCur.Dequeue();
		}
		else
		{
			obj = itemCache.Pop();
		}
		if (obj == null)
		{
			item = GameUITools.AddNewChild<ChatItem>(itemContainer.gameObject, ItemPrefab);
			// onClick is wired only when a row is created; reused rows keep it.
			item.onClick = OnItemClick;
			obj = item.gameObject;
		}
		itemsCur.Enqueue(obj);
		obj.GetComponent<ChatItem>().Show(info);
		obj.SetActive(true);

		// Callers that add many rows pass false and lay out once afterwards.
		if (rePos)
		{
			ResetPosition();
		}
	}

	private void ResetPosition()
	{
		// Places rows at y = 0, -94, -188, … in queue order and grows the container to match. With
		// 3 rows the container ends up 282 tall.
		int y = 0;
		GameObject obj;
		var e = itemsCur.GetEnumerator();
		while (e.MoveNext())
		{
			obj = e.Current;
			obj.transform.localPosition = new Vector3(0, y);
			y -= itemHeight;
			itemContainer.height = Mathf.Abs(y);
		}
		scrollView.ResetPosition();
		MoveToBottom();
	}

	private void MoveToBottom()
	{
		Vector4 panelCR = scrollView.GetComponent<UIPanel>().finalClipRegion;
		Bounds b = scrollView.bounds;

		// Compares the content bounds with the panel's clip region (centre y, height w). Only when
		// content spills above or below the visible area is the scrollbar set to 1.
		if (b.min.y < panelCR.y - (panelCR.w * 0.5f) ||
			b.max.y > panelCR.y + (panelCR.w * 0.5))
		{
			scrollView.verticalScrollBar.value = 1f;
		}
	}

	private void Clear()
	{
		RecycleChatItem();
		itemContainer.height = 0;
		scrollView.ResetPosition();
	}

	private void RecycleChatItem()
	{
		// Moves every live row into itemCache, hidden, leaving itemsCur empty.
		while (itemsCur.Count > 0)
		{
			var obj = itemsCur.Dequeue();
			obj.SetActive(false);
			itemCache.Add(obj);
		}
	}

	private void OnSubmit()
	{
		Send();
	}

	private void OnSend(GameObject go)
	{
		Send();
	}

	private void Send()
	{
		// Outside channel 3, a send within 2 seconds of the last one adds a local system row
		// instead of sending. Channel 3 never sets nextSpeak.
		if (RealTime.time < nextSpeak && model.channel != 3)
		{
			var info = new ChatInfo();
			info.isSys = true;
			info.content = "您说话太快了，喝杯茶休息一下吧！";
			AddMsg(info, true);

			return;
		}

		int specialChannel = 0;
		string content = input.value;
		if (model.channel == 3)
		{
			// A private message needs a chosen partner and an input that still starts with
			// personalPrefix; the prefix is removed before sending.
			if (model.personalChatId == 0 ||
				string.IsNullOrEmpty(content) ||
				string.IsNullOrEmpty(personalPrefix) ||
				!content.StartsWith(personalPrefix))
			{
				GameUITools.ShowMsg("请选择私聊对象");

				return;
			}
			content = content.Remove(0, personalPrefix.Length);
		}
		else if (model.channel == 0)
		{
			// On channel 0, "/1 " or "/2 " followed by text redirects the message. Example: "/2
			// hi" gives specialChannel 2 and content "hi".
			var reg = new Regex(@"^/[12]\x20.*$");
			if (reg.IsMatch(content))
			{
				specialChannel = int.Parse(content.Substring(1, 1));
				content = content.Remove(0, 3);
			}
		}

		// Checked after the prefix is stripped, so a bare "/1 " or a lone private prefix counts as
		// empty.
		if (string.IsNullOrEmpty(content))
		{
			GameUITools.ShowMsg("请您不要说空话哦！");
			return;
		}

		// Target channel: the quick-command channel if one was given, else 1 when sending from
		// channel 0, else the current channel.
		var proto = new cs_15300()
		{
			channel = specialChannel > 0 ? specialChannel : (model.channel == 0 ? 1 : model.channel),
			content = content
		};

		if (model.channel == 3)
		{
			proto.user_id = model.personalChatId;
		}
		else
		{
			nextSpeak = RealTime.time + 2f;
		}

		// The message leaves the panel only as this event's data; the input is reset afterwards.
		DispatchEvent(new CustomEvent(EVENT_SEND_MSG, proto));

		ClearInput();
	}

	private void OnInput(GameObject go)
	{
		input.selectionStart = input.cursorPosition;
	}

	//ChatInfo来自ChatModel，此处不可直接修改
	private void OnItemClick(ChatInfo info)
	{
		// System rows ignore clicks.
		if (info.isSys)
			return;

		// On channel 3 a click selects the other party: the recipient if this player sent the row,
		// else the sender.
		if (model.channel == 3)
		{
			if (info.isSender)
			{
				model.ProceedPersonalChat(info.personalId, info.personalName);
			}
			else
			{
				model.ProceedPersonalChat(info.senderId, info.senderName);
			}
			return;
		}

		DispatchEvent(new CustomEvent(EVENT_OPEN_CHAT_ALERT, info));
	}

	private void OnFace(GameObject go)
	{
		input.value += "#01";
	}

	private void ClearInput()
	{
		// Sets what the input shows after a send or channel change. On channel 3 with a partner it
		// is the private prefix as editable text. Channels 1 and 2 get a one-time quick-command
		// hint. Otherwise the input is empty with the length hint.
		if (model.channel == 3 && model.personalChatId > 0)
		{
			// Rebuilt each time, so a new partner name also changes the prefix that Send checks.
			personalPrefix = "@" + model.personalChatName + "：";
			input.value = personalPrefix;
			label.text = personalPrefix;
		}
		else if (model.channel == 1 && channelWorldFirstClick)
		{
			channelWorldFirstClick = false;
			input.value = string.Empty;
			label.text = "在综合频道可用快速命令聊天，格式为：“/1 + 空格 + 聊天内容”";
		}
		else if (model.channel == 2 && channelGroupFirstClick)
		{
			channelGroupFirstClick = false;
			input.value = string.Empty;
			label.text = "在综合频道可用快速命令聊天，格式为：“/2 + 空格 + 聊天内容”";
		}
		else
		{
			input.value = string.Empty;
			label.text = "限30个字";
		}
	}

	public override void InjectOtherModels(List<IModel> modelsI)
	{
		// Order follows OtherModelId: index 0 is the chat model, index 1 the guide model.
		model = modelsI[0] as ChatModel;
		guideModel = modelsI[1] as GuideModel;
	}

	public override int[] OtherModelId
	{
		get { return new int[] { (int)EnumModel.Id.chat, (int)EnumModel.Id.guide }; }
	}

	public override void Dispose()
	{
		if (itemContainer != null)
		{
			// Pooled hidden rows are children of itemContainer too, so they are destroyed here
			// along with the visible rows.
			GameUITools.ClearChild(itemContainer.gameObject);
		}
		base.Dispose();
	}
}
