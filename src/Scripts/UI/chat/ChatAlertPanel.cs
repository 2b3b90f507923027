/*
 * Small action popup for one chat line's sender. It shows their icon, level, name and group, with
 * a shield button whose label reflects the current shield state. Children are looked up and click
 * handlers attached lazily on the first ShowInfo. Every button shares one OnClick that picks an
 * action by the clicked object's name. Only chat and shield hide the popup and dispatch an event
 * for ChatController; see and friend do nothing.
 */
using UnityEngine;
using Interface.Base;

public class ChatAlertPanel : PopContainer {

    public const string EVENT_SEE_CLICK = "eventSeeClick";
    public const string EVENT_CHAT_CLICK = "eventChatClick";
    public const string EVENT_FRIEND_CLICK = "eventFriendClick";
    public const string EVENT_SHIELD_CLICK = "eventShieldClick";

    private UISprite icon;
    private UILabel txtLv;
    private UILabel txtName;
    private UILabel txtGroup;
    private UILabel txtShield;
    private ChatInfo chatInfo;
    private bool mInitDone = false;

    public ChatAlertPanel()
    {
    }

    public void ShowInfo(ChatInfo info, bool isShield)
    {
        // The lookups happen here instead of in Awake, so ShowInfo must be the first call that
        // touches the widgets.
        if(!mInitDone)
        {
            mInitDone = true;
            icon = FindChild<UISprite>("icon");
            txtLv = FindChild<UILabel>("txt_lv");
            txtName = FindChild<UILabel>("txt_name");
            txtGroup = FindChild<UILabel>("txt_group");
            UIEventListener.Get(FindChild("btn_see")).onClick = OnClick;
            UIEventListener.Get(FindChild("btn_chat")).onClick = OnClick;
            UIEventListener.Get(FindChild("btn_friend")).onClick = OnClick;
            GameObject go = FindChild("btn_shield");
            txtShield = GameUITools.FindChild<UILabel>(go, "Label");
            UIEventListener.Get(go).onClick = OnClick;

            // Makes the background cover almost transparent while still catching clicks that close
            // the popup.
            coverPanel.alpha = 0.1f;
        }

        chatInfo = info;
        txtLv.text = info.level + "";
        txtName.text = info.senderName;
        txtGroup.text = info.groupName;
        // isShield picks which label the button shows; the caller works it out from the model's
        // shield list.
        txtShield.text = isShield ? "取消屏蔽" : "屏蔽";

        IconUtils.LoadIcon(icon, info.head);
        Show(true);
    }

    private void OnClick(GameObject go)
    {
        // The switch depends on the child object names matching the strings used in FindChild
        // above.
        switch(go.name)
        {
            case "btn_see":
                break;
            case "btn_chat":
                Show(false);
                DispatchEvent(new CustomEvent(EVENT_CHAT_CLICK, chatInfo));
                break;
            case "btn_friend":
                break;
            case "btn_shield":
                Show(false);
                // ChatController.OnShieldClick unboxes this payload with a (long) cast, so the
                // sender id must stay a long.
                DispatchEvent(new CustomEvent(EVENT_SHIELD_CLICK, chatInfo.senderId));
                break;
        }
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
    }

    protected override void OnCoverPanel(GameObject go)
    {
        Show(false);
    }

}
