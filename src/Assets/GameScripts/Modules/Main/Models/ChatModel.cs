/*
 * Holds chat messages in per-channel queues of at most 30, with channel 0 collecting every
 * accepted message, and drops senders on a shield list. ChatInfo describes one message: its isSys
 * setter forces channel 4, and isSender compares the sender with myUserId. AddChatInfo files a
 * message, then raises an add event, and for messages not sent by the local user it also raises a
 * new-message event. The view opens either on channel 0 or, through ProceedPersonalChat, on
 * channel 3 with a chosen contact.
 */
using System;
using System.Collections.Generic;
using Interface.Base;
using pb;

public class ChatInfo
{
    public long senderId;
    public int channel;
    public int head;
    public int vip;
    public int level;
    public string senderName;
    public string groupName;
    public string content;
    public long personalId;
    public string personalName;
    private bool _isSys;
    public long myUserId;

    public ChatInfo()
    {
    }

    public bool isSender
    {
        get { return senderId == myUserId; }
    }

    public bool isSys
    {
        get { return _isSys; }
        set
        {
            _isSys = value;
            // Setting false leaves channel as it was; only true forces channel 4.
            if (value)
            {
                channel = 4;
            }
        }
    }
}

public class ChatModel : EventDispatcher, IModel
{
    #region 常量
    public const string EVENT_OPEN_VIEW = "eventOpenView";
    public const string EVENT_CLOSE_VIEW = "eventCloseView";

    public const string EVENT_CHAT_INFO_ADD = "eventChatInfoAdd";

    public const string EVENT_NEW_MSG = "eventNewMsg";

    #endregion

    #region 变量
    private Dictionary<int, Queue<ChatInfo>> chatInfos = new Dictionary<int, Queue<ChatInfo>>();
    public int channel;
    public long personalChatId;
    public string personalChatName;

    private BetterList<long> shieldList = new BetterList<long>();

    #endregion
    #region 构造函数
    public ChatModel()
    {
    }
    #endregion

    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.chat; }
    }

    public void CloseView()
    {
        this.DispatchEvent(new CustomEvent(EVENT_CLOSE_VIEW));
    }

    public void OpenView()
    {
        channel = 0;
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW));
    }

    public void AddChatInfo(ChatInfo info)
    {
        // System messages skip the shield check and their own channel queue, reaching only channel
        // 0.
        if (!info.isSys)
        {
            if (shieldList.Contains(info.senderId))
            {
                return;
            }
            AddQueque(info.channel, info);
        }
        AddQueque(0, info);
        DispatchEvent(new CustomEvent(EVENT_CHAT_INFO_ADD, info));
        if (!info.isSender)
        {
            DispatchEvent(new CustomEvent(EVENT_NEW_MSG));
        }
    }

    private void AddQueque(int channel, ChatInfo info)
    {
        Queue<ChatInfo> infos;
        if (!chatInfos.ContainsKey(channel))
        {
            infos = new Queue<ChatInfo>();
            chatInfos[channel] = infos;
        }
        else
        {
            infos = chatInfos[channel];
            // The oldest entry is dropped before adding, so a queue never grows past 30: at 30
            // items, one leaves and one enters.
            if (infos.Count >= 30)
            {
                infos.Dequeue();
            }
        }
        infos.Enqueue(info);
    }


    public void RemoveAllChatInfo()
    {
        foreach (Queue<ChatInfo> infos in chatInfos.Values)
        {
            // Queues are emptied but stay in the dictionary, so afterwards GetChatInfos returns an
            // empty queue rather than null.
            infos.Clear();
        }
    }

    public Queue<ChatInfo> GetChatInfos(int channel)
    {
        // Returns the live queue, so changes made by callers affect the model; null means nothing
        // was ever added on that channel.
        if (chatInfos.ContainsKey(channel))
        {
            return chatInfos[channel];
        }
        return null;
    }

    public void AddShield(long id)
    {
        if (!shieldList.Contains(id))
        {
            shieldList.Add(id);
        }
    }

    public void RemoveShield(long id)
    {
        shieldList.Remove(id);
    }

    public bool CheckShield(long id)
    {
        return shieldList.Contains(id);
    }

    public void ProceedPersonalChat(long id, string name)
    {
        this.channel = 3;
        this.personalChatId = id;
        this.personalChatName = name;
        this.DispatchEvent(new CustomEvent(EVENT_OPEN_VIEW));
    }
    #endregion
}
