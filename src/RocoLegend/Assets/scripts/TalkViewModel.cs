/*
 * Packs all talk parameters into one TalkViewInfo and raises SHOW_TALK_VIEW with it. The model
 * keeps none of this data itself.
 */
using Interface.Base;
using System;
using UnityEngine;

public class TalkViewModel : EventDispatcher, IModel
{
    public const string SHOW_TALK_VIEW = "show_talk_view";
    #region IModel implementation

    public int Id
    {
        get
        {
            return (int)EnumModel.Id.talkview;
        }
    }

    #endregion

    public void OpenTalkView(int modelId,bool isLeft,string msg,string talkName,float talkTime, Action action)
    {
        // The action callback travels in the payload unchanged. Whether and when it runs is up to
        // the listener.
        DispatchEvent(new CustomEvent(SHOW_TALK_VIEW, new TalkViewInfo() { modelId = modelId, isLeft = isLeft, msg = msg, talkTime = talkTime, action = action , talkName= talkName }));
    }

    public class TalkViewInfo
    {
        public int modelId;
        public bool isLeft;
        public string msg;
        public float talkTime;
        public Action action;
        public string talkName;
    }

}
