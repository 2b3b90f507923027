/*
 * One row in the chat list. It shows the channel badge, sender icon and level, a coloured name
 * line and the message text, and reports clicks through the onClick delegate. Child lookups run
 * once, on the first Show, so the same item can be shown again with different entries. System
 * lines hide the icon and name and move the text up and left. Other lines build the name from NGUI
 * colour tags, with special wording when the local player sent the line and for channel 3.
 */
using UnityEngine;

public class ChatItem : MonoBehaviour
{

    public OnClick onClick;

    private UISprite spChannel;
    private UISprite icon;
    private UILabel txtLv;
    private UILabel txtName;
    private GameObject nameObj;
    private ChatText chatText;
    private ChatInfo chatInfo;
    private bool isInit = false;

    public delegate void OnClick(ChatInfo info);

    private void Init()
    {
        // Guarded so that repeated Show calls on a reused item do not add a second ChatText or
        // rebind the click.
        if (isInit) return;
        isInit = true;
        spChannel = GameUITools.FindChild<UISprite>(gameObject, "sp_channel");
        icon = GameUITools.FindChild<UISprite>(gameObject, "icon");
        txtLv = GameUITools.FindChild<UILabel>(icon.gameObject, "txt_lv");
        nameObj = GameUITools.FindChild(gameObject, "name");
        txtName = GameUITools.FindChild<UILabel>(nameObj, "txt_name");
        chatText = GameUITools.FindChild(gameObject, "text").AddComponent<ChatText>();
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void Show(ChatInfo info)
    {
        Init();
        chatInfo = info;
        spChannel.spriteName = ResNameUtil.GetChannelResName(info.channel);
        // A head id of 0 or less leaves the icon's previous sprite in place.
        if(info.head > 0) 
            IconUtils.LoadIcon(icon, info.head);
        string content = info.content;
        // These are the defaults for player lines: text at (190, -36) and name label at x 30.
        int posX = 190, posY = -36, iconPosX = 30;
        if (info.isSys)
        {
            content = GetColorText(info.content, "cf31b9");
            icon.gameObject.SetActive(false);
            nameObj.SetActive(false);
            posX = 90;
            posY = -20;
        }
        else
        {
            // The sender's name is used as is only for lines from others outside channel 3; the
            // branches below replace or extend it.
            string name = GetColorText(info.senderName, "00aeff");
            if (info.isSender)
            {
                content = GetColorText(info.content, "ff5400");
                if (info.channel == 3)
                {
                    // On channel 3 the sender's own line names the recipient after "@ ", and the
                    // name label moves to x 10.
                    name = GetColorText("@ ", "ff5400") + GetColorText(info.personalName, "00aeff");
                    iconPosX = 10;
                }
                else
                {
                    name = GetColorText("我", "ff5400");
                }
            }
            else
            {
                if (info.channel == 3)
                {
                    name = name + GetColorText("@", "ff5400") + GetColorText("你", "00aeff");
                }
            }
            txtName.text = name;
            txtName.gameObject.transform.localPosition = new Vector3(iconPosX, -14);
            txtLv.text = info.level + "";
            // Re-enabling these undoes a hide left over from a previous system line on this item.
            icon.gameObject.SetActive(true);
            nameObj.SetActive(true);
        }

        chatText.gameObject.transform.localPosition = new Vector3(posX, posY);
        chatText.text = content;
    }

    private void OnItemClick(GameObject go)
    {
        if(onClick != null)
        {
            onClick(chatInfo);
        }
    }

    /// <summary>
    /// Wraps text in NGUI colour markup, for example ("hi", "ff5400") gives "[ff5400]hi[-]".
    /// </summary>
    private string GetColorText(string text, string color)
    {
        return "[" + color + "]" + text + "[-]";
    }
}
