/*
 * Castle-scene model that turns player actions and server replies into events. Outgoing requests
 * (map user list, terminal and current moves, compare info) are built as protocol messages and
 * handed off as event payloads. Replies are stored or forwarded as further events.
 * ReceiveMapUserList rebuilds playerList and picks out mainPlayer, and SendCurrentPosition then
 * keeps that mainPlayer's cached position up to date. NPC notify and visibility flags live in two
 * dictionaries keyed by option id, and a notify read depends on visibility. The remaining methods
 * only raise UI and walking events.
 */
using Battle;
using Interface.Base;
using pb;
using System.Collections.Generic;
using UnityEngine;

public class CastleModel : EventDispatcher, IModel
{
    #region 常量
    public const string EVENT_OPEN_MAIN_CASTLE = "EVENT_OPEN_MAIN_CASTLE";
    public const string EVENT_QUERY_MAP_USER_LIST = "EVENT_QUERY_MAP_USER_LIST";
    public const string EVENT_SEND_TERMINAL_MOVE = "EVENT_SEND_MOVE";
    public const string EVENT_SEND_CURRENT_POSITION = "EVENT_SEND_CURRENT_POSITION";
    public const string EVENT_QUERY_PLAYER_COMPARE_INFO = "EVENT_QUERY_PLAYER_COMPARE_INFO";
    public const string EVENT_INIT_PLAYER_LIST = "EVENT_INIT_PLAYER_LIST";
    public const string EVENT_SCENE_WALK_STOP = "EVENT_SCENE_WALK_STOP";
    public const string EVENT_SCENE_WALK_TO = "EVENT_SCENE_WALK_TO";
    public const string EVENT_SCENE_WALK_STEP = "EVENT_SCENE_WALK_STEP";
    public const string EVENT_TERMINAL_CHANGE = "EVENT_TERMINAL_CHANGE";
    public const string EVENT_CURRENT_CHANGE = "EVENT_CURRENT_CHANGE";
    public const string EVENT_PLAYER_LEAVE = "EVENT_PLAYER_LEAVE";
    public const string EVENT_CLICK_NPC = "EVENT_CLICK_NPC";
    public const string EVENT_SHOW_NPC_MENU = "EVENT_SHOW_NPC_MENU";
    public const string EVENT_CHECK_SHOW_MASK = "EVENT_CHECK_SHOW_MASK";
    public const string EVENT_CLICK_PLAYER = "EVENT_CLICK_PLAYER";
    public const string EVENT_CLICK_ARROW = "EVENT_CLICK_ARROW";
    public const string EVENT_CLICK_FLOOR = "EVENT_CLICK_FLOOR";
    public const string EVENT_WALK_TO_NPC = "EVENT_WALK_TO_NPC";
    public const string EVENT_WALK_TO_OPEN_NPC = "EVENT_WALK_TO_OPEN_NPC";
    public const string EVENT_GUIDE_TO_NPC = "EVENT_GUIDE_TO_NPC";
    public const string EVENT_NPC_NOTIFY_STATE_CHANGE = "EVENT_NPC_NOTIFY_STATE_CHANGE";
    public const string EVENT_NPC_VISIBLE_CHANGE = "EVENT_NPC_VISIBLE_CHANGE";
    public const string EVENT_OPEN_CASTLE_VIEW = "EVENT_OPEN_CASTLE_VIEW";
    public const string EVENT_UPDATE_PLAYER_VISIBLE = "EVENT_UPDATE_PLAYER_VISIBLE";
    public const string EVENT_STOP_WALK = "EVENT_STOP_WALK";
    public const string EVENT_CLOSE_CHAPTER = "EVENT_CLOSE_CHAPTER";
    #endregion

    #region 变量
    TemplateManager _templateManager;
    bool _isOpen = false;
    /// <summary>
    /// Rebuilt from scratch on each ReceiveMapUserList call, so references to an older list are not
    /// updated.
    /// </summary>
    public List<Player> playerList;
    public Player mainPlayer;
    public GameObject mainPlayerGo;
    /// <summary>
    /// Per-option notify flags; a missing key reads as false in GetNpcNotifyState.
    /// </summary>
    private Dictionary<int, bool> npcNotifyDict = new Dictionary<int, bool>();
    /// <summary>
    /// Per-option visibility; a missing key reads as visible.
    /// </summary>
    private Dictionary<int, bool> npcVisibleDict = new Dictionary<int, bool>();
    private bool _playerVisible = true;
    #endregion

    #region 构造函数
    public CastleModel()
    {

    }
    #endregion

    #region 方法

    public int Id
    {
        get { return (int)EnumModel.Id.castle; }
    }

    public TemplateManager templateManager
    {
        set
        {
            // Only the first non-null value is kept; once a manager is held, later assignments are
            // ignored.
            if (_templateManager == null)
            {
                _templateManager = value;
            }
        }
    }

    public bool isOpen
    {
        set
        {
            if (_isOpen != value)
            {
                _isOpen = value;
            }

        }
    }

    public void OpenMainCastle()
    {
        DispatchEvent(new CustomEvent(EVENT_OPEN_MAIN_CASTLE));
    }

    public void QueryMapUserList()
    {
        // The request carries no fields; it is handed off through the event payload rather than
        // sent here.
        cs_17001 cs = new cs_17001();
        DispatchEvent(new CustomEvent(EVENT_QUERY_MAP_USER_LIST, cs));
    }

    public void SendTerminalMove(Vector3 pos, Quaternion rotation)
    {
        cs_17002 cs17002 = new cs_17002();
        // Only the protocol position goes out; unlike SendCurrentPosition, no local player state
        // changes here.
        position terminal = CastleConst.VectorToPosition(pos, rotation);
        cs17002.terminal = terminal;
        DispatchEvent(new CustomEvent(EVENT_SEND_TERMINAL_MOVE, cs17002));
    }

    public void SendCurrentPosition(Vector3 pos, Quaternion rotation)
    {
        cs_17005 cs17005 = new cs_17005();
        position current = CastleConst.VectorToPosition(pos, rotation);
        cs17005.current = current;
        // The local copy is updated before the event is raised, so mainPlayer already reflects the
        // new position; rotation is cached as Euler angles, not as a quaternion.
        if (mainPlayer != null)
        {
            mainPlayer.currentPosition = pos;
            mainPlayer.currentRotation = rotation.eulerAngles;
        }
        DispatchEvent(new CustomEvent(EVENT_SEND_CURRENT_POSITION, cs17005));
    }

    public void QueryPlayerCompareInfo(long userId)
    {
        cs_10021 cs = new cs_10021();
        cs.user_id = userId;
        DispatchEvent(new CustomEvent(EVENT_QUERY_PLAYER_COMPARE_INFO, cs));
    }

    public void ReceiveMapUserList(sc_17001 sc, long mainPlayerId)
    {
        //成员列表
        playerList = new List<Player>();
        // Counts every user seen, the main player included, and caps other players by list
        // position. With the main player third, entries 1-2 and 4-10 are kept (ten players). With
        // the main player fifteenth, entries 1-10 plus the main player are kept (eleven players).
        int playerCount = 0;
        foreach (pb.map_user user in sc.user_list)
        {
            Player player = new Player();
            player.userId = user.user_id;
            player.user = user;
            player.terminalPosition = CastleConst.PositionToVector(user.terminal);
            player.terminalRotation = CastleConst.PositionToRotation(user.terminal);
            player.currentPosition = CastleConst.PositionToVector(user.current);
            player.currentRotation = CastleConst.PositionToRotation(user.current);
            playerCount++;
            if (player.userId == mainPlayerId)
            {
                // The camera is snapped to the main player only while no main player is held, so
                // later list refreshes leave the camera alone.
                if (mainPlayer == null)
                {
                    CameraHelper.inst.SetTarget(player.currentPosition);
                    CameraHelper.inst.ResetRotation(CameraHelper.inst.configs[1].rotation);
                    CameraHelper.inst.ResetPosition(player.currentPosition);
                }
                this.mainPlayer = player;
                playerList.Add(player);
            }
            else if (playerCount <= 10)
            {
                playerList.Add(player);
            }


        }
        // The payload is the newly built playerList reference.
        DispatchEvent(new CustomEvent(EVENT_INIT_PLAYER_LIST, playerList));
    }

    public void ReceiveTerminalMove(sc_17003 sc)
    {
        DispatchEvent(new CustomEvent(EVENT_TERMINAL_CHANGE, sc));
    }

    public void ReceivePlayerLeave(sc_17004 sc)
    {
        DispatchEvent(new CustomEvent(EVENT_PLAYER_LEAVE, sc.user_id));
    }

    public void ReceiveCurrentPosition(sc_17005 sc)
    {
        DispatchEvent(new CustomEvent(EVENT_CURRENT_CHANGE, sc));
    }

    public void UpdateNpcNotifyState(int optionId, bool state)
    {
        // The old value is the effective state, which already folds in visibility, and it is
        // compared with the raw flag being stored.
        bool oldState = GetNpcNotifyState(optionId);
        npcNotifyDict[optionId] = state;
        if (state != oldState)
        {
            DispatchEvent(new CustomEvent(EVENT_NPC_NOTIFY_STATE_CHANGE, optionId));
        }
    }

    public bool GetNpcNotifyState(int optionId)
    {
        // Notify shows only if the NPC is visible and its flag is stored as true; for example,
        // flag true with visibility false gives false.
        bool visible = GetNpcVisible(optionId);
        if (npcNotifyDict.ContainsKey(optionId))
        {
            return visible && npcNotifyDict[optionId];
        }
        return false;
    }

    public void UpdateNpcVisible(int optionId, bool visible)
    {
        bool nowVisible = GetNpcVisible(optionId);
        // Stored even when unchanged, but only a real change raises the event; no notify-change
        // event is raised here, although GetNpcNotifyState can change along with it.
        npcVisibleDict[optionId] = visible;
        if (nowVisible != visible)
        {
            DispatchEvent(new CustomEvent(EVENT_NPC_VISIBLE_CHANGE, optionId));
        }
    }

    public bool GetNpcVisible(int optionId)
    {
        if (npcVisibleDict.ContainsKey(optionId))
        {
            return npcVisibleDict[optionId];
        }
        return true;
    }

    public void OpenPlayerInfoPanel(Player player)
    {
        ViewInfo vInfo = new ViewInfo();
        vInfo.viewType = "playerInfoPanel";
        vInfo.data = player;
        DispatchEvent(new CustomEvent(EVENT_OPEN_CASTLE_VIEW, vInfo));
    }

    public void OpenPlayerComparePanel(Player myPlayer, Player otherPlayer)
    {
        ViewInfo vInfo = new ViewInfo();
        vInfo.viewType = "playerComparePanel";
        // The view receives a two-element array: index 0 is myPlayer and index 1 is otherPlayer.
        vInfo.data = new Player[] { myPlayer, otherPlayer };
        DispatchEvent(new CustomEvent(EVENT_OPEN_CASTLE_VIEW, vInfo));
    }

    public bool playerVisible
    {
        get
        {
            return _playerVisible;
        }
        set
        {
            // The event is raised only on change, so assigning the same value twice sends nothing.
            if (_playerVisible != value)
            {
                _playerVisible = value; DispatchEvent(new CustomEvent(EVENT_UPDATE_PLAYER_VISIBLE));
            }
        }
    }

    public void SwitchPlayerVisible()
    {
        // Goes through the setter, so every toggle raises EVENT_UPDATE_PLAYER_VISIBLE.
        playerVisible = !playerVisible;
    }

    public void WalkToNpc(int optionId)
    {
        DispatchEvent(new CustomEvent(EVENT_WALK_TO_NPC, optionId));
    }
    public void GuideToNpc(int optionId, bool forceWalk = false, bool showMenu = true, EventDelegate.Callback callBack = null)
    {
        // Closes the chapter first, then announces the guided NPC, then asks for the walk;
        // listeners see the events in that order.
        CloseChapter();
        DispatchEvent(new CustomEvent(EVENT_GUIDE_TO_NPC, optionId));
        // Listeners unpack by index: 0 is the option id, 1 is forceWalk, 2 is showMenu and 3 is
        // the callback, which may be null.
        object[] opData = new object[] { optionId, forceWalk, showMenu, callBack };
        DispatchEvent(new CustomEvent(EVENT_WALK_TO_OPEN_NPC, opData));
    }

    public void ShowNpcMenu(int npcTemplateId)
    {
        DispatchEvent(new CustomEvent(EVENT_SHOW_NPC_MENU, npcTemplateId));
    }

    public void CheckShowMask()
    {
        DispatchEvent(new CustomEvent(EVENT_CHECK_SHOW_MASK));
    }

    public void StopWalk()
    {
        DispatchEvent(new CustomEvent(EVENT_STOP_WALK));
    }

    public void CloseChapter()
    {
        DispatchEvent(new CustomEvent(EVENT_CLOSE_CHAPTER));
    }
    #endregion
}
