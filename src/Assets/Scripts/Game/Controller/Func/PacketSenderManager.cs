/*
 * Singleton log of recently sent messages. Each entry holds the message, its command code and the
 * send time, with paged reads returned newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Battle;

public class PacketSenderManager : Singleton<PacketSenderManager>
{
    private const int MAX_PB_NUM = 100;
    private List<List<object>> _pbList =new List<List<object>>();

    public void PushMsg(object pb , short cmdCode)
    {
        // When the log is full, the oldest entry is dropped first, so the count never exceeds
        // MAX_PB_NUM.
        if (_pbList.Count >= MAX_PB_NUM)
        {
            _pbList.RemoveAt(0);
        }
        List<object> item = new List<object>();
        item.Add(pb);
        item.Add(cmdCode);
        item.Add(DateTime.Now);
        _pbList.Add(item);
    }
    public List<List<object>> pbList
    {
        get { return _pbList; }
    }
    public String GetTimeStr(DateTime time)
    {
        return time.ToLongTimeString().ToString();
    }
    /// <summary>
    /// Reverses the list in place so index 0 is the newest, and copies the existing indices from
    /// startIndex up to but not including endIndex. It then restores the order. With 5 entries, (0,
    /// 3) returns the three newest and (3, 10) returns the two oldest.
    /// </summary>
    public List<List<object>> GetPbListByIndex(int startIndex , int endIndex)
    {
        _pbList.Reverse();
        List<List<object>> list = new List<List<object>>();
        int totalCount = _pbList.Count;
        if (totalCount > 0)
        {
            for (int i = startIndex; i < endIndex; i++)
            {
                if (i >= 0 && i < totalCount)
                {
                    list.Add(_pbList[i]);
                }
            }
        }
        _pbList.Reverse();
        return list;
    }
    public void ClearList()
    {
        _pbList.Clear();
    }
}
